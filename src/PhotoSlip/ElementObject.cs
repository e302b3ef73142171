/*
 * Applies an XML skin to a Windows Forms form. Assigning ActiveFrm loads skins\<skin>\<form
 * name>.xml from the application folder and up to three sprite-sheet bitmaps, then walks the
 * form's controls and matches each by Name to an entry under FileS. For each matched control,
 * GetElementInfo copies the entry into shared fields, and SetConSkinPro applies bounds, state and
 * font and cuts images from the chosen sheet through GetPicBmp or GetPicBmpT, both of which end in
 * KiCut. Those fields are overwritten per control, so one entry is read and applied before the
 * next is read. After the walk the sheets are disposed; the cut images are separate bitmaps and
 * stay on the controls.
 */
namespace PhotoSlip
{
    using PhotoSlip.CustContrls;
    using PhotoSlip.CustContrls.LoadPros;
    using PhotoSlip.CustContrls.WebListView;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Instances are stateful: the parsed entry fields, node list and sheets belong to whichever
    /// form was last assigned, so one instance skins one form at a time.
    /// </summary>
    public class ElementObject
    {
        /// <summary>
        /// Frame order inside a four-state strip, matching the state index that SetConSkinPro
        /// passes to GetPicBmp: 0 normal, 1 hover, 2 pressed, 3 disabled.
        /// </summary>
        private const int ENormal = 0;
        private const int EMouseHover = 1;
        private const int EMouseDown = 2;
        private const int EDisabled = 3;
        /// <summary>
        /// Frames per strip; GetPicBmp divides a strip's length by this number when the length is a
        /// multiple of 4.
        /// </summary>
        private const int BtnShowStatCount = 4;
        private const string LangNameTital = "I18n_";
        /// <summary>
        /// Child nodes of /Skin/Item/FileS for the current form, one per skinned control, searched
        /// by GetSelXmlN.
        /// </summary>
        private XmlNodeList NodeList;
        private Form FCurrentFrm;
        private string FCurrLangStr;
        /// <summary>
        /// Bounds read for the current control, in the coordinates of its parent; a Panel's
        /// children are placed relative to the panel.
        /// </summary>
        private RElement ElementPos;
        /// <summary>
        /// Source rectangle in the sheet for the control's main image or four-state strip.
        /// </summary>
        private RElement EImage;
        private RElement EImageL;
        private RElement EImageM;
        private RElement EImageMO;
        private RElement EImageR;
        private RElement EImageLast;
        private RElement EImageNext;
        private RElement EImageDel;
        private RElement EImageVideoPic;
        private RElement EImageMargVideoPic;
        private RElement EImageTypeBackPic;
        private RElement EImageProPic;
        /// <summary>
        /// Rectangles below are cut for WebListView and LoadPros; LoadPros reuses all four for its
        /// own left, right, middle and transparent-middle pieces.
        /// </summary>
        private RElement BackImgRect;
        private RElement DelBtnRect;
        private RElement LeftBtnRect;
        private RElement RightBtnRect;
        private RElement SteupBtnRect;
        private RElementStyle ElementStyle;
        private RElementFont ElementFont;
        private bool ElementVisable;
        private bool ElementEnable;
        /// <summary>
        /// Nonzero means strip frames are stacked vertically; zero means they sit side by side.
        /// </summary>
        private int PicGetTag;
        /// <summary>
        /// One-based sheet number from the entry's PicName, used as PicArray[ElementPicType - 1];
        /// GetPicBmp and GetPicBmpT index with it, so a cut needs a value from 1 to 3.
        /// </summary>
        private int ElementPicType;
        private bool ElementShowCaption;
        /// <summary>
        /// Passed to every SetConSkinPro call and handed on to nested panels; its fields are not
        /// read.
        /// </summary>
        private RElement ParElementDefult = new RElement { 
            left = 0,
            Top = 0,
            Height = 0,
            Width = 0
        };
        private string XmlPath = "";
        private string FselSkin = "";
        /// <summary>
        /// Full paths of the three sheets, indexed by position among the PicPath children. A slot
        /// the current file does not set keeps its earlier path, and that sheet is loaded again.
        /// </summary>
        private string[] PicPathStr = new string[3];
        /// <summary>
        /// Sheet bitmaps loaded by LoadXmlPro and disposed by ClearBmp once the form has been
        /// skinned.
        /// </summary>
        private Bitmap[] PicArray = new Bitmap[3];

