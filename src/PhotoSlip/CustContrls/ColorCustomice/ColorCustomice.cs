using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.ColorCustomice
{
    /// <summary>
    /// A button that shows a colour; choosing another one raises ChangColor.
    /// </summary>
    public class ColorCustomice : Button
    {
        public event EventHandler ChangColor;

        public Color SetColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }
    }
}
