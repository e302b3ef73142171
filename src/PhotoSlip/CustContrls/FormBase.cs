using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls
{
    /// <summary>
    /// Borderless window of the newer forms: pic_main fills the form and carries its controls,
    /// btn_min and btn_close sit at its top right, and pic_main drags the window.
    /// </summary>
    public class FormBase : Form
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        protected PictureBox pic_main;
        protected NewButton btn_min;
        protected NewButton btn_close;

        public FormBase()
        {
            pic_main = new PictureBox();
            btn_min = new NewButton();
            btn_close = new NewButton();
            pic_main.Name = "pic_main";
            pic_main.Dock = DockStyle.Fill;
            pic_main.BackgroundImageLayout = ImageLayout.Stretch;
            btn_min.Name = "btn_min";
            btn_close.Name = "btn_close";
            btn_min.BackColor = btn_close.BackColor = Color.Transparent;
            pic_main.Controls.Add(btn_min);
            pic_main.Controls.Add(btn_close);
            Controls.Add(pic_main);
            FormBorderStyle = FormBorderStyle.None;
            pic_main.Layout += (sender, e) =>
            {
                btn_close.Location = new Point(pic_main.Width - btn_close.Width, 0);
                btn_min.Location = new Point(btn_close.Left - btn_min.Width, 0);
            };
            btn_close.Click += (sender, e) => Close();
            btn_min.Click += (sender, e) => WindowState = FormWindowState.Minimized;
            pic_main.MouseDown += (sender, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    UConut.ReleaseCapture();
                    UConut.SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
                }
            };
        }
    }
}