        /// <summary>
        /// Skins are looked up under the application's startup folder, in the "default" skin unless
        /// SelSkin is set before ActiveFrm.
        /// </summary>
        public ElementObject()
        {
            this.XmlPath = Application.StartupPath + @"\skins\";
            this.FselSkin = "default";
        }

        /// <summary>
        /// Only the form's top-level controls are visited here; nested controls are reached through
        /// the Panel recursion in SetConSkinPro. When the form has no XML file, nothing changes.
        /// </summary>
        private void ChangeFrm()
        {
            if (this.LoadXmlPro())
            {
                int count = this.FCurrentFrm.Controls.Count;
                foreach (Control control in this.FCurrentFrm.Controls)
                {
                    this.SetConSkinPro(control, this.ParElementDefult);
                }
            }
        }

        /// <summary>
        /// Safe to call with empty slots. Controls are unaffected because KiCut drew their images
        /// into new bitmaps.
        /// </summary>
        private void ClearBmp()
        {
            foreach (Bitmap bitmap in this.PicArray)
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }
            // Emptied slots keep a later form that lacks a sheet from cutting a disposed one.
            this.PicArray = new Bitmap[3];
        }

        /// <summary>
        /// With true, blanks the sheet paths and resets the main bounds, the EImage and EImageR
        /// rectangles, the colours, the flags and the sheet settings. The other rectangles are left
        /// alone. With false nothing happens.
        /// </summary>
        private void ClearData(bool p = false)
        {
            if (p)
            {
                for (int i = 0; i < 3; i++)
                {
                    this.PicPathStr[i] = "\0";
                }
                this.ElementPos.left = 0;
                this.ElementPos.Top = 0;
                this.ElementPos.Width = 0;
                this.ElementPos.Height = 0;
                this.EImage.left = 0;
                this.EImage.Top = 0;
                this.EImage.Width = 0;
                this.EImage.Height = 0;
                this.EImageR.left = 0;
                this.EImageR.Top = 0;
                this.EImageR.Width = 0;
                this.EImageR.Height = 0;
                this.ElementStyle.BackGroundColor = Color.Black;
                this.ElementStyle.SelectColor = Color.Black;
                this.ElementStyle.GridLineColor = Color.Black;
                this.ElementStyle.StyleId = 0;
                this.ElementVisable = false;
                this.ElementEnable = false;
                this.ElementPicType = 0;
                this.PicGetTag = 0;
            }
        }

