using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.Wizard.Frm_Preview
{
    /// <summary>
    /// One tile of EffectView: EffectView paints it from these values, and each change repaints it.
    /// </summary>
    public class EffectItem : Panel
    {
        bool isSelected;
        Bitmap thumImage;
        string effectName = string.Empty;

        public EffectItem()
        {
            DoubleBuffered = true;
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; Invalidate(); }
        }

        public Bitmap ThumImage
        {
            get { return thumImage; }
            set { thumImage = value; Invalidate(); }
        }

        public string EffectName
        {
            get { return effectName; }
            set { effectName = value; Invalidate(); }
        }
    }
}
