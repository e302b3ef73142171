/*
 * Builds a temporary folder holding a playable slideshow: template and control swf files, the
 * slide and thumbnail JPEGs, music, transitions, and two XML manifests. All work runs from the
 * constructor in a fixed order. Folders are created first, then skins, images, sounds and
 * transitions are copied, then cfg.xml and library.xml are written. The manifests read paths and
 * sizes that the copy steps stored on the shared Fun lists, so the XML writers must run last. When
 * a saved-settings XML file is passed in, bundled default images are listed from the slides folder
 * instead of the user's photos.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Xml;
using System.Drawing;
using PhotoSlip.Public;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
namespace PhotoSlip.converter
{
    class ConverterSwf
    {
        public bool ConType
        {
            get;
            set;
        }
        public string OutPath
        {
            get;
            set;
        }
        public string FramRate
        {
            get;
            set;
        }
        public string Resolution
        {
            get;
            set;
        }
        public FunDLL.SwfCombineArg SwfComStruct
        {
            get;
            set;
        }
        private FunDLL.SwfCombineArg swfComStruct = new FunDLL.SwfCombineArg();
        /// <summary>
        /// Root of every output path. Each asset subfolder, the two copied swf files and both XML
        /// manifests are built under it with backslash separators.
        /// </summary>
        string TempPath = SysSetInfo.SysUserSetInfo.AppDataPathStr + "temp";
        string DDDPath;
        string ctrsPath;
        string decorationPath;
        string skinPath;
        string slidesPath;
        string soundsPath;
        string thumbnailsPath;
        string transPath;
        /// <summary>
        /// Window that receives the progress messages posted by GenerateSlideAndThum; it stays
        /// IntPtr.Zero until the constructor stores the passed handle.
        /// </summary>
        IntPtr ConverFrmHandle = IntPtr.Zero;

        /// <summary>
        /// Field initializers run before the constructor body, so the selected settings are copied
        /// out of the unmanaged block at Fun.CustomInforSelected once. Every method reads this
        /// snapshot, not the live pointer.
        /// </summary>
        private Fun.CustomInfor usersetinfor = (Fun.CustomInfor)Marshal.PtrToStructure(Fun.CustomInforSelected, typeof(Fun.CustomInfor));

        /// <summary>
        /// Empty string means the slideshow is built from the user's photo list. Any other value is
        /// a settings XML path that replaces the template XML and switches slide, thumbnail and
        /// transition listing to the files found on disk.
        /// </summary>
        string CusTempTempFile;
        /// <param name="Handle"> User Control Handle</param>
        /// <param name="TempTempFile">送ave 影片用的設定xml</param>
        public ConverterSwf(IntPtr Handle,bool IsPreview , string TempTempFile = "")
        {
            // Any exception from the copy or XML steps is caught here. A failed run then removes
            // cfg.xml and library.xml, so packaging the folder fails instead of packing an
            // incomplete slideshow.
            try
            {

                // Stored before any copying, because GenerateSlideAndThum sends its messages to
                // this handle.
                ConverFrmHandle = Handle;
                this.CusTempTempFile = TempTempFile;
                //先建置資料夾
                try
                {
                    // Any earlier run's output is removed so stale slides or transitions cannot be
                    // picked up when the folder contents are listed later. Errors here are
                    // swallowed, and the CreateDirectory calls below still run.
                    if (!Directory.Exists(TempPath))
                    { Directory.CreateDirectory(TempPath); }
                    else
                    {
                        Fun.DeleteFolder(TempPath);
                        Directory.CreateDirectory(TempPath);
                    }
                }
                catch (Exception)
                {

                }
                // Each asset path ends with a separator, so the copy and save code appends bare
                // file names such as Pic1.jpg.
                DDDPath = TempPath + "\\asset\\3D\\";
                ctrsPath = TempPath + "\\asset\\ctrs\\";
                decorationPath = TempPath + "\\asset\\decoration\\";
                skinPath = TempPath + "\\asset\\skin\\";
                slidesPath = TempPath + "\\asset\\slides\\";
                soundsPath = TempPath + "\\asset\\sounds\\";
                thumbnailsPath = TempPath + "\\asset\\thumbnails\\";
                transPath = TempPath + "\\asset\\trans\\";

                // CreateDirectory also creates the missing asset parent, and it does nothing for a
                // folder that already exists.
                Directory.CreateDirectory(DDDPath);
                Directory.CreateDirectory(ctrsPath);
                Directory.CreateDirectory(decorationPath);
                Directory.CreateDirectory(skinPath);
                Directory.CreateDirectory(slidesPath);
                Directory.CreateDirectory(soundsPath);
                Directory.CreateDirectory(thumbnailsPath);
                Directory.CreateDirectory(transPath);


                // CustomType is used as a one-based index: a value of 1 selects the first
                // template. Zero or a value past the end throws, and the outer catch then handles
                // it.
                Fun.TemplateStruct templetstruct = Fun.TemplateRList[usersetinfor.CustomType - 1];

                //先Copy app.swf , progress.swf 

                string str = SysSetInfo.SysUserSetInfo.ApPathStr + @"FlashResource" + templetstruct.controlPath + @"\";
                // Copied with overwrite on. app.swf comes from the template's control folder, and
                // progress.swf from the progress subfolder of its resource library.
                File.Copy(str + "app.swf", TempPath + "\\app.swf", true);
                File.Copy(SysSetInfo.SysUserSetInfo.ApPathStr + @"FlashResource" + templetstruct.resourceLibPath + @"\progress\progress.swf", TempPath + "\\progress.swf", true);

                //copy 控制项底板還有模板
                CopyConTemp();

                var nowtemplet = Fun.TemplateRList[usersetinfor.CustomType - 1];

                //各種file 
                if (TempTempFile != "")
                {
                    // Saved-settings mode: the bundled default slide and thumbnail images are
                    // copied in, and the per-photo generation, music and transition steps are
                    // skipped. SaveCfgXML and SaveLibraryXML later enumerate these folders.
                    Fun.CopyDirectory(SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource" + "\\DefaultImage\\slides\\", slidesPath); //用記錄空間檔解 需copy 預設圖片空的喔
                    Fun.CopyDirectory(SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource" + "\\DefaultImage\\thumbnails\\", thumbnailsPath); //用記錄空間檔解 需copy 預設圖片空的喔

                }
                else
                {
                    // Must run before SaveCfgXML and SaveLibraryXML, which read the
                    // slidbmpPath/slidbmpSize and thumbmpPath/thumbmpSize values set here on each
                    // FileInforList entry.
                    GenerateSlideAndThum(IsPreview);
                    // Sets soundsPath and soundsSize on each music entry; SaveLibraryXML builds
                    // its sound entries from soundsPath.
                    CopyMusiceFiles();
                    //如果是3D模式的話就不要copy 這三個檔
                    if (!usersetinfor.DDD)
                    {
                        // Transitions are only copied in the non-3D mode. The XML writers emit
                        // trans and thumbs entries only under the same !DDD test, so the two stay
                        // in step.
                        CopytransFiles();
                    }
                       
                }
                //Copy 控制項模板
                CopyCtrsFile();

                //cfg to xml
                SaveCfgXML();
                // Written after cfg.xml. Its Slide, Thumbnail, Transition, Sound and template
                // class names match the value names cfg.xml uses in package mode.
                SaveLibraryXML();
            }
            catch (Exception)
            {
                // Only the two manifests are deleted. Copied assets and swf files remain in the
                // folder after a failure.
                if (Directory.Exists(TempPath))
                {
                    File.Delete(TempPath + "\\cfg.xml");
                    File.Delete(TempPath + "\\library.xml");
                }
            }
        }

        /// <summary>
        /// Fills the skin folder from the user's ValueArr choices and, in 3D mode, adds
        /// slideView.swf. SaveCfgXML later reads file sizes from skinPath using the same naming
        /// rule, so the names written here must match those lookups.
        /// </summary>
        private void CopyConTemp()
        {
            Fun.TemplateStruct templetstruct = Fun.TemplateRList[usersetinfor.CustomType - 1];
            string dirPath = System.IO.Path.GetDirectoryName(usersetinfor.CustomPath);
            string filePattern = System.IO.Path.GetFileName(usersetinfor.CustomPath);
            string controlFolder = System.IO.Path.GetFileName(dirPath);
            //User can select their own control item!
            #region User can select their own control item!

            //This part for the user skin swf 
            string str = SysSetInfo.SysUserSetInfo.ApPathStr + @"FlashResource" + @"\";

            //Temple Setting
            foreach (Fun.TemplateValueStruct ctrl in usersetinfor.ValueArr)
            {
                // A value that does not exist as a file path as given is treated as a path
                // relative to the FlashResource folder; an existing path is a file the user picked
                // and is copied as is.
                if (!File.Exists(ctrl.value))  // It's no custom folder
                {
                    string fromPath = str + ctrl.value;

                    // Decoration files keep their own file name, so several decorations can sit
                    // side by side. Every other entry is renamed to its setting name plus .swf, so
                    // a second entry with the same name overwrites the first.
                    if (ctrl.name == "decoration")
                    {
                        // Copies the decoration resolved under FlashResource, keeping its original
                        // file name in the skin folder.
                        File.Copy(str + ctrl.value, skinPath + System.IO.Path.GetFileName(str + ctrl.value), true);
                    }
                    else
                    {
                        // A non-decoration entry named bg with value skin\a.swf is stored as
                        // skinPath\bg.swf.
                        File.Copy(str + ctrl.value, skinPath + ctrl.name + ".swf", true);

                    }
                }
                else //It's User Select!! 
                {
                    if (ctrl.name == "decoration")
                    {
                        // The user-chosen decoration keeps its file name, matching the decoration
                        // lookup in SaveCfgXML.
                        File.Copy(ctrl.value, skinPath + System.IO.Path.GetFileName(ctrl.value), true);
                    }
                    else
                    {
                        // The user-chosen file is renamed to its setting name plus .swf,
                        // overwriting any earlier entry with that name.
                        File.Copy(ctrl.value, skinPath + ctrl.name + ".swf", true);

                    }
                }
            }

            // In 3D mode the view swf is taken from the template folder. It has the same base name
            // as the selected custom path, so a CustomPath ending in a.xml selects a.swf.
            if (usersetinfor.DDD)
            {
                str = SysSetInfo.SysUserSetInfo.ApPathStr + @"FlashResource" +
                        templetstruct.templetPath + @"\";
                // The fixed target name slideView.swf is what SaveLibraryXML lists under the
                // slideViewTemplete class.
                File.Copy(str + System.IO.Path.GetFileNameWithoutExtension(filePattern) + @".swf",
                    skinPath + @"slideView.swf",
                    true);
            }

            #endregion User can select their own control item!
        }
        /// <summary>
        /// Copies one transition swf per photo, in FileInforList order, numbering the files from
        /// zero: transition0.swf, transition1.swf and so on.
        /// </summary>
        private void CopytransFiles()
        {
            int i = 0;

            //new version
            foreach (fileInfo fl in Fun.FileInforList)
            {
                // The photo's Transition value must be a key of TranDictList, or the lookup throws
                // and the constructor's catch takes over.
                string str = Fun.TranDictList[fl.Transition];
                // Only the extension of the mapped path is replaced: a value of dir\fade.xyz
                // resolves to dir\fade.swf in the same folder.
                string dirPath = System.IO.Path.GetDirectoryName(str) + "\\" + System.IO.Path.GetFileNameWithoutExtension(str) + ".swf"; ;
                // Called without overwrite, so the copy throws if a file of that name is already
                // in the trans folder.
                File.Copy(dirPath, transPath + "transition" + Convert.ToString(i) + ".swf");

                // The stored path and size feed the trans entries of both manifests. The size
                // comes from the copied file and is cast from long to int.
                fl.transPath = transPath + "transition" + Convert.ToString(i) + ".swf";
                FileInfo fInfo = new FileInfo(fl.transPath);
                fl.transSize = (int)fInfo.Length;

                i++;
            }
        }
        /// <summary>
        /// Copies every music file into the sounds folder under its original file name, overwriting
        /// on clashes. Two sources sharing a name end up as one file, and both entries point to it.
        /// </summary>
        private void CopyMusiceFiles()
        {
            //Copy 音樂檔
            foreach (fileInfo fmu in Fun.MusicFileInforList)
            {
                // Only the file name is kept, so the source folder structure is flattened.
                File.Copy(fmu.FileName, soundsPath + Path.GetFileName(fmu.FileName), true);
                // The size is read from the source file, which has the same length as the copy.
                FileInfo fInfo = new FileInfo(fmu.FileName);

                fmu.soundsPath = soundsPath + Path.GetFileName(fmu.FileName);
                fmu.soundsSize = (int)(fInfo.Length);
            }
                
        }
        /// <summary>
        /// Produces Pic1.jpg, Pic2.jpg and so on in the slides and thumbnails folders, one pair per
        /// photo in list order. It records each file's path and byte size on the photo entry and
        /// reports progress.
        /// </summary>
        private void GenerateSlideAndThum(bool IsPreview)
        {
            // Numbering starts at 1, and the same index names the slide file and is sent as the
            // progress position.
            int index = 1;
            // Before each photo, a window message carrying the current index and the total photo
            // count goes to ConverFrmHandle.
            foreach (fileInfo fl in Fun.FileInforList)
            {
                
                  
                //發個訊息出去給進度條
                FunDLL.SendMessage(ConverFrmHandle, 1128, index, (IntPtr)Fun.FileInforList.Count);
                // When IsPreview is false, the image is rendered from the original with its effect
                // applied. When it is true, pre-made temporary images are copied instead.
                if (!IsPreview)
                {
                    // GetOrgImage is called with true and the photo's PicEffect; the returned
                    // bitmap is disposed at the end of this branch.
                    Bitmap PhotoBmp = fl.GetOrgImage(true, fl.PicEffect);
                    // Only a side over 1200 pixels triggers the 1200 by 1200 call, and only in 3D
                    // mode. In 2D mode the full-size image is saved.
                    if (PhotoBmp.Width > 1200 || PhotoBmp.Height > 1200)
                    {
                        //補:16:9 children pic to 1200
                        if (usersetinfor.DDD)
                        {
                            // The resized result replaces PhotoBmp, and that bitmap is the one
                            // saved, used for the thumbnail and disposed.
                            PhotoBmp = fl.GetBmp(ref PhotoBmp, new Size(1200, 1200));
                        }
                    }
       
                    //顯示大點的
                    PhotoBmp.Save(slidesPath + "Pic" + Convert.ToString(index) + ".jpg", ImageFormat.Jpeg);
                    // The slide is saved as JPEG whatever the source format, then its byte length
                    // is read back from disk for the manifests.
                    fl.slidbmpPath = slidesPath + "Pic" + Convert.ToString(index) + ".jpg";
                    FileInfo fPinfo = new FileInfo(fl.slidbmpPath);
                    fl.slidbmpSize = (int)(fPinfo.Length);

                    //顯示小點的
                    Bitmap PhotoBmpsm = fl.GetBmp(ref PhotoBmp, new Size(100, 200));
                    // The thumbnail is produced by the same GetBmp call with a 100 by 200 size and
                    // saved under the same PicN name in the thumbnails folder.
                    PhotoBmpsm.Save(thumbnailsPath + "Pic" + Convert.ToString(index) + ".jpg", ImageFormat.Jpeg);
                    fl.thumbmpPath = thumbnailsPath + "Pic" + Convert.ToString(index) + ".jpg";
                    fPinfo = new FileInfo(fl.thumbmpPath);
                    fl.thumbmpSize = (int)(fPinfo.Length);

                    // Both bitmaps are released after each photo, so the loop holds at most one
                    // pair at a time.
                    PhotoBmp.Dispose();
                    PhotoBmpsm.Dispose();
                }
                else //Wave custom3 用記錄檔做完全是執行前 檔案已經copy過
                {
                    // Preview mode copies the already prepared large image and thumbnail, with
                    // overwrite on, under the same PicN names as the normal path.
                    File.Copy(fl.TempBigFileName, slidesPath + "Pic" + Convert.ToString(index) + ".jpg",true);
                    fl.slidbmpPath = slidesPath + "Pic" + Convert.ToString(index) + ".jpg";
                    FileInfo fPinfo = new FileInfo(fl.slidbmpPath);
                    fl.slidbmpSize = (int)(fPinfo.Length);

                    File.Copy(fl.TempThumBmpPath, thumbnailsPath + "Pic" + Convert.ToString(index) + ".jpg",true);
                    fl.thumbmpPath = thumbnailsPath + "Pic" + Convert.ToString(index) + ".jpg";
                    fPinfo = new FileInfo(fl.thumbmpPath);
                    fl.thumbmpSize = (int)(fPinfo.Length);

                   
                }


                index++;
                // LoadCount is set after the increment, so after the first photo it reads 2, one
                // more than the number of photos finished.
                Fun.LoadCount = index;
                // Long names are shortened for display: a 70-character base name becomes its first
                // 60 characters, then an ellipsis, then the original extension.
                if (Path.GetFileNameWithoutExtension(fl.FileName).Length > 60)
                {
                    Fun.LoadFileName = Path.GetFileNameWithoutExtension(fl.FileName).Substring(0, 60) + "..." + Path.GetExtension(fl.FileName);
                }
                else
                {
                    Fun.LoadFileName = Path.GetFileName(fl.FileName);
                }
            }
            //叫結束
            FunDLL.SendMessage(ConverFrmHandle, 1129, 1, IntPtr.Zero);
        }
        /// <summary>
        /// Copies the template's controller swf files into the ctrs folder, which cfg.xml and
        /// library.xml reference by fixed names.
        /// </summary>
        private void CopyCtrsFile()
        {
            Fun.TemplateStruct templetstruct = Fun.TemplateRList[usersetinfor.CustomType - 1];

            // The source is the ctrs subfolder of the template's control folder under
            // FlashResource.
            string str = SysSetInfo.SysUserSetInfo.ApPathStr + @"FlashResource" + templetstruct.controlPath + @"\" + "ctrs" ;
            // GetFiles is not recursive, so only files directly in the ctrs folder are considered.
            string[] FileNames = Directory.GetFiles(str);
            foreach (var name in FileNames)
            {
                // The extension match is case-sensitive: a file ending in .SWF is not copied.
                if (Path.GetExtension(name) == ".swf")
                {
                    File.Copy(name, ctrsPath + Path.GetFileName(name), true);
                }                
            }
        }


        #region CreateCfg By Xml
        /// <summary>
        /// Builds cfg.xml under a slideshow root in a fixed order: the settings values first, then
        /// the template XML's children, then slides, thumbnails, transitions, sounds and
        /// controllers. Is_package chooses whether each loader value is an asset path (0) or a
        /// class name matching library.xml.
        /// </summary>
        private void SaveCfgXML()
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);

            doc.AppendChild(dec);

            // The empty namespace yields a plain slideshow root, which SelectSingleNode then finds
            // by name.
            XmlElement root = doc.CreateElement("", "slideshow", "");
            doc.AppendChild(root);


            //加入cfg值
            XmlNode slidenode = doc.SelectSingleNode("slideshow");
            //AutoPlay Setting
            XmlElement element1 = doc.CreateElement("boolean");
            element1.SetAttribute("name", "autoSlide");
            // Booleans are written as the literal strings true and false.
            if (usersetinfor.UsetInfor.autoSlide)
                element1.SetAttribute("value", "true");
            else
                element1.SetAttribute("value", "false");
            slidenode.AppendChild(element1);


            element1 = doc.CreateElement("boolean");
            element1.SetAttribute("name", "musicAutoPlay");
            if (usersetinfor.UsetInfor.musicAutoPlay)
                element1.SetAttribute("value", "true");
            else
                element1.SetAttribute("value", "false");
            slidenode.AppendChild(element1);

            //Play Type
            element1 = doc.CreateElement("boolean");
            element1.SetAttribute("name", "musicPlayType");
            // The boolean musicPlayType is mapped to a play mode word, listloop when set and
            // listplay when not.
            if (usersetinfor.UsetInfor.musicPlayType)
                element1.SetAttribute("value", "listloop");
            else
                element1.SetAttribute("value", "listplay");
            slidenode.AppendChild(element1);

            // The background colour is written only in 3D mode.
            if (usersetinfor.DDD)
            {
                element1 = doc.CreateElement("int");
                element1.SetAttribute("name", "bgColor");

                // Alpha is left out, because only R, G and B are passed to FromArgb.
                // ColorTranslator gives #RRGGBB for such a colour, and the prefix is swapped, so
                // red 255, green 0, blue 0 becomes 0xFF0000.
                string colorstring = System.Drawing.ColorTranslator.ToHtml(

                                          Color.FromArgb((int)(usersetinfor.UsetInfor.bgColor.R),
                                               (int)(usersetinfor.UsetInfor.bgColor.G),
                                               (int)(usersetinfor.UsetInfor.bgColor.B)
                                          )).Replace("#", "0x");


                element1.SetAttribute("value", colorstring);
                slidenode.AppendChild(element1);
            }
            //bg alpha
            element1 = doc.CreateElement("float");
            element1.SetAttribute("name", "bgAlpha");
            decimal tempFlot = Math.Round((decimal)usersetinfor.UsetInfor.bgAlpha / 100, 2);
            element1.SetAttribute("value", "1"); //改到每張照片 (舊覺得一定要加上去的鬼設定)
            slidenode.AppendChild(element1);

            // 3D-only settings: repeat, border colour and selected colour, each written with the
            // same 0xRRGGBB conversion as the background colour.
            if (usersetinfor.DDD)
            {
                //Repeat
                element1 = doc.CreateElement("boolean");
                element1.SetAttribute("name", "repeat");
                if (usersetinfor.UsetInforD.repeat)
                    element1.SetAttribute("value", "true");
                else
                    element1.SetAttribute("value", "false");
                slidenode.AppendChild(element1);

                //BorderColor
                element1 = doc.CreateElement("int");
                element1.SetAttribute("name", "borderColor");

                int Aaaa = usersetinfor.UsetInforD.borderColor.A;
                int Rrrr = usersetinfor.UsetInforD.borderColor.R;
                int Gggg = usersetinfor.UsetInforD.borderColor.G;
                int Bbbb = usersetinfor.UsetInforD.borderColor.B;

                string colorstring = System.Drawing.ColorTranslator.ToHtml(

                                          Color.FromArgb((int)(usersetinfor.UsetInforD.borderColor.R),
                                               (int)(usersetinfor.UsetInforD.borderColor.G),
                                               (int)(usersetinfor.UsetInforD.borderColor.B)
                                          )).Replace("#", "0x");


                element1.SetAttribute("value", colorstring);

                slidenode.AppendChild(element1);

                //SelectedColor
                element1 = doc.CreateElement("int");
                element1.SetAttribute("name", "selectedColor");


                int AaaaB = usersetinfor.UsetInforD.selectedColor.A;
                int RrrrB = usersetinfor.UsetInforD.selectedColor.R;
                int GggaB = usersetinfor.UsetInforD.selectedColor.G;
                int BbbbB = usersetinfor.UsetInforD.selectedColor.B;

                string colorstringB = System.Drawing.ColorTranslator.ToHtml(

                                          Color.FromArgb((int)(usersetinfor.UsetInforD.selectedColor.R),
                                               (int)(usersetinfor.UsetInforD.selectedColor.G),
                                               (int)(usersetinfor.UsetInforD.selectedColor.B)
                                          )).Replace("#", "0x");


                element1.SetAttribute("value", colorstringB);
                slidenode.AppendChild(element1);
            }

            //Slide Image
            //<loader name="slides" value="asset/slides/Pic1.jpg" size="140994" />
            //<loader name="slides" value="asset/slides/Pic2.jpg" size="313150" />
            //<loader name="slides" value="asset/slides/Pic3.jpg" size="313150" />            
            if (Fun.SwfcombineArgR.Is_package == 0)
            {
                // The template settings XML is chosen by the same rule in both packaging modes. A
                // passed settings file comes first. Custom templates use templetPath directly, and
                // built-in ones resolve it under FlashResource. The file name is the base name of
                // CustomPath plus .xml.
                XmlDocument doc1 = new XmlDocument();

                Fun.TemplateStruct templetstruct = Fun.TemplateRList[usersetinfor.CustomType - 1];
                string setXMl = string.Empty;
                if (CusTempTempFile != "")
                {
                    setXMl = CusTempTempFile;
                }
                else if (templetstruct.templetTypeName == "Custom")
                {
                    setXMl = templetstruct.templetPath + @"\" + Path.GetFileNameWithoutExtension(usersetinfor.CustomPath) + ".xml";
                }
                else
                {
                    setXMl = SysSetInfo.SysUserSetInfo.ApPathStr + @"FlashResource" + templetstruct.templetPath + @"\" + Path.GetFileNameWithoutExtension(usersetinfor.CustomPath) + ".xml";
                }

                // A missing or malformed file throws here, and the constructor's catch deletes the
                // manifests.
                doc1.Load( setXMl);

                //讀取loader結點
                XmlNode nodeTop = doc1.SelectSingleNode("/slideshow");
                //proc nodes
                XmlNodeList nodeList = nodeTop.ChildNodes;

                int NameArr = 0;

                foreach (XmlNode tmpnode in nodeList)
                {

                    // Every child of slideshow is cast to an element. A comment or text node there
                    // makes the cast throw and aborts the build.
                    XmlElement elememy = (XmlElement)tmpnode;

                    if (tmpnode.Name == "loader")
                    {
                        element1 = doc.CreateElement("loader");
                        foreach (XmlAttribute node in elememy.Attributes)
                        {
                            element1.SetAttribute(node.Name, node.Value);
                        }

                        FileInfo fInfo;

                        // The size lookup uses the naming rule of CopyConTemp. Decorations are
                        // looked up by their own file name and other loaders by their name plus
                        // .swf. A missing skin file makes Length throw.
                        if (elememy.GetAttribute("name") == "decoration")
                        {
                            fInfo = new FileInfo(skinPath + Path.GetFileName(elememy.GetAttribute("value")));
                        }
                        else
                        {
                            fInfo = new FileInfo(skinPath + elememy.GetAttribute("name") + ".swf");
                        }
                        int kb;
                        // The size attribute from the template is overwritten with the byte length
                        // of the file actually copied.
                        kb = (int)(fInfo.Length);
                        element1.SetAttribute("size", Convert.ToString(kb));

                        // File-reference mode: the value is rewritten to a path relative to the
                        // output root, asset/skin/ plus the copied file's name.
                        if (element1.GetAttribute("name") == "decoration")
                        {
                            element1.SetAttribute("value", "asset/skin/" + Path.GetFileName(element1.GetAttribute("value")));
                            NameArr = NameArr + 1;
                        }
                        else
                        {
                            element1.SetAttribute("value", "asset/skin/" + element1.GetAttribute("name") + ".swf");
                        }                        
                    }
                    else
                    {
                        // Non-loader elements are copied across with every attribute unchanged.
                        element1 = doc.CreateElement(tmpnode.Name);

                        foreach (XmlAttribute node in elememy.Attributes)
                        {
                            element1.SetAttribute(node.Name, node.Value);
                        }                        
                    }
                    // Each copied element is appended in template order, after the settings
                    // elements added above.
                    slidenode.AppendChild(element1);
                }
            }
            else
            {
                //使用編譯包

                XmlDocument doc1 = new XmlDocument();
                // Package mode references each template loader by class name instead of by path.
                Fun.TemplateStruct templetstruct = Fun.TemplateRList[usersetinfor.CustomType - 1];

                string setXMl = string.Empty;
                // Same source file, with the same priority, as the other mode and SaveLibraryXML.
                if (CusTempTempFile != "")
                {
                    setXMl = CusTempTempFile;
                }
                else if (templetstruct.templetTypeName == "Custom")
                {
                    setXMl = templetstruct.templetPath + @"\" + Path.GetFileNameWithoutExtension(usersetinfor.CustomPath) + ".xml";
                }
                else
                {
                    setXMl = SysSetInfo.SysUserSetInfo.ApPathStr + @"FlashResource" + templetstruct.templetPath + @"\" + Path.GetFileNameWithoutExtension(usersetinfor.CustomPath) + ".xml";
                }
                doc1.Load(setXMl);

                //讀取loader結點
                XmlNode nodeTop = doc1.SelectSingleNode("/slideshow");
                //proc nodes
                XmlNodeList nodeList = nodeTop.ChildNodes;

                // Numbers decorations in template order. The first becomes decoration0Templete,
                // then decoration1Templete, which is the same counter SaveLibraryXML uses for its
                // class names.
                int samekey = 0;
                foreach (XmlNode tmpnode in nodeList)
                {

                    // As in the other mode, a non-element child of slideshow makes this cast
                    // throw.
                    XmlElement elememy = (XmlElement)tmpnode;
                    if (tmpnode.Name == "loader")
                    {
                        element1 = doc.CreateElement("loader");
                        foreach (XmlAttribute node in elememy.Attributes)
                        {
                            element1.SetAttribute(node.Name, node.Value);
                        }

                        FileInfo fInfo;

                        if (elememy.GetAttribute("name") == "decoration")
                        {
                            fInfo = new FileInfo(skinPath + Path.GetFileName(elememy.GetAttribute("value")));
                        }
                        else
                        {
                            fInfo = new FileInfo(skinPath + elememy.GetAttribute("name") + ".swf");
                        }
                        int kb;
                        kb = (int)(fInfo.Length);
                        element1.SetAttribute("size", Convert.ToString(kb));

                        if (element1.GetAttribute("name") == "decoration")
                        {
                            // The value becomes a class name rather than a path, and it must equal
                            // the class attribute SaveLibraryXML gives the same decoration.
                            element1.SetAttribute("value", element1.GetAttribute("name") + Convert.ToString(samekey) + "Templete");
                            samekey++;
                        }
                        else
                        {
                            // Non-decoration loaders become their name plus Templete, matching the
                            // class name in library.xml.
                            element1.SetAttribute("value", element1.GetAttribute("name") + "Templete");
                        }

                    }
                    else
                    {
                        element1 = doc.CreateElement(tmpnode.Name);

                        foreach (XmlAttribute node in elememy.Attributes)
                        {
                            element1.SetAttribute(node.Name, node.Value);
                        }
                    }
                    slidenode.AppendChild(element1);
                }
            }

            //<loader name="slides" value="Slide1" size="140994" />
            //<loader name="slides" value="Slide2" size="313150" />
            //<loader name="slides" value="Slide3" size="313150" />

            if (CusTempTempFile == "")
            {
                // Photo mode lists one slides loader per photo, in list order, using the path and
                // size stored by GenerateSlideAndThum.
                int indextemp = 1;
                foreach (fileInfo fb in Fun.FileInforList)
                {
                    element1 = doc.CreateElement("loader");
                    element1.SetAttribute("name", "slides");

                    // With Is_package at 0 the value is the asset path. Otherwise it is SlideN,
                    // numbered from 1 to match the Slide classes in library.xml.
                    if (Fun.SwfcombineArgR.Is_package == 0)
                    {
                        element1.SetAttribute("value", "asset/slides/" + System.IO.Path.GetFileName(fb.slidbmpPath));
                    }
                    else
                    {
                        element1.SetAttribute("value", "Slide" + Convert.ToString(indextemp));
                    }

                    element1.SetAttribute("size", Convert.ToString(fb.slidbmpSize));
                    slidenode.AppendChild(element1);
                    indextemp++;
                }

                // Thumbnails and transitions are listed only in 2D mode, matching the files copied
                // in the constructor.
                if (!usersetinfor.DDD)
                {
                    //<loader name="thumbs" value="asset/thumbnails/Pic1.jpg" size="7126" />
                    //<loader name="thumbs" value="asset/thumbnails/Pic2.jpg" size="7909" />
                    //<loader name="thumbs" value="asset/thumbnails/Pic3.jpg" size="8400" />                
                    indextemp = 1;
                    // Thumbnail loaders follow the same photo order, numbered Thumbnail1 onward in
                    // package mode.
                    foreach (fileInfo fb in Fun.FileInforList)
                    {
                        element1 = doc.CreateElement("loader");
                        element1.SetAttribute("name", "thumbs");
                        if (Fun.SwfcombineArgR.Is_package == 0)
                        {
                            element1.SetAttribute("value", "asset/thumbnails/" + System.IO.Path.GetFileName(fb.thumbmpPath));
                        }
                        else
                        {
                            element1.SetAttribute("value", "Thumbnail" + Convert.ToString(indextemp));
                        }
                        
                        element1.SetAttribute("size", Convert.ToString(fb.thumbmpSize));
                        slidenode.AppendChild(element1);
                        indextemp++;
                    }

                    //<loader name="trans" value="asset/trans/transition1.swf" size="3659" />
                    //<loader name="trans" value="asset/trans/transition2.swf" size="3659" />
                    //<loader name="trans" value="asset/trans/transition3.swf" size="3659" />
                    indextemp = 1;
                    // Transition loaders point to the transitionN.swf files made by
                    // CopytransFiles. In package mode they are named Transition1 onward, matching
                    // library.xml's numbering.
                    foreach (fileInfo fb in Fun.FileInforList)
                    {
                        element1 = doc.CreateElement("loader");
                        element1.SetAttribute("name", "trans");
                        if (Fun.SwfcombineArgR.Is_package == 0)
                        {
                            element1.SetAttribute("value", "asset/trans/" + System.IO.Path.GetFileName(fb.transPath));
                        }
                        else
                        {
                            element1.SetAttribute("value", "Transition" + Convert.ToString(indextemp));
                        }
                        element1.SetAttribute("size", Convert.ToString(fb.transSize));
                        slidenode.AppendChild(element1);
                        indextemp++;
                    }
                }
            }
            else
            {
                // Saved-settings mode: entries come from the files actually in the slides folder,
                // in the order the file system returns them, with SlideN numbered from 1 in that
                // order.
                int OffSet = 1;
                string[] filenameSlides = Directory.GetFileSystemEntries(slidesPath);
                foreach (string name in filenameSlides)
                {
                    // Only entries whose extension is exactly .jpg are listed; other files,
                    // subfolders and upper-case .JPG names are skipped.
                    if (Path.GetExtension(name) != ".jpg")
                        continue;

                    element1 = doc.CreateElement("loader");
                    element1.SetAttribute("name", "slides");


                    if (Fun.SwfcombineArgR.Is_package == 0)
                    {
                        element1.SetAttribute("value", "asset/slides/" + System.IO.Path.GetFileName(name));
                    }
                    else
                    {
                        element1.SetAttribute("value", "Slide" + Convert.ToString(OffSet));
                    }

                    FileInfo fInfo;
                    fInfo = new FileInfo(name);
                    int kb;
                    kb = (int)(fInfo.Length);
                    element1.SetAttribute("size", Convert.ToString(kb));
                    slidenode.AppendChild(element1);
                    OffSet++;

                }
                // Thumbnails follow the same rules. OffSet ends one past the thumbnail count, and
                // that value caps the transition loop below.
                if (!usersetinfor.DDD)
                {
                    OffSet = 1;
                    string[] filename = Directory.GetFileSystemEntries(thumbnailsPath);
                    foreach (string name in filename)
                    {
                        if (Path.GetExtension(name) != ".jpg")
                            continue;

                        element1 = doc.CreateElement("loader");
                        element1.SetAttribute("name", "thumbs");

                        if (Fun.SwfcombineArgR.Is_package == 0)
                        {
                            element1.SetAttribute("value", "asset/thumbnails/" + System.IO.Path.GetFileName(name));
                        }
                        else
                        {
                            element1.SetAttribute("value", "Thumbnail" + Convert.ToString(OffSet));
                        }

                        FileInfo fInfo;
                        fInfo = new FileInfo(name);
                        int kb;
                        kb = (int)(fInfo.Length);
                        element1.SetAttribute("size", Convert.ToString(kb));
                        slidenode.AppendChild(element1);
                        OffSet++;

                    }

                    //Save Transion from TranDictList

                    int transIndex = 0;
                    // Transitions are copied here because CopytransFiles does not run in this
                    // mode. Entries come from TranDictList in its enumeration order, one per
                    // thumbnail: three thumbnails give transition0.swf to transition2.swf.
                    foreach (var tempName in Fun.TranDictList)
                    {
                        // Stops once the count of transitions reaches the thumbnail count, OffSet
                        // minus 1. With no thumbnails, nothing is written.
                        if (transIndex >= (OffSet - 1))
                            break;

                        element1 = doc.CreateElement("loader");

                        string str1 = tempName.Value;
                        string dirPath = System.IO.Path.GetDirectoryName(str1) + "\\" + System.IO.Path.GetFileNameWithoutExtension(str1) + ".swf"; ;
                        // The target is named from transIndex, starting at 0. The copy has no
                        // overwrite flag, so an existing file of that name throws.
                        File.Copy(dirPath, transPath + "transition" + Convert.ToString(transIndex) + ".swf");

                        element1.SetAttribute("name", "trans");

                        if (Fun.SwfcombineArgR.Is_package == 0)
                        {
                            element1.SetAttribute("value", "asset/trans/" + "transition" + Convert.ToString(transIndex) + ".swf");
                        }
                        else
                        {
                            // In package mode the class name also starts at Transition0, the same
                            // index the file name uses.
                            element1.SetAttribute("value", "Transition" + Convert.ToString(transIndex));
                        }





                        // The size is taken from the swf that was copied.
                        FileInfo fInfo = new FileInfo(dirPath);
                        int kb1;
                        kb1 = (int)(fInfo.Length);
                        element1.SetAttribute("size", Convert.ToString(kb1));
                        slidenode.AppendChild(element1);
                        transIndex++;
                    }
                }
            }


            ////有音樂再叫


            if (CusTempTempFile == "")
            {
                // Sound entries are written only in photo mode. They carry no size attribute, and
                // in package mode they are named Sound1 onward to match library.xml.
                int i = 1;
                foreach (fileInfo fmu in Fun.MusicFileInforList)
                {
                    element1 = doc.CreateElement("sound");
                    element1.SetAttribute("name", "sounds");

                    if (Fun.SwfcombineArgR.Is_package == 0)
                    {
                        element1.SetAttribute("value", "asset/sounds/" + Path.GetFileName(fmu.FileName));
                    }
                    else
                    {
                        element1.SetAttribute("value", "Sound" + Convert.ToString(i));
                    }

                    slidenode.AppendChild(element1);
                    i++;
                }
            }

            // The control-bar controller is always listed; the slideshow and thumbnail controllers
            // follow in 2D mode only.
            element1 = doc.CreateElement("loader");
            element1.SetAttribute("name", "controller");
            if (Fun.SwfcombineArgR.Is_package == 0)
            {
                element1.SetAttribute("value", "asset/ctrs/ControlBarController.swf");
            }
            else
            {
                element1.SetAttribute("value", @"ControlBarController");
            }
            // Controller sizes are fixed strings written into the XML; they are not measured from
            // the copied files.
            element1.SetAttribute("size", "8547");
            slidenode.AppendChild(element1);

            if (!usersetinfor.DDD)
            {
                element1 = doc.CreateElement("loader");
                element1.SetAttribute("name", "controller");

                if (Fun.SwfcombineArgR.Is_package == 0)
                {
                    element1.SetAttribute("value", "asset/ctrs/SlideShowController.swf");
                }
                else
                {
                    element1.SetAttribute("value", @"SlideShowController");
                }

                element1.SetAttribute("size", "20878");
                slidenode.AppendChild(element1);

                element1 = doc.CreateElement("loader");
                element1.SetAttribute("name", "controller");
                if (Fun.SwfcombineArgR.Is_package == 0)
                {
                    element1.SetAttribute("value", "asset/ctrs/ThumbnailController.swf");

                }
                else
                {
                    element1.SetAttribute("value", @"ThumbnailController");
                }
                element1.SetAttribute("size", "6653");
                slidenode.AppendChild(element1);
            }
            doc.Save(TempPath + "\\cfg.xml");
        }
        #endregion


        //for play with bytes

        #region CreateLibrary By Xml
        private void SaveLibraryXML()
        {
            // Builds library.xml, listing each asset's file path relative to the output root and
            // the class name it is exposed under. The class names must match the package-mode
            // values in cfg.xml.
            XmlDocument doc = new XmlDocument();
            // The declaration is added as a processing instruction. The file is later written in
            // the declared UTF-8, as cfg.xml is.
            XmlProcessingInstruction newPI = doc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\" ");
            doc.AppendChild(newPI);
            // The root is lib, carrying three fixed attributes.
            XmlElement root = doc.CreateElement("", "lib", "");
            root.SetAttribute("version", "10");
            root.SetAttribute("compressed", "true");
            root.SetAttribute("actionscript3", "true");

            doc.AppendChild(root);

            XmlNode librarynode = doc.SelectSingleNode("lib");
            XmlElement element1 = null;
            // In photo mode the entries come from FileInforList, in the same order and with the
            // same 1-based numbering as cfg.xml.
            if (CusTempTempFile == "")
            {
                int i = 1;
                foreach (fileInfo fb in Fun.FileInforList)
                {

                    element1 = doc.CreateElement("bytearray");
                    element1.SetAttribute("file", "asset/slides/" + Path.GetFileName(fb.slidbmpPath));
                    element1.SetAttribute("class", "Slide" + Convert.ToString(i));
                    librarynode.AppendChild(element1);
                    i++;
                }

                // Thumbnails and transitions are added in 2D mode only. Transition file names come
                // from the transPath values stored by CopytransFiles.
                if (!usersetinfor.DDD)
                {
                    i = 1;
                    foreach (fileInfo fb in Fun.FileInforList)
                    {
                        element1 = doc.CreateElement("bytearray");
                        element1.SetAttribute("file", "asset/thumbnails/" + Path.GetFileName(fb.thumbmpPath));
                        element1.SetAttribute("class", "Thumbnail" + Convert.ToString(i));
                        librarynode.AppendChild(element1);
                        i++;
                    }

                    i = 1;
                    foreach (fileInfo fb in Fun.FileInforList)
                    {
                        element1 = doc.CreateElement("bytearray");
                        element1.SetAttribute("file", "asset/trans/" + Path.GetFileName(fb.transPath));
                        element1.SetAttribute("class", "Transition" + Convert.ToString(i));
                        librarynode.AppendChild(element1);
                        i++;
                    }
                }
            }
            else
            {
                // Saved-settings mode lists the .jpg files found in the slides and thumbnails
                // folders, numbering classes from 1 in file system order like SaveCfgXML does.
                int OffSet = 1;
                string[] filenameSlides = Directory.GetFileSystemEntries(slidesPath);
                foreach (string name in filenameSlides)
                {
                    if (Path.GetExtension(name) != ".jpg")
                        continue;

                    element1 = doc.CreateElement("bytearray");

                    element1.SetAttribute("file", "asset/slides/" + System.IO.Path.GetFileName(name));
                    element1.SetAttribute("class", "Slide" + Convert.ToString(OffSet));
                    librarynode.AppendChild(element1);
                    OffSet++;

                }
                if (!usersetinfor.DDD)
                {
                    OffSet = 1;
                    string[] filename = Directory.GetFileSystemEntries(thumbnailsPath);
                    foreach (string name in filename)
                    {
                        if (Path.GetExtension(name) != ".jpg")
                            continue;

                        element1 = doc.CreateElement("bytearray");

                        element1.SetAttribute("file", "asset/thumbnails/" + System.IO.Path.GetFileName(name));
                        element1.SetAttribute("class", "Thumbnail" + Convert.ToString(OffSet));
                        librarynode.AppendChild(element1);
                        OffSet++;

                    }


                    // As in SaveCfgXML, at most one transition per thumbnail is listed, with
                    // indices starting at 0.
                    int transIndex = 0;
                    foreach (var tempName in Fun.TranDictList)
                    {
                        if (transIndex >= (OffSet - 1))
                            break;

                        element1 = doc.CreateElement("bytearray");
                        // The file name is rebuilt from the index, not taken from the copied file.
                        element1.SetAttribute("file", "asset/trans/" + "Transition" + Convert.ToString(transIndex) + ".swf");
                        element1.SetAttribute("class", "Transition" + Convert.ToString(transIndex));

                        librarynode.AppendChild(element1);
                        transIndex++;
                    }
                }

            }

            //xml 讀取
            XmlDocument doc1 = new XmlDocument();
            // The template XML is picked by the same rule as in SaveCfgXML, so both manifests
            // describe the same skin loaders.
            Fun.TemplateStruct templetstruct = Fun.TemplateRList[usersetinfor.CustomType - 1];

            string setXMl = string.Empty;
            if (CusTempTempFile != "")
            {
                setXMl = CusTempTempFile;
            }
            else if (templetstruct.templetTypeName == "Custom")
            {
                setXMl = templetstruct.templetPath + @"\" + Path.GetFileNameWithoutExtension(usersetinfor.CustomPath) + ".xml";
            }
            else
            {
                setXMl = SysSetInfo.SysUserSetInfo.ApPathStr + @"FlashResource" + templetstruct.templetPath + @"\" + Path.GetFileNameWithoutExtension(usersetinfor.CustomPath) + ".xml";
            }
            doc1.Load(setXMl);

            //讀取loader結點
            XmlNode nodeTop = doc1.SelectSingleNode("/slideshow");
            //proc nodes
            XmlNodeList nodeList = nodeTop.ChildNodes;

            // Decorations are numbered from 0 in template order, the same sequence SaveCfgXML
            // uses, so decorationNTemplete refers to the same file in both manifests.
            int samekey = 0;
            foreach (XmlNode tmpnode in nodeList)
            {
                // Only loader children become library entries, and the name test comes before the
                // cast, so other node types are skipped safely.
                if (tmpnode.Name != "loader")
                    continue;

                XmlElement elememy = (XmlElement)tmpnode;
                element1 = doc.CreateElement("bytearray");
                // Decoration paths use the template value's file name, which is the name
                // CopyConTemp kept. Other loaders use their name plus .swf, the renamed copy.
                if (elememy.GetAttribute("name") == "decoration")
                {
                    element1.SetAttribute("file", "asset/skin/" + Path.GetFileName(elememy.GetAttribute("value")));
                    element1.SetAttribute("class", elememy.GetAttribute("name") + Convert.ToString(samekey) + @"Templete");
                    samekey++;
                }
                else
                {
                    element1.SetAttribute("file", "asset/skin/" + elememy.GetAttribute("name") + ".swf");
                    element1.SetAttribute("class", elememy.GetAttribute("name") + @"Templete");
                }
                librarynode.AppendChild(element1);
            }



            // In 3D mode the slideView.swf copied by CopyConTemp is listed under a fixed class
            // name.
            if (usersetinfor.DDD)
            {
                element1 = doc.CreateElement("bytearray");
                string nameFile = Path.GetFileName(usersetinfor.CustomPath);
                element1.SetAttribute("file", "asset/skin/slideView.swf");
                element1.SetAttribute("class", "slideViewTemplete");
                librarynode.AppendChild(element1);
            }

            //<sound name="music" value="asset/sounds/101.m4a"/>
            //<bytearray file="asset/slides/Pic1.jpg" class="Slide1" />
            //<bytearray file="asset/slides/Pic2.jpg" class="Slide2" />
            //<bytearray file="asset/slides/Pic3.jpg" class="Slide3" />
            //有需要再叫

            if (CusTempTempFile == "")
            {
                // Sounds are taken from soundsPath, set by CopyMusiceFiles, so this block is only
                // correct after that method has run, which is why it is limited to photo mode.
                int i = 1;
                foreach (fileInfo fmu in Fun.MusicFileInforList)
                {
                    element1 = doc.CreateElement("sound");
                    element1.SetAttribute("file", "asset/sounds/" + Path.GetFileName(fmu.soundsPath));
                    element1.SetAttribute("class", "Sound" + Convert.ToString(i));
                    librarynode.AppendChild(element1);
                    i++;
                }
            }

            //<bytearray file="asset/ctrs/ControlBarController.swf" class="ControlBarController" />
            //<bytearray file="asset/ctrs/SlideShowController.swf" class="SlideShowController" />
            //<bytearray file="asset/ctrs/ThumbnailController.swf" class="ThumbnailController" />
            element1 = doc.CreateElement("bytearray");


            // The control-bar controller is always present; the other two controllers are added
            // only in 2D mode, matching cfg.xml.
            element1.SetAttribute("file", "asset/ctrs/ControlBarController.swf");
            element1.SetAttribute("class", "ControlBarController");

            librarynode.AppendChild(element1);

            if (!usersetinfor.DDD)
            {
                element1 = doc.CreateElement("bytearray");
                element1.SetAttribute("file", "asset/ctrs/SlideShowController.swf");
                element1.SetAttribute("class", "SlideShowController");
                librarynode.AppendChild(element1);

                element1 = doc.CreateElement("bytearray");
                element1.SetAttribute("file", "asset/ctrs/ThumbnailController.swf");
                element1.SetAttribute("class", "ThumbnailController");
                librarynode.AppendChild(element1);
            }

            // The new UTF8Encoding(false) writes the text without a byte-order mark, and any
            // existing library.xml is replaced.
            File.WriteAllText(TempPath + "\\library.xml", doc.InnerXml, new UTF8Encoding(false));

        }
        #endregion
    }
}