        /// <summary>
        /// Reads one FileS entry: each child element's Name attribute selects a field and its inner
        /// text is the value. Unknown names are ignored, and an unparsable value throws
        /// FormatException from Convert.
        /// </summary>
        private void GetElementInfo(XmlNode SelNodeX)
        {
            this.InitElFont();
            // Only the font and ShowCaption are reset before parsing, so a property the entry
            // omits keeps the value the previous control's entry set.
            this.ClearData(false);
            this.ElementShowCaption = false;
            foreach (XmlNode node in SelNodeX.ChildNodes)
            {
                // Each child must be an element, because the cast throws for other node kinds such
                // as comments.
                XmlElement element = (XmlElement) node;
                string text = element.InnerText;
                switch (element.GetAttribute("Name"))
                {
                    case "Enabled": this.ElementEnable = Convert.ToBoolean(text); break;
                    case "ShowCaption": this.ElementShowCaption = Convert.ToBoolean(text); break;
                    case "Visible": this.ElementVisable = Convert.ToBoolean(text); break;
                    // Integers are parsed with the current culture; booleans take "True" or
                    // "False" in any case.
                    case "Left": this.ElementPos.left = Convert.ToInt32(text); break;
                    case "Top": this.ElementPos.Top = Convert.ToInt32(text); break;
                    case "Width": this.ElementPos.Width = Convert.ToInt32(text); break;
                    case "Height": this.ElementPos.Height = Convert.ToInt32(text); break;
                    case "PicName": this.ElementPicType = Convert.ToInt32(text); break;
                    case "PicPosLeft": this.EImage.left = Convert.ToInt32(text); break;
                    case "PicPosTop": this.EImage.Top = Convert.ToInt32(text); break;
                    case "PicPosWidth": this.EImage.Width = Convert.ToInt32(text); break;
                    case "PicPosHeight": this.EImage.Height = Convert.ToInt32(text); break;
                    case "PicBarLeftL": this.EImageL.left = Convert.ToInt32(text); break;
                    case "PicBarTopL": this.EImageL.Top = Convert.ToInt32(text); break;
                    case "PicBarWidthL": this.EImageL.Width = Convert.ToInt32(text); break;
                    case "PicBarHeightL": this.EImageL.Height = Convert.ToInt32(text); break;
                    case "PicBarPosLeft": this.EImageR.left = Convert.ToInt32(text); break;
                    case "PicBarPosTop": this.EImageR.Top = Convert.ToInt32(text); break;
                    case "PicBarPosWidth": this.EImageR.Width = Convert.ToInt32(text); break;
                    case "PicBarPosHeight": this.EImageR.Height = Convert.ToInt32(text); break;
                    case "PicBarLeftM": this.EImageM.left = Convert.ToInt32(text); break;
                    case "PicBarTopM": this.EImageM.Top = Convert.ToInt32(text); break;
                    case "PicBarWidthM": this.EImageM.Width = Convert.ToInt32(text); break;
                    case "PicBarHeightM": this.EImageM.Height = Convert.ToInt32(text); break;
                    case "PicBarLeftMO": this.EImageMO.left = Convert.ToInt32(text); break;
                    case "PicBarTopMO": this.EImageMO.Top = Convert.ToInt32(text); break;
                    case "PicBarWidthMO": this.EImageMO.Width = Convert.ToInt32(text); break;
                    case "PicBarHeightMO": this.EImageMO.Height = Convert.ToInt32(text); break;
                    case "PicLastLeft": this.EImageLast.left = Convert.ToInt32(text); break;
                    case "PicLastTop": this.EImageLast.Top = Convert.ToInt32(text); break;
                    case "PicLastWidth": this.EImageLast.Width = Convert.ToInt32(text); break;
                    case "PicLastHeight": this.EImageLast.Height = Convert.ToInt32(text); break;
                    case "PicNextLeft": this.EImageNext.left = Convert.ToInt32(text); break;
                    case "PicNextTop": this.EImageNext.Top = Convert.ToInt32(text); break;
                    case "PicNextWidth": this.EImageNext.Width = Convert.ToInt32(text); break;
                    case "PicNextHeight": this.EImageNext.Height = Convert.ToInt32(text); break;
                    case "PicDelLeft": this.EImageDel.left = Convert.ToInt32(text); break;
                    case "PicDelTop": this.EImageDel.Top = Convert.ToInt32(text); break;
                    case "PicDelWidth": this.EImageDel.Width = Convert.ToInt32(text); break;
                    case "PicDelHeight": this.EImageDel.Height = Convert.ToInt32(text); break;
                    case "VideoPicLeft": this.EImageVideoPic.left = Convert.ToInt32(text); break;
                    case "VideoPicTop": this.EImageVideoPic.Top = Convert.ToInt32(text); break;
                    case "VideoPicWidth": this.EImageVideoPic.Width = Convert.ToInt32(text); break;
                    case "VideoPicHeight": this.EImageVideoPic.Height = Convert.ToInt32(text); break;
                    case "MargVideoPicLeft": this.EImageMargVideoPic.left = Convert.ToInt32(text); break;
                    case "MargVideoPicTop": this.EImageMargVideoPic.Top = Convert.ToInt32(text); break;
                    case "MargVideoPicWidth": this.EImageMargVideoPic.Width = Convert.ToInt32(text); break;
                    case "MargVideoPicHeight": this.EImageMargVideoPic.Height = Convert.ToInt32(text); break;
                    case "TypeBackPicLeft": this.EImageTypeBackPic.left = Convert.ToInt32(text); break;
                    case "TypeBackPicTop": this.EImageTypeBackPic.Top = Convert.ToInt32(text); break;
                    case "TypeBackPicWidth": this.EImageTypeBackPic.Width = Convert.ToInt32(text); break;
                    case "TypeBackPicHeight": this.EImageTypeBackPic.Height = Convert.ToInt32(text); break;
                    case "ProPicLeft": this.EImageProPic.left = Convert.ToInt32(text); break;
                    case "ProPicTop": this.EImageProPic.Top = Convert.ToInt32(text); break;
                    case "ProPicWidth": this.EImageProPic.Width = Convert.ToInt32(text); break;
                    case "ProPicHeight": this.EImageProPic.Height = Convert.ToInt32(text); break;
                    case "BackImgLeft": this.BackImgRect.left = Convert.ToInt32(text); break;
                    case "BackImgTop": this.BackImgRect.Top = Convert.ToInt32(text); break;
                    case "BackImgWidth": this.BackImgRect.Width = Convert.ToInt32(text); break;
                    case "BackImgHeight": this.BackImgRect.Height = Convert.ToInt32(text); break;
                    case "DelBtnLeft": this.DelBtnRect.left = Convert.ToInt32(text); break;
                    case "DelBtnTop": this.DelBtnRect.Top = Convert.ToInt32(text); break;
                    case "DelBtnWidth": this.DelBtnRect.Width = Convert.ToInt32(text); break;
                    case "DelBtnHeight": this.DelBtnRect.Height = Convert.ToInt32(text); break;
                    case "LeftBtnLeft": this.LeftBtnRect.left = Convert.ToInt32(text); break;
                    case "LeftBtnTop": this.LeftBtnRect.Top = Convert.ToInt32(text); break;
                    case "LeftBtnWidth": this.LeftBtnRect.Width = Convert.ToInt32(text); break;
                    case "LeftBtnHeight": this.LeftBtnRect.Height = Convert.ToInt32(text); break;
                    case "RightBtnLeft": this.RightBtnRect.left = Convert.ToInt32(text); break;
                    case "RightBtnTop": this.RightBtnRect.Top = Convert.ToInt32(text); break;
                    case "RightBtnWidth": this.RightBtnRect.Width = Convert.ToInt32(text); break;
                    case "RightBtnHeight": this.RightBtnRect.Height = Convert.ToInt32(text); break;
                    case "SteupBtnLeft": this.SteupBtnRect.left = Convert.ToInt32(text); break;
                    case "SteupBtnTop": this.SteupBtnRect.Top = Convert.ToInt32(text); break;
                    case "SteupBtnWidth": this.SteupBtnRect.Width = Convert.ToInt32(text); break;
                    case "SteupBtnHeight": this.SteupBtnRect.Height = Convert.ToInt32(text); break;
                    // Parsed with the invariant culture, so "9.5" means nine and a half under any
                    // regional setting.
                    case "FontSize": this.ElementFont.EFontSize = Convert.ToSingle(text, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "FontName": this.ElementFont.EFontName = text; break;
                    // Style flags are OR'd onto the Regular reset by InitElFont, so Bold and
                    // Italic both set give a bold italic font.
                    case "FontStyleBold":
                        if (Convert.ToBoolean(text))
                        {
                            this.ElementFont.EFontStyle |= FontStyle.Bold;
                        }
                        break;
                    case "FontStyleItalic":
                        if (Convert.ToBoolean(text))
                        {
                            this.ElementFont.EFontStyle |= FontStyle.Italic;
                        }
                        break;
                    // ColorTranslator.FromHtml accepts "#RRGGBB" and named colours such as "Red".
                    case "FontColor": this.ElementFont.EFontColor = ColorTranslator.FromHtml(text); break;
                    case "FrameColor": this.ElementFont.EFrameColor = ColorTranslator.FromHtml(text); break;
                    case "BackGroundColor": this.ElementStyle.BackGroundColor = ColorTranslator.FromHtml(text); break;
                    case "SelectColor": this.ElementStyle.SelectColor = ColorTranslator.FromHtml(text); break;
                    case "GridLineColor": this.ElementStyle.GridLineColor = ColorTranslator.FromHtml(text); break;
                    case "StyleId": this.ElementStyle.StyleId = Convert.ToInt32(text); break;
                    case "PicGetTag": this.PicGetTag = Convert.ToInt32(text); break;
                }
            }
        }

        /// <summary>
        /// Cuts one frame, numbered by the state index 0 to 3 (the parameter hides the constant),
        /// from a four-frame strip at Eimage. The result is a new bitmap, or null when the sheet is
        /// missing or the cut falls outside it.
        /// </summary>
        private Bitmap GetPicBmp(int ENormal, RElement Eimage)
        {
            Bitmap picArray = this.PicArray[this.ElementPicType - 1];
            int height = 0;
            // Vertical strip: when Height is a multiple of 4 the frame height is a quarter of it,
            // otherwise the control's own height is the step. For example, Height 96 gives 24, and
            // state 2 is cut at Top + 48 with height 24.
            if (Convert.ToBoolean(this.PicGetTag))
            {
                if ((Eimage.Height % 4) == 0)
                {
                    height = Eimage.Height / 4;
                }
                else
                {
                    height = this.ElementPos.Height;
                }
                this.KiCut(out picArray, this.PicArray[this.ElementPicType - 1], Eimage.left, Eimage.Top + (ENormal * height), Eimage.Width, height);
                return picArray;
            }
            // Horizontal strip, worked the same way along the width: Width 100 gives 25, and state
            // 3 is cut at left + 75, 25 wide and the full strip height.
            if ((Eimage.Width % 4) == 0)
            {
                height = Eimage.Width / 4;
            }
            else
            {
                height = this.ElementPos.Width;
            }
            this.KiCut(out picArray, this.PicArray[this.ElementPicType - 1], Eimage.left + (ENormal * height), Eimage.Top, height, Eimage.Height);
            return picArray;
        }

        /// <summary>
        /// Cuts the whole rectangle as one image, with no state frames.
        /// </summary>
        private Image GetPicBmpT(RElement EImage)
        {
            Bitmap picArray = this.PicArray[this.ElementPicType - 1];
            this.KiCut(out picArray, this.PicArray[this.ElementPicType - 1], EImage.left, EImage.Top, EImage.Width, EImage.Height);
            return picArray;
        }

        /// <summary>
        /// Returns the first FileS entry whose Name attribute equals the control's Name, or null
        /// when there is none. The comparison is ordinal and case-sensitive.
        /// </summary>
        private XmlNode GetSelXmlN(string p)
        {
            XmlNode node = null;
            foreach (XmlNode node2 in this.NodeList)
            {
                XmlElement element = (XmlElement) node2;
                if (element.GetAttribute("Name") == p)
                {
                    node = node2;
                    break;
                }
            }
            return node;
        }

        /// <summary>
        /// Defaults used for any control whose entry does not set font properties.
        /// </summary>
        private void InitElFont()
        {
            this.ElementFont.EFontSize = 8.26f;
            this.ElementFont.EFontName = "Microsoft Sans Serif";
            this.ElementFont.EFontColor = Color.Black;
            this.ElementFont.EFontStyle = FontStyle.Regular;
            this.ElementFont.EFrameColor = Color.Black;
        }

        /// <summary>
        /// Copies a sub-rectangle of b into a new bitmap with the same pixel format; the caller
        /// owns the result.
        /// </summary>
        private void KiCut(out Bitmap Temp, Bitmap b, int StartX, int StartY, int iWidth, int iHeight)
        {
            if (b == null)
            {
                Temp = null;
                return;
            }
            int width = b.Size.Width;
            int height = b.Height;
            // A start at or past the right or bottom edge gives null rather than an empty image.
            if ((StartX >= width) || (StartY >= height))
            {
                Temp = null;
                return;
            }
            // Overhanging sizes are clipped to the sheet: in a 200-pixel-wide sheet, StartX 180
            // with width 40 becomes width 20.
            if (StartX + iWidth > width)
            {
                iWidth = width - StartX;
            }
            if (StartY + iHeight > height)
            {
                iHeight = height - StartY;
            }
            // Any failure here, such as a zero size rejected by the Bitmap constructor, leaves
            // Temp null instead of propagating.
            try
            {
                Temp = new Bitmap(iWidth, iHeight, b.PixelFormat);
                Graphics graphics = Graphics.FromImage(Temp);
                graphics.DrawImage(b, new Rectangle(0, 0, iWidth, iHeight), new Rectangle(StartX, StartY, iWidth, iHeight), GraphicsUnit.Pixel);
                graphics.Dispose();
            }
            catch
            {
                Temp = null;
            }
        }

        /// <summary>
        /// Returns false only when the form's XML file is missing. A malformed file throws from
        /// Load, and a file lacking /Skin/Item/PicPath or /Skin/Item/FileS throws when reading its
        /// ChildNodes.
        /// </summary>
        private bool LoadXmlPro()
        {
            string str = XmlPath + FselSkin + @"\";
            string str2 = str + FCurrentFrm.Name + ".xml";
            if (!File.Exists(str2))
            {
                return false;
            }
            XmlDocument document = new XmlDocument();
            document.Load(str2);
            // Up to the first three children of PicPath are read in order. The slot index is the
            // child's position, not its Id, and only Ids 1 to 3 set a path.
            XmlNode xmlNode = document.SelectSingleNode("/Skin/Item/PicPath");
            XmlNodeList childNodes = xmlNode.ChildNodes;
            for (int i = 0; i < Math.Min(3, childNodes.Count); i++)
            {
                XmlElement element = (XmlElement) childNodes.Item(i);
                int num2 = Convert.ToInt32(element.GetAttribute("Id"));
                if ((num2 < 4) && (num2 > 0))
                {
                    this.PicPathStr[i] = str + element.GetAttribute("path");
                    // When a language is set, the sheet with Id 2 comes from
                    // I18n_<language>.<Type> in the skin folder instead; language "en" with Type
                    // "png" gives skins\default\I18n_en.png.
                    if ((num2 == 2) && !string.IsNullOrEmpty(this.CurrLangStr))
                    {
                        this.PicPathStr[i] = str + "I18n_" + this.CurrLangStr + "." + element.GetAttribute("Type");
                    }
                }
            }
            xmlNode = document.SelectSingleNode("/Skin/Item/FileS");
            this.NodeList = xmlNode.ChildNodes;
            // Sheets whose file does not exist stay null, and every cut from them returns null.
            for (int j = 0; j < 3; j++)
            {
                if (File.Exists(this.PicPathStr[j]))
                {
                    this.PicArray[j] = new Bitmap(this.PicPathStr[j]);
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the parsed font settings by control type. A TextBox gets colours only, with
        /// FrameColor as its background, and only XuImageButton takes ShowCaption.
        /// </summary>
        private void SetConFontPro(Control control)
        {
            if (control is Label)
            {
                Label label = (Label) control;
                label.Font = new Font(this.ElementFont.EFontName, this.ElementFont.EFontSize, this.ElementFont.EFontStyle);
                label.ForeColor = this.ElementFont.EFontColor;
            }
            if (control is RadioButton)
            {
                RadioButton button = (RadioButton) control;
                button.Font = new Font(this.ElementFont.EFontName, this.ElementFont.EFontSize, this.ElementFont.EFontStyle);
                button.ForeColor = this.ElementFont.EFontColor;
            }
            if (control is XuImageButton)
            {
                XuImageButton button2 = (XuImageButton) control;
                button2.Font = new Font(this.ElementFont.EFontName, this.ElementFont.EFontSize, this.ElementFont.EFontStyle);
                button2.ForeColor = this.ElementFont.EFontColor;
                button2.ShowCaption = this.ElementShowCaption;
            }
            if (control is TextBox)
            {
                TextBox box = (TextBox) control;
                box.ForeColor = this.ElementFont.EFontColor;
                box.BackColor = this.ElementFont.EFrameColor;
            }
            if (control is NewCheckButton)
            {
                NewCheckButton button3 = (NewCheckButton) control;
                button3.Font = new Font(this.ElementFont.EFontName, this.ElementFont.EFontSize, this.ElementFont.EFontStyle);
                button3.ForeColor = this.ElementFont.EFontColor;
            }
            if (control is NewRadioButton)
            {
                NewRadioButton button4 = (NewRadioButton) control;
                button4.Font = new Font(this.ElementFont.EFontName, this.ElementFont.EFontSize, this.ElementFont.EFontStyle);
                button4.ForeColor = this.ElementFont.EFontColor;
            }
            if (control is NewButton)
            {
                NewButton button5 = (NewButton) control;
                button5.Font = new Font(this.ElementFont.EFontName, this.ElementFont.EFontSize, this.ElementFont.EFontStyle);
                button5.ForeColor = this.ElementFont.EFontColor;
            }
        }

        /// <summary>
        /// Controls with no matching entry are left unchanged, and since the Panel recursion sits
        /// inside this check, their children are not visited either.
        /// </summary>
        private void SetConSkinPro(Control control, RElement ParElementDefult)
        {
            XmlNode selXmlN = this.GetSelXmlN(control.Name);
            if (!object.Equals(selXmlN, null))
            {
                this.GetElementInfo(selXmlN);
                // Docked-fill controls keep the size and position their parent gives them; only
                // the others take the XML bounds.
                if (control.Dock != DockStyle.Fill)
                {
                    control.Width = this.ElementPos.Width;
                    control.Height = this.ElementPos.Height;
                    control.Left = this.ElementPos.left;
                    control.Top = this.ElementPos.Top;
                }
                control.Enabled = this.ElementEnable;
                control.Visible = this.ElementVisable;
                this.SetConFontPro(control);
                // The early returns for an empty EImage leave the whole method, so none of the
                // type checks below run for that control.
                if (control is PictureBox)
                {
                    if ((this.EImage.Width < 1) || (this.EImage.Height < 1))
                    {
                        return;
                    }
                    PictureBox box = (PictureBox)control;
                    box.Image = this.GetPicBmpT(this.EImage);
                }
                // Recurses into each child with the same shared fields, so a child's entry
                // overwrites what the panel's entry set.
                if (control is Panel)
                {
                    Panel panel = (Panel) control;
                    int num = panel.Controls.Count - 1;
                    for (int i = 0; i <= num; i++)
                    {
                        this.SetConSkinPro(panel.Controls[i], ParElementDefult);
                    }
                }
                // The setup and delete buttons each take four frames from their own strips, in the
                // normal, hover, pressed and disabled order.
                if (control is WebListView)
                {
                    WebListView view = (WebListView) control;
                    view.SelBackImage = this.GetPicBmpT(this.BackImgRect);
                    view.SteupNornal = this.GetPicBmp(0, this.SteupBtnRect);
                    view.SteupUp = this.GetPicBmp(1, this.SteupBtnRect);
                    view.SteupDown = this.GetPicBmp(2, this.SteupBtnRect);
                    view.SteupDisabled = this.GetPicBmp(3, this.SteupBtnRect);
                    view.DelNornal = this.GetPicBmp(0, this.DelBtnRect);
                    view.DelUp = this.GetPicBmp(1, this.DelBtnRect);
                    view.DelDown = this.GetPicBmp(2, this.DelBtnRect);
                    view.DelDisabled = this.GetPicBmp(3, this.DelBtnRect);
                }
                if (control is XuImageButton)
                {
                    if ((this.EImage.Width < 1) || (this.EImage.Height < 1))
                    {
                        return;
                    }
                    XuImageButton button = (XuImageButton) control;
                    // Style 1 uses one strip; style 2 adds a second strip from EImageR for the
                    // button's alternate images; style 0 removes the images. Any other id leaves
                    // the button's images as they were.
                    if (this.ElementStyle.StyleId == 1)
                    {
                        button.MouNormal = this.GetPicBmp(0, this.EImage);
                        button.MouMouseOn = this.GetPicBmp(1, this.EImage);
                        button.MouMouseDown = this.GetPicBmp(2, this.EImage);
                        button.MouDisabled = this.GetPicBmp(3, this.EImage);
                    }
                    else if (this.ElementStyle.StyleId == 2)
                    {
                        button.MouNormal = this.GetPicBmp(0, this.EImage);
                        button.MouMouseOn = this.GetPicBmp(1, this.EImage);
                        button.MouMouseDown = this.GetPicBmp(2, this.EImage);
                        button.MouDisabled = this.GetPicBmp(3, this.EImage);
                        button.MouNormalB = this.GetPicBmp(0, this.EImageR);
                        button.MouMouseOnB = this.GetPicBmp(1, this.EImageR);
                        button.MouMouseDownB = this.GetPicBmp(2, this.EImageR);
                        button.MouDisabledB = this.GetPicBmp(3, this.EImageR);
                    }
                    else if (this.ElementStyle.StyleId == 0)
                    {
                        button.MouNormal = null;
                        button.MouMouseOn = null;
                        button.MouMouseDown = null;
                        button.MouDisabled = null;
                    }
                }
                // The Yes images come from EImage and the No images from EImageR, each as four
                // frames.
                if (control is NewRadioButton)
                {
                    if ((this.EImage.Width < 1) || (this.EImage.Height < 1))
                    {
                        return;
                    }
                    NewRadioButton button2 = (NewRadioButton) control;
                    button2.YesBtnNormal = this.GetPicBmp(0, this.EImage);
                    button2.YesBtnMouseOn = this.GetPicBmp(1, this.EImage);
                    button2.YesBtnMouseDown = this.GetPicBmp(2, this.EImage);
                    button2.YesBtnDisabled = this.GetPicBmp(3, this.EImage);
                    button2.NoBtnNormal = this.GetPicBmp(0, this.EImageR);
                    button2.NoBtnMouseOn = this.GetPicBmp(1, this.EImageR);
                    button2.NoBtnMouseDown = this.GetPicBmp(2, this.EImageR);
                    button2.NoBtnDisabled = this.GetPicBmp(3, this.EImageR);
                }
                if (control is NewCheckButton)
                {
                    if ((this.EImage.Width < 1) || (this.EImage.Height < 1))
                    {
                        return;
                    }
                    NewCheckButton button3 = (NewCheckButton) control;
                    button3.YesBtnNormal = this.GetPicBmp(0, this.EImage);
                    button3.YesBtnMouseOn = this.GetPicBmp(1, this.EImage);
                    button3.YesBtnMouseDown = this.GetPicBmp(2, this.EImage);
                    button3.YesBtnDisabled = this.GetPicBmp(3, this.EImage);
                    button3.NoBtnNormal = this.GetPicBmp(0, this.EImageR);
                    button3.NoBtnMouseOn = this.GetPicBmp(1, this.EImageR);
                    button3.NoBtnMouseDown = this.GetPicBmp(2, this.EImageR);
                    button3.NoBtnDisabled = this.GetPicBmp(3, this.EImageR);
                }
                // LoadPros reuses the list-view rectangles for its own pieces. GetPicBmpT returns
                // a Bitmap or null, so these casts hold.
                if (control is LoadPros)
                {
                    LoadPros pros = (LoadPros) control;
                    pros.LeftBmp = (Bitmap)this.GetPicBmpT(this.BackImgRect);
                    pros.RightBmp = (Bitmap)this.GetPicBmpT(this.DelBtnRect);
                    pros.MidBmp = (Bitmap)this.GetPicBmpT(this.LeftBtnRect);
                    pros.TranMidBmp = (Bitmap)this.GetPicBmpT(this.RightBtnRect);
                }
            }
        }

        /// <summary>
        /// Left, top, width and height in pixels, filled from the entry's XML values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RElement
        {
            public int left;
            public int Top;
            public int Width;
            public int Height;
        }

        /// <summary>
        /// Font settings for one control, reset by InitElFont before each entry is parsed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RElementFont
        {
            public string EFontName;
            public float EFontSize;
            public Color EFontColor;
            public Color EFrameColor;
            public FontStyle EFontStyle;
        }

        /// <summary>
        /// Colours and StyleId for one control; StyleId picks the XuImageButton image layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RElementStyle
        {
            public Color BackGroundColor;
            public Color SelectColor;
            public Color GridLineColor;
            public int StyleId;
        }

        /// <summary>
        /// Names the folder under skins; takes effect the next time ActiveFrm is assigned.
        /// </summary>
        public string SelSkin
        {
            set { this.FselSkin = value; }
        }

        /// <summary>
        /// Assigning a form skins it at once. Null is ignored, and assigning the same form again
        /// re-reads its XML and re-skins it.
        /// </summary>
        public Form ActiveFrm
        {
            get
            {
                return this.FCurrentFrm;
            }
            set
            {
                if (value != null)
                {
                    this.FCurrentFrm = value;
                    // Skinning must finish before the sheets are disposed, because every cut reads
                    // from PicArray.
                    this.ChangeFrm();
                    this.ClearBmp();
                }
            }
        }

        /// <summary>
        /// When non-empty, selects the language sheet used for Id 2 at the next skin load.
        /// </summary>
        public string CurrLangStr
        {
            get
            {
                return this.FCurrLangStr;
            }
            set
            {
                this.FCurrLangStr = value;
            }
        }
    }
}
