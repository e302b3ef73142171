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

        /// <summary>
        /// A click opens a ColorDialog on the shown colour; OK shows the chosen one and raises
        /// ChangColor.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog ColorDig = new ColorDialog())
            {
                ColorDig.Color = SetColor;
                if (ColorDig.ShowDialog() == DialogResult.OK)
                {
                    SetColor = ColorDig.Color;
                    if (ChangColor != null)
                    {
                        ChangColor(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}
