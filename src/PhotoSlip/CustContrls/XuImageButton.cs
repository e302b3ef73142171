using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls
{
    /// <summary>
    /// The older forms' image button, skinned by ElementObject and captioned by Fun.ChangLang.
    /// </summary>
    public class XuImageButton : Control
    {
        public bool ShowCaption { get; set; }
        public string Caption { get; set; }
        public string SetTip { get; set; }
        public Bitmap MouNormal { get; set; }
        public Bitmap MouMouseOn { get; set; }
        public Bitmap MouMouseDown { get; set; }
        public Bitmap MouDisabled { get; set; }
        public Bitmap MouNormalB { get; set; }
        public Bitmap MouMouseOnB { get; set; }
        public Bitmap MouMouseDownB { get; set; }
        public Bitmap MouDisabledB { get; set; }
    }
}
