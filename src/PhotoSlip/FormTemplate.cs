/*
 * A settings dialog that edits a Fun.CustomInfor structure living in memory owned by the caller,
 * which passes its address as a boxed IntPtr. The constructor reads that structure twice: once
 * into a working copy that the controls edit, and once into a snapshot of the starting values.
 * Each control change updates the working copy and calls SetWebUrl. SetWebUrl writes the copy back
 * to the caller's memory, rewrites the matching entries of TempPreview\cfg.xml, and refreshes the
 * embedded browser so the preview follows. OK keeps the edits, while Cancel and Exit put the
 * snapshot values back before closing.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using PhotoSlip.CustContrls;

#endregion

namespace PhotoSlip
{
    public partial class FormTemplate : FormBase
    {
        /// <summary>
        /// Address of the caller's structure; it is overwritten by every StructureToPtr call below,
        /// so the caller sees each intermediate edit, not just the final one.
        /// </summary>
        private IntPtr TempInforObjP = IntPtr.Zero;
        /// <summary>
        /// Working copy, changed by the control handlers and written back to TempInforObjP.
        /// </summary>
        private Fun.CustomInfor TempInforObj = new Fun.CustomInfor();
        /// <summary>
        /// Snapshot taken at construction and never edited; Cancel and Exit restore from it.
        /// </summary>
        private Fun.CustomInfor currInfoObj = new Fun.CustomInfor();

        /// <summary>
        /// Message 5 is consumed here and never reaches base.DefWndProc, whatever its wParam; any
        /// other message passes through.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 5:
                    IntPtr msgObj = m.WParam;
                    switch (msgObj.ToInt32())
                    {
                        case 0:
                            // Starts the fade-in; with Opacity at 0 it becomes visible over two
                            // ticks.
                            StartTimer.Enabled = true;
                            break;
                        case 1:
                            // Hides the window without closing it, the same state MinBtn_Click
                            // leaves it in.
                            Opacity = 0;
                            break;
                    }
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        private void StartTimer_Tick(object sender, EventArgs e)
        {
            // From 0 this goes 0.5 and then 1, where the equality below stops the timer after two
            // ticks at the 1 ms interval.
            Opacity = Opacity + 0.5;
            if (Opacity == 1)
            {
                (sender as Timer).Enabled = false;
            }
        }

        /// <summary>
        /// Parameterless form: no structure is attached, so TempInforObjP stays zero and the
        /// handlers that write through it must not run on this instance.
        /// </summary>
        public FormTemplate()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the controls it re-parents are created
            // there.
            SetControlParent();

            DRM.FaceManager.FaceOption.LoadFaceForControl(this);
            // Takes the window icon from the running executable through the handle that
            // UConut.ExtractIcon returns for index 0.
            Icon = Icon.FromHandle(UConut.ExtractIcon(0, Application.ExecutablePath, 0));
        }

        /// <summary>
        /// Moves the controls onto pic_main so their Transparent backgrounds show pic_main's
        /// surface rather than the bare form.
        /// </summary>
        private void SetControlParent()
        {
            WebBor.Parent = pic_main;
            TitleLab.Parent = pic_main;
            BackColorLab.Parent = pic_main;
            BackColorBtn.Parent = pic_main;
            LoopCheck.Parent = pic_main;
            ExitBtn.Parent = pic_main;
            AutoCheck.Parent = pic_main;
            AutoTranCheck.Parent = pic_main;
            RepeatCheck.Parent = pic_main;
            BorderColorLab.Parent = pic_main;
            BorderColorBtn.Parent = pic_main;
            SelectedColorLab.Parent =pic_main;
            SelectedColorBtn.Parent = pic_main;
            BackTranLab.Parent = pic_main;
            TrackBar.Parent = pic_main;
            OkBtn.Parent = pic_main;
            CancelBtn.Parent = pic_main;
            ExitBtn.Parent = pic_main;
        }

        /// <summary>
        /// tempinforObj must be a boxed IntPtr to a valid Fun.CustomInfor, or the cast or the
        /// marshaling fails. TempUrl, when given, overrides the structure's own CustomPath as the
        /// preview address.
        /// </summary>
        public FormTemplate(object tempinforObj, string TempUrl)
        {
            InitializeComponent();
            SetControlParent();

            DRM.FaceManager.FaceOption.LoadFaceForControl(this);
            Icon = Icon.FromHandle(UConut.ExtractIcon(0, Application.ExecutablePath, 0));

            BackColorBtn.Text = "";
            TempInforObjP = (IntPtr)tempinforObj;
            // The two PtrToStructure calls create two independent objects, so edits to
            // TempInforObj never alter the snapshot in currInfoObj.
            TempInforObj = (Fun.CustomInfor)Marshal
                .PtrToStructure(TempInforObjP, typeof(Fun.CustomInfor));
            currInfoObj = (Fun.CustomInfor)Marshal
                .PtrToStructure(TempInforObjP, typeof(Fun.CustomInfor));

            if (String.IsNullOrEmpty(TempUrl))
            {
                // CustomPath must be an absolute URI string, or the Uri constructor throws.
                WebBor.Url = new Uri(TempInforObj.CustomPath, UriKind.Absolute);
            }
            else
            {
                WebBor.Url = new Uri(TempUrl);
            }
            AutoCheck.Checked = TempInforObj.UsetInfor.musicAutoPlay;
            LoopCheck.Checked = TempInforObj.UsetInfor.musicPlayType;
            AutoTranCheck.Checked = TempInforObj.UsetInfor.autoSlide;
            // bgAlpha is a percentage that matches the track bar's 1 to 100 range.
            TrackBar.CurrentValue = TempInforObj.UsetInfor.bgAlpha;
            BackColorLab.Visible = true;
            BackColorBtn.Visible = true;
            BackColorBtn.SetColor = TempInforObj.UsetInfor.bgColor;
            // Only this kind of template shows and loads the UsetInforD settings; otherwise those
            // controls stay hidden and the UsetInforD values are left as read.
            if (TempInforObj.DDD)
            {
                AutoTranCheck.Text = "Auto Loop";
                RepeatCheck.Visible = true;
                BorderColorLab.Visible = true;
                SelectedColorLab.Visible = true;
                BorderColorBtn.Visible = true;
                SelectedColorBtn.Visible = true;
                RepeatCheck.Checked = TempInforObj.UsetInforD.repeat;
                BorderColorBtn.SetColor = TempInforObj.UsetInforD.borderColor;
                SelectedColorBtn.SetColor = TempInforObj.UsetInforD.selectedColor;
            }
        }

        /// <summary>
        /// Reads every control again instead of relying only on the change handlers, so the written
        /// structure matches what is on screen.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            TempInforObj.UsetInfor.musicAutoPlay = AutoCheck.Checked;
            TempInforObj.UsetInfor.musicPlayType = LoopCheck.Checked;
            TempInforObj.UsetInfor.autoSlide = AutoTranCheck.Checked;
            TempInforObj.UsetInfor.bgColor = BackColorBtn.SetColor;
            TempInforObj.UsetInfor.bgAlpha = TrackBar.CurrentValue;

            if (TempInforObj.DDD)
            {
                TempInforObj.UsetInforD.repeat = RepeatCheck.Checked;
                TempInforObj.UsetInforD.borderColor = BorderColorBtn.SetColor;
                TempInforObj.UsetInforD.selectedColor = SelectedColorBtn.SetColor;

            }

            // fDeleteOld true frees sub-structures already in the native block before overwriting
            // it, so their memory is not leaked.
            Marshal.StructureToPtr(TempInforObj, TempInforObjP, true);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Restores only the fields this dialog edits, field by field; any other field of the
        /// working copy is written back as it stands.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            TempInforObj.UsetInfor.musicAutoPlay = currInfoObj.UsetInfor.musicAutoPlay;
            TempInforObj.UsetInfor.musicPlayType = currInfoObj.UsetInfor.musicPlayType;
            TempInforObj.UsetInfor.autoSlide = currInfoObj.UsetInfor.autoSlide;
            TempInforObj.UsetInfor.bgColor = currInfoObj.UsetInfor.bgColor;
            TempInforObj.UsetInfor.bgAlpha = currInfoObj.UsetInfor.bgAlpha;

            if (TempInforObj.DDD)
            {
                TempInforObj.UsetInforD.repeat = currInfoObj.UsetInforD.repeat;
                TempInforObj.UsetInforD.borderColor = currInfoObj.UsetInforD.borderColor;
                TempInforObj.UsetInforD.selectedColor = currInfoObj.UsetInforD.selectedColor;
            }
            Marshal.StructureToPtr(TempInforObj, TempInforObjP, true);
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Like Cancel, this writes the values from before the dialog opened back to the native
        /// structure.
        /// </summary>
        private void ExitBtn_Click(object sender, EventArgs e)
        {
            Marshal.StructureToPtr(currInfoObj, TempInforObjP, true);
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Shows the color dialog and applies the pick to the button's BackColor only; the
        /// structure is not touched.
        /// </summary>
        private void BackColorBtn_Click(object sender, EventArgs e)
        {
            DialogResult DigRes = ColorDig.ShowDialog();
            if (DigRes == DialogResult.OK)
            {
                BackColorBtn.BackColor = ColorDig.Color;
            }
        }

        private void MinBtn_Click(object sender, EventArgs e)
        {
            // Zero opacity before minimizing keeps the window invisible until message 5 with
            // wParam 0 fades it back in.
            Opacity = 0;
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Left button only: the handler releases mouse capture and then sends the given message to
        /// the form's own handle.
        /// </summary>
        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                UConut.ReleaseCapture();
                UConut.SendMessage(Handle, 0x0112, 0xF012, 0);
            }
        }

        /// <summary>
        /// This and the handlers below share one pattern: copy the single changed value into the
        /// working copy, then regenerate the preview.
        /// </summary>
        private void BackColorBtn_ChangColor(object sender, EventArgs e)
        {
            TempInforObj.UsetInfor.bgColor = BackColorBtn.SetColor;
            SetWebUrl();
        }

        private void LoopCheck_CheckedChanged(object sender, EventArgs e)
        {
            TempInforObj.UsetInfor.musicPlayType = LoopCheck.Checked;
            SetWebUrl();
        }

        private void AutoCheck_CheckedChanged(object sender, EventArgs e)
        {
            TempInforObj.UsetInfor.musicAutoPlay = AutoCheck.Checked;
            SetWebUrl();
        }

        private void AutoTranCheck_CheckedChanged(object sender, EventArgs e)
        {
            TempInforObj.UsetInfor.autoSlide = AutoTranCheck.Checked;
            SetWebUrl();
        }

        private void RepeatCheck_CheckedChanged(object sender, EventArgs e)
        {
            TempInforObj.UsetInforD.repeat = RepeatCheck.Checked;
            SetWebUrl();
        }

        private void BorderColorBtn_ChangColor(object sender, EventArgs e)
        {
            TempInforObj.UsetInforD.borderColor = BorderColorBtn.SetColor;
            SetWebUrl();
        }

        private void SelectedColorBtn_ChangColor(object sender, EventArgs e)
        {
            TempInforObj.UsetInforD.selectedColor = SelectedColorBtn.SetColor;
            SetWebUrl();
        }

        private void TrackBar_TrackMouseUp(int currentValue)
        {
            TempInforObj.UsetInfor.bgAlpha = currentValue;
            SetWebUrl();
        }

        /// <summary>
        /// The order matters: the native write comes first, then the XML file is rewritten and
        /// saved, and only then is the browser refreshed, so the reload reads the new file.
        /// </summary>
        private void SetWebUrl()
        {
            string xmlPath = SysSetInfo.SysUserSetInfo.AppDataPathStr + "TempPreview\\cfg.xml";

            Marshal.StructureToPtr(TempInforObj, TempInforObjP, true);
            // Every child element of the root must carry a name attribute, or the filter below
            // throws NullReferenceException.
            System.Xml.Linq.XElement xmldoc = System.Xml.Linq.XElement.Load(xmlPath);
            IEnumerable<System.Xml.Linq.XElement> els = xmldoc
                    .Elements().Where(
                    ele => ele.Attribute("name").Value == "autoSlide"
                        || ele.Attribute("name").Value == "musicAutoPlay" || ele.Attribute("name").Value == "musicPlayType"
                        || ele.Attribute("name").Value == "bgColor" || ele.Attribute("name").Value == "bgAlpha"
                        || ele.Attribute("name").Value == "repeat" || ele.Attribute("name").Value == "borderColor"
                        || ele.Attribute("name").Value == "selectedColor");
            foreach (System.Xml.Linq.XElement item in els)
            {
                if (item.Attribute("name").Value == "autoSlide")
                {
                    if (TempInforObj.UsetInfor.autoSlide)
                    {
                        item.SetAttributeValue("value", "true");
                    }
                    else
                    {
                        item.SetAttributeValue("value", "false");
                    }
                }
                if (item.Attribute("name").Value == "musicAutoPlay")
                {
                    if (TempInforObj.UsetInfor.musicAutoPlay)
                    {
                        item.SetAttributeValue("value", "true");
                    }
                    else
                    {
                        item.SetAttributeValue("value", "false");
                    }
                }
                // The loop flag maps to words, not booleans: true gives listloop and false gives
                // listplay.
                if (item.Attribute("name").Value == "musicPlayType")
                {
                    if (TempInforObj.UsetInfor.musicPlayType)
                    {
                        item.SetAttributeValue("value", "listloop");
                    }
                    else
                    {
                        item.SetAttributeValue("value", "listplay");
                    }
                }
                // repeat, borderColor and selectedColor are written even when DDD is false, from
                // whatever UsetInforD holds.
                if (item.Attribute("name").Value == "repeat")
                {
                    if (TempInforObj.UsetInforD.repeat)
                    {
                        item.SetAttributeValue("value", "true");
                    }
                    else
                    {
                        item.SetAttributeValue("value", "false");
                    }
                }
                if (item.Attribute("name").Value == "bgColor")
                {
                    item.SetAttributeValue("value", contColor(TempInforObj.UsetInfor.bgColor));
                }
                if (item.Attribute("name").Value == "borderColor")
                {
                    item.SetAttributeValue("value", contColor(TempInforObj.UsetInforD.borderColor));
                }
                if (item.Attribute("name").Value == "selectedColor")
                {
                    item.SetAttributeValue("value", contColor(TempInforObj.UsetInforD.selectedColor));
                }
                if (item.Attribute("name").Value == "bgAlpha")
                {
                    // Converts the percentage to a fraction with two decimals, for example 75 to
                    // 0.75 and 5 to 0.05. Invariant culture keeps the decimal point a dot on every
                    // system.
                    decimal temp = Math.Round((decimal)TempInforObj.UsetInfor.bgAlpha / 100, 2);
                    item.SetAttributeValue("value", temp.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            xmldoc.Save(xmlPath);
            WebBor.Refresh();
        }

        /// <summary>
        /// Produces an RGB hex string prefixed 0x and drops alpha. FromArgb yields an unnamed
        /// color, so ToHtml returns the #RRGGBB form: red (255, 0, 0) becomes #FF0000 and then
        /// 0xFF0000.
        /// </summary>
        private String contColor(Color color)
        {
            String s = "0x";
            int a = color.A;
            int r = color.R;
            int g = color.G;
            int b = color.B;
            s = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(r, g, b));
            s = s.Replace("#", "0x");
            // Pure black is never emitted as 0x000000; it is written as 0x070000.
            if (s == "0x000000")
            {
                s = "0x070000";
            }
            return s;
        }

        private void FormTemplate_Load(object sender, EventArgs e)
        {
            // Stops files dropped onto the preview from navigating the browser away from the
            // template page.
            WebBor.AllowWebBrowserDrop = false;
        } 
    }
}
