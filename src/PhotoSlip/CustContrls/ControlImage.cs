using System;
using System.Drawing;

namespace PhotoSlip.CustContrls
{
    /// <summary>
    /// The images of one control for each of its states; ImageChanged tells the control to redraw.
    /// </summary>
    public class ControlImage
    {
        Image _default, _mouseEnter, _mouseDown, _selected, _disabled;

        public event EventHandler ImageChanged;

        public Image Default { get { return _default; } set { _default = value; OnImageChanged(); } }
        public Image MouseEnter { get { return _mouseEnter; } set { _mouseEnter = value; OnImageChanged(); } }
        public Image MouseDown { get { return _mouseDown; } set { _mouseDown = value; OnImageChanged(); } }
        public Image Selected { get { return _selected; } set { _selected = value; OnImageChanged(); } }
        public Image Disabled { get { return _disabled; } set { _disabled = value; OnImageChanged(); } }

        void OnImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, EventArgs.Empty);
            }
        }
    }
}
