using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.WebListView
{
    /// <summary>
    /// The template gallery: a container of WebItem tiles, as FileListView is of FileItem.
    /// </summary>
    public class WebListView : UserControl
    {
        public Image SelBackImage { get; set; }
        public Bitmap SteupNornal { get; set; }
        public Bitmap SteupUp { get; set; }
        public Bitmap SteupDown { get; set; }
        public Bitmap SteupDisabled { get; set; }
        public Bitmap DelNornal { get; set; }
        public Bitmap DelUp { get; set; }
        public Bitmap DelDown { get; set; }
        public Bitmap DelDisabled { get; set; }
    }
}
