/*
 * Builds the program's modal message window in code: a fixed dialog with one of four system icons,
 * the text in a label, and either an OK button or Yes and No buttons. Show creates, runs and
 * disposes the window and returns the DialogResult of the button pressed. MsgBoxQuXiao turns that
 * result into "Yes" or "No".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ShowMessage;

namespace ShowMessage
{
    public enum MsgBtn { Confirm, YesNo }

    /// <summary>
    /// The order of these values indexes the icon array in the MsgBox constructor.
    /// </summary>
    public enum MsgPicBox { Warning, Error, Information, Question }
}

namespace PhotoSlip
{
    /// <summary>
    /// The program's modal message window: a picture, the text and either OK or Yes and No.
    /// </summary>
    public class MsgBox : Form
    {
        public Label MessageLab = new Label();

        MsgBox(string title, string text, MsgBtn btn, MsgPicBox pic)
        {
            Text = title;
            Name = "MsgBox";
            ClientSize = new Size(360, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            // Indexed by (int)pic, so this order must match MsgPicBox: Warning 0, Error 1,
            // Information 2, Question 3.
            Icon[] icons = { SystemIcons.Warning, SystemIcons.Error, SystemIcons.Information, SystemIcons.Question };
            PictureBox picture = new PictureBox { Image = icons[(int)pic].ToBitmap(), Bounds = new Rectangle(16, 16, 32, 32) };
            MessageLab.Text = text;
            // The label covers x 60 to 350 and y 0 to 120, above the buttons at y 130. Callers
            // push short text down with leading line breaks.
            MessageLab.Bounds = new Rectangle(60, 0, 290, 120);
            Controls.Add(picture);
            Controls.Add(MessageLab);
            if (btn == MsgBtn.YesNo)
            {
                AddButton("Yes", DialogResult.Yes, 180);
                // No is the AcceptButton, so Enter answers No.
                AcceptButton = AddButton("No", DialogResult.No, 270);
            }
            else
            {
                AcceptButton = AddButton("OK", DialogResult.OK, 270);
            }
        }

        Button AddButton(string caption, DialogResult result, int left)
        {
            // Setting the button's DialogResult makes a click close the modal window with that
            // result.
            Button button = new Button { Text = caption, DialogResult = result, Bounds = new Rectangle(left, 130, 75, 25) };
            Controls.Add(button);
            return button;
        }

        public static DialogResult Show(string title, string text, MsgBtn btn, MsgPicBox pic)
        {
            using (MsgBox box = new MsgBox(title, text, btn, pic))
            {
                // Closing the window from its title bar returns Cancel.
                return box.ShowDialog();
            }
        }
    }

    public static class MsgBoxQuXiao
    {
        /// <summary>
        /// Shows the message window and gives "Yes" or "No".
        /// </summary>
        public static string QuXiaoShow(string title, string text, MsgBtn btn, MsgPicBox pic)
        {
            // Every result other than Yes, including OK and Cancel, gives "No".
            return MsgBox.Show(title, text, btn, pic) == DialogResult.Yes ? "Yes" : "No";
        }
    }
}
