/*
 * A Panel that stores a name, a thumbnail bitmap and a selected flag, and paints with double
 * buffering. Only changing the selection forces a repaint; setting the name or thumbnail does not.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PhotoSlip.CustContrls.TranView
{
    public class TranItem : Panel
    {
        private bool isSelected = false;
        public bool IsSelected
        {
            get
            { return isSelected; }
            // Invalidate runs even when the value is unchanged, so assigning the same state still
            // queues a repaint.
            set
            {
                isSelected = value;
                this.Invalidate();//选中状态后刷新
            }
        }

        private string tranName = string.Empty;
        public string TranName
        {
            get { return tranName; }
            set { tranName = value; }
        }

        private Bitmap thumImage;
        public Bitmap ThumImage
        {
            get { return thumImage; }
            set { thumImage = value; }
        }

        public TranItem()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer |
                ControlStyles.OptimizedDoubleBuffer, true);//设置它的样式，可以防止闪烁功能
            this.DoubleBuffered = true;//实现双缓冲
        }
    }
}
