/*
 * Startup sequence for the Windows Forms application. It loads release info, system settings,
 * languages and skins, and stops if another process with the same name is running. It then fills
 * the shared SysSetInfo.SysUserSetInfo with per-user paths and output defaults, and reads the
 * FlashResource folder: first transition pairs, then the templates described in templatInfo.xml.
 * Those templates become Fun.TemplateRList, plus one unmanaged Fun.CustomInfor pointer per
 * template file in Fun.CustomDictList. Next it resets the temporary image folders and makes sure
 * the effect preview SWF is in the user data folder. Two native registration checks follow, and
 * the second one decides whether FormMain or Regist runs.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using SkReg;
using System.Net.NetworkInformation;

namespace PhotoSlip
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before any window is created, including the message box shown
            // when another instance is found.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            

            //初始化资源库
            System.Resources.ResourceManager rm = Properties.Resources.ResourceManager;

                // ReleaseInfo.CompanyName and ProdectName are used below to build the registry key
                // and every per-user folder, so these loads must come first.
                SysSetInfo.getProductInfoBy(rm, "DefineReleaseInfo");
                ReleaseInfo.LoadReleaseInfo();

                ProjectInfoManager.SysSettingInfo.LoadSysSetInfo();

                // Languages and skins are loaded from directories held in the system settings, so
                // LoadSysSetInfo has to run before these calls.
                DRM.FaceManager.FaceOption.SetInfo("Default", "lang");
                DRM.FaceManager.FaceOption.LoadLanguages(ProjectInfoManager.SysSettingInfo.LanguageDirectory);
                DRM.FaceManager.FaceOption.LoadSkins(ProjectInfoManager.SysSettingInfo.SkinsDirectory);

                // When another process shares this one's name, a warning is shown and Main returns
                // before any folder is created or any form is run.
                if (IsRuning())
                {
                    MsgBox.Show("Warning", "\n\r\n\r\n\rFlash Gallery Maker is running.", ShowMessage.MsgBtn.Confirm, ShowMessage.MsgPicBox.Warning);
                    return;
                }

                // The key is Software\CompanyName\ProdectName\reg under the current user; the
                // registration name and license code are read from it at the end of Main.
                ReleaseInfo.KeyPath = @"Software\" + ReleaseInfo.CompanyName + "\\" + ReleaseInfo.ProdectName +@"\reg";
                // The trailing backslash lets later code append folder names directly, as in
                // ApPathStr + "FlashResource".
                SysSetInfo.SysUserSetInfo.ApPathStr = Application.StartupPath + "\\";
                // This gives ApplicationData\CompanyName\ProdectName\ with a trailing backslash,
                // so setting.bat, preview, Custom and the temp folders are appended without a
                // separator.
                SysSetInfo.SysUserSetInfo.AppDataPathStr = (Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + ReleaseInfo.CompanyName + "\\" + ReleaseInfo.ProdectName + "\\");
                SysSetInfo.UserSteFilePath = SysSetInfo.SysUserSetInfo.AppDataPathStr + "setting.bat";

                if (!Directory.Exists(SysSetInfo.SysUserSetInfo.AppDataPathStr))
                {
                    Directory.CreateDirectory(SysSetInfo.SysUserSetInfo.AppDataPathStr);
                }
                // The default output folder sits under My Documents and has no trailing backslash,
                // which is why the snapshot folder below adds "\\Picture".
                string defaultOutPath = (Environment.GetFolderPath(Environment.SpecialFolder.Personal)+"\\"+ReleaseInfo.CompanyName+"\\"+ReleaseInfo.ProdectName);
                if (!Directory.Exists(defaultOutPath))
                {
                    Directory.CreateDirectory(defaultOutPath);
                }

                // Output defaults are set on every start: SWF only, light gray background, frame
                // rate 0, Default skin, English, and JPG snapshots in defaultOutPath\Picture. That
                // last folder is not created here.
                SysSetInfo.SysUserSetInfo.OutPutPath = defaultOutPath;
                SysSetInfo.SysUserSetInfo.PublishSwf = true;
                SysSetInfo.SysUserSetInfo.PublishHtml = false;
                SysSetInfo.SysUserSetInfo.BackColor = Color.LightGray;
                SysSetInfo.SysUserSetInfo.FrameRate = 0;
                SysSetInfo.SysUserSetInfo.GeometricSize = true;
                SysSetInfo.SysUserSetInfo.Options.SkinStr = "Default";
                SysSetInfo.SysUserSetInfo.Options.LangStr = "en_us";
                SysSetInfo.SysUserSetInfo.Options.SnapShotDir = defaultOutPath + "\\Picture";
                SysSetInfo.SysUserSetInfo.Options.PicFormat = "Jpg";


                // A transition is registered only when a .png has a .swf with the same base name
                // in the same folder. The key is the base name and the value is the png path, so
                // Fade.png with Fade.swf gives key "Fade". The extension test is case-sensitive,
                // so ".PNG" is skipped.
                if (Directory.Exists(SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource\\Trans"))
                {
                    foreach (string fi in Directory.GetFiles(SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource\\Trans"))
                    {
                        string filep = Path.GetDirectoryName(fi) + "\\" + Path.GetFileNameWithoutExtension(fi) + ".swf";
                        if (Path.GetExtension(fi) == ".png" && File.Exists(filep))
                        {
                            Fun.TranDictList.Add(Path.GetFileNameWithoutExtension(fi), fi);
                        }
                    }
                }

                // Templates are loaded only if FlashResource exists. If it exists but
                // templatInfo.xml is missing, an error is shown and startup stops.
                if (Directory.Exists(SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource"))
                {
                    if (!File.Exists(SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource\\templatInfo.xml"))
                    {
                        MsgBox.Show("Error", "\r\n\r\n\r\n System has been broken!", ShowMessage.MsgBtn.Confirm, ShowMessage.MsgPicBox.Error);
                        // No message loop is running yet, so the return is what actually ends Main
                        // here.
                        Application.Exit();
                        return;
                    }
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

                    xmlDoc.Load(SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource\\templatInfo.xml");
                    // Each child of the templatInfo root describes one template type. The casts to
                    // XmlElement require every child node to be an element.
                    System.Xml.XmlNode xmlNode = xmlDoc.SelectSingleNode("/templatInfo");
                    System.Xml.XmlNodeList xmlLst = xmlNode.ChildNodes;
                    foreach (System.Xml.XmlNode nod in xmlLst)
                    {
                        System.Xml.XmlElement xe = (System.Xml.XmlElement)nod;
                        Fun.TemplateStruct st = new Fun.TemplateStruct();
                        st.templetTypeName = xe.GetAttribute("name");
                        System.Xml.XmlNodeList lst = nod.ChildNodes;
                        foreach (System.Xml.XmlNode ny in lst)
                        {
                            System.Xml.XmlElement xe1 = (System.Xml.XmlElement)ny;
                            // For the "Custom" type, the show and template paths point to per-user
                            // folders under AppDataPathStr rather than the XML text. Both folders
                            // are checked and created for each child node, but they are assigned
                            // only when the child is named templateShowPath or templetPath.
                            if (st.templetTypeName == "Custom")
                            {
                                string tmpS1 = SysSetInfo.SysUserSetInfo.AppDataPathStr + "Custom\\TemplateShow";
                                if (!Directory.Exists(tmpS1))
                                {
                                    Directory.CreateDirectory(tmpS1);
                                }
                                string tmpS2 = SysSetInfo.SysUserSetInfo.AppDataPathStr + "Custom\\Template";
                                if (!Directory.Exists(tmpS2))
                                {
                                    Directory.CreateDirectory(tmpS2);
                                }

                                if (ny.Name == "templateShowPath")
                                {
                                    st.templateShowPath = tmpS1;
                                }
                                if (ny.Name == "templetPath")
                                {
                                    st.templetPath = tmpS2;
                                }
                            }
                            else
                            {
                                if (ny.Name == "templateShowPath")
                                {
                                    st.templateShowPath = xe1.InnerText;
                                }
                                if (ny.Name == "templetPath")
                                {
                                    st.templetPath = xe1.InnerText;
                                }
                            }

                            // These fields are read the same way for every type. sortId must be
                            // integer text, otherwise Convert.ToInt32 throws FormatException.
                            if (ny.Name == "controlPath")
                            {
                                st.controlPath = xe1.InnerText;
                            }
                            if (ny.Name == "resourceLibPath")
                            {
                                st.resourceLibPath = xe1.InnerText;
                            }
                            if (ny.Name == "htmPath")
                            {
                                st.htmPath = xe1.InnerText;
                            }
                            if (ny.Name == "sortId")
                            {
                                st.sortId = Convert.ToInt32(xe1.InnerText);
                            }
                        }
                        Fun.TemplateRList.Add(st);
                    }

                    // For built-in types, templateShowPath is appended directly to ApPathStr +
                    // "FlashResource", so it must start with a backslash: "\Show\Basic" gives
                    // ...FlashResource\Show\Basic. For Custom, the path is already absolute.
                    foreach (Fun.TemplateStruct tt in Fun.TemplateRList)
                    {
                        string dir = string.Empty;
                        if (tt.templetTypeName == "Custom")
                        {
                            dir = tt.templateShowPath;
                        }
                        else 
                        {
                            dir = SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource" + tt.templateShowPath;
                        }
                        
                        // When the path names a file rather than a folder, the template
                        // contributes no entries.
                        if (File.Exists(dir))
                            continue;
                        // tmp3 is the last segment of the show folder. DDD below is true only when
                        // that segment is exactly "3D", regardless of the template type name.
                        string tmp3 = Path.GetFileName(dir);
                        foreach (string ff in Directory.GetFiles(dir))
                        {
                            // Non-3D types keep only .swf files, and the 3D type keeps only .jpg
                            // files. For example, a 3D folder holding a.jpg and a.swf yields only
                            // a.jpg.
                            if ((Path.GetExtension(ff) != ".swf") && tt.templetTypeName != "3D")
                                continue;

                            if ((Path.GetExtension(ff) != ".jpg") && (tt.templetTypeName == "3D"))
                                continue;
            
                            if (File.Exists(ff))
                            {
                                Fun.CustomInfor vv = new Fun.CustomInfor();
                                // CustomType is sortId plus one, so a template with sortId 0 gives
                                // entries of type 1.
                                vv.CustomType = tt.sortId + 1;
                                vv.CustomName = Path.GetFileNameWithoutExtension(ff);
                                vv.CustomPath = ff;
                                vv.ValueArr = new System.Collections.ArrayList();
                                // Mono keeps no object alive for the COM pointer the entry holds, so the list is held here.
                                GCHandle.Alloc(vv.ValueArr);
                                if (tmp3 != "3D")
                                    vv.DDD = false;
                                else
                                    vv.DDD = true;

                                //embedded datatags
                                System.Xml.XmlDocument readDoc = new System.Xml.XmlDocument();
                                string path = string.Empty;
                                // Each kept file needs a same-named .xml in the template folder.
                                // Without one, no CustomInfor is added for that file.
                                if (tt.templetTypeName == "Custom")
                                {
                                    path = tt.templetPath + "\\" + Path.GetFileNameWithoutExtension(ff) + ".xml";
                                }
                                else
                                {
                                    path = SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource" + tt.templetPath + "\\" + Path.GetFileNameWithoutExtension(ff) + ".xml";
                                }


                                if (File.Exists(path))
                                {
                                    vv.XmlPath = path;
                                    readDoc.Load(path);
                                    // The root must be a slideshow element with integer width and
                                    // height attributes. A missing attribute yields "", and
                                    // Convert.ToInt32 throws on it.
                                    System.Xml.XmlNode xnd = readDoc.SelectSingleNode("/slideshow");
                                    System.Xml.XmlElement xl = (System.Xml.XmlElement)xnd;
                                    string wi = xl.GetAttribute("width");
                                    vv.UsetInfor.module_Width = Convert.ToInt32(xl.GetAttribute("width"));
                                    vv.UsetInfor.module_Height = Convert.ToInt32(xl.GetAttribute("height"));
                                    System.Xml.XmlNodeList tmpNodeList = xnd.ChildNodes;
                                    bool colorIsSet = false;
                                    foreach (System.Xml.XmlNode nod in tmpNodeList)
                                    {
                                        System.Xml.XmlElement xmlel = (System.Xml.XmlElement)nod;

                                        // Every loader element adds a name/value pair to ValueArr
                                        // in document order.
                                        if (nod.Name == "loader")
                                        {
                                            Fun.TemplateValueStruct tvs = new Fun.TemplateValueStruct();
                                            tvs.name = xmlel.GetAttribute("name");
                                            tvs.value = xmlel.GetAttribute("value");
                                            vv.ValueArr.Add(tvs);

                                            string dd = xmlel.GetAttribute("name");
                                        }
                                        // The bgColor test applies to any child element, not only
                                        // to loader elements.
                                        if (xmlel.GetAttribute("name") == "bgColor")
                                        {
                                            string defaultColor = xmlel.GetAttribute("value");
                                            // The value is turned into an HTML color string and,
                                            // when shorter than 7 characters, padded with zeros
                                            // after the '#'. The loop adds 7 minus the length:
                                            // "0xFF" becomes "#FF", gets four zeros, and ends up
                                            // "#0000FF".
                                            defaultColor = defaultColor.Replace("0x", "#");

                                            if (defaultColor.Length < 7)
                                            {
                                                string sa = "";
                                                for (int i = 0; i < (6 - defaultColor.Length + 1); i++)
                                                {
                                                    sa += "0";
                                                }
                                                defaultColor = defaultColor.Insert(1, sa);
                                            }
                                            vv.UsetInfor.bgColor = ColorTranslator.FromHtml(defaultColor);
                                            colorIsSet = true;
                                        }
                                    }
                                    // Light gray is used when no bgColor was found, and 3D entries
                                    // are forced to black whatever the XML says.
                                    vv.UsetInfor.autoSlide = true;
                                    vv.UsetInfor.musicAutoPlay = true;
                                    vv.UsetInfor.musicPlayType = true;
                                    if (!colorIsSet)
                                        vv.UsetInfor.bgColor = Color.LightGray;
                                    if (vv.DDD)
                                        vv.UsetInfor.bgColor = Color.Black;
                                    vv.UsetInfor.bgAlpha = 80;
                                    vv.UsetInforD.repeat = true;
                                    vv.UsetInforD.selectedColor = Color.White;
                                    vv.UsetInforD.borderColor = Color.White;

                                    // The struct is copied into unmanaged memory of its marshalled
                                    // size, and only the pointer is kept. fDeleteOld is false
                                    // because the block was just allocated and holds nothing to
                                    // release.
                                    IntPtr pt = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Fun.CustomInfor)));
                                    Marshal.StructureToPtr(vv, pt, false);
                                    Fun.CustomDictList.Add(pt);
                                }
                            }
                        }
                    }
                    // The first pointer becomes the default selection. With no entries,
                    // CustomInforSelected keeps whatever value it had.
                    if (Fun.CustomDictList.Count > 0)
                        Fun.CustomInforSelected = (IntPtr)Fun.CustomDictList[0];
                }



                // The preview folder is created if missing. The thumbnail and big-image temp
                // folders are emptied on every start by deleting and recreating them.
                SysSetInfo.SysUserSetInfo.PreviewImagePath = SysSetInfo.SysUserSetInfo.AppDataPathStr + "preview";
                SysSetInfo.SysUserSetInfo.PreviewEffectPath = SysSetInfo.SysUserSetInfo.AppDataPathStr + "EffectPreview.swf";

                SysSetInfo.SysUserSetInfo.TempThumImagePath = SysSetInfo.SysUserSetInfo.AppDataPathStr + "TempThumBmp\\";
                SysSetInfo.SysUserSetInfo.TempBigImagePath = SysSetInfo.SysUserSetInfo.AppDataPathStr + "TempBigBmp\\";

                if (!Directory.Exists(SysSetInfo.SysUserSetInfo.PreviewImagePath))
                    Directory.CreateDirectory(SysSetInfo.SysUserSetInfo.PreviewImagePath);

                if (!Directory.Exists(SysSetInfo.SysUserSetInfo.TempThumImagePath))
                    Directory.CreateDirectory(SysSetInfo.SysUserSetInfo.TempThumImagePath);
                else
                {
                    Fun.DeleteFolder(SysSetInfo.SysUserSetInfo.TempThumImagePath);
                    Directory.CreateDirectory(SysSetInfo.SysUserSetInfo.TempThumImagePath);
                }

                if (!Directory.Exists(SysSetInfo.SysUserSetInfo.TempBigImagePath))
                    Directory.CreateDirectory(SysSetInfo.SysUserSetInfo.TempBigImagePath);
                else
                {
                    Fun.DeleteFolder(SysSetInfo.SysUserSetInfo.TempBigImagePath);
                     Directory.CreateDirectory(SysSetInfo.SysUserSetInfo.TempBigImagePath);
                }

                
                // The effect preview SWF is copied from the install's Archive folder the first
                // time. If that source is missing too, startup stops with an error.
                if (!File.Exists(SysSetInfo.SysUserSetInfo.PreviewEffectPath))
                {
                    if (!File.Exists(SysSetInfo.SysUserSetInfo.ApPathStr + "Archive\\EffectPreview.swf"))
                    {
                        MsgBox.Show("Error", "\r\n\r\n\r\n System has been broken!.", ShowMessage.MsgBtn.Confirm, ShowMessage.MsgPicBox.Error);
                        Application.Exit();
                        return;
                    }
                    File.Copy(SysSetInfo.SysUserSetInfo.ApPathStr + "Archive\\EffectPreview.swf", SysSetInfo.SysUserSetInfo.PreviewEffectPath, true);
                }

                // This first check uses an empty RegistrationInfo. Only a result of 10053 is acted
                // on here, and it ends the process through Environment.Exit.
                RegistInfo.RegistrationInfo m_regInfo = new RegistInfo.RegistrationInfo();
                int num = RegistInfo.NativeMethods.checkRegCode(ref m_regInfo);
                if (num == 10053)
                {
                    MsgBox.Show("Error", "\r\n\r\n\r\n System has been broken!.", ShowMessage.MsgBtn.Confirm, ShowMessage.MsgPicBox.Error);
                    System.Environment.Exit(0);
                    return;
                }

                #region 软件是否注册
                string regError = string.Empty;

                // The registered name and license code come from the current user's registry under
                // KeyPath, and are empty strings when absent.
                RegistryKeys HOMEKEY = new RegistryKeys("CURRENT_USER");
                string regname = HOMEKEY.GetRegVal(ReleaseInfo.KeyPath, ReleaseInfo.KeyName_Regname, string.Empty);
                string regLicenseCode = HOMEKEY.GetRegVal(ReleaseInfo.KeyPath, ReleaseInfo.KeyName_License, string.Empty);

                RegistInfo.RegistrationInfo m_regInfo1 = new RegistInfo.RegistrationInfo();

                m_regInfo1.companyName = ReleaseInfo.RegistCompanyMD5;
                m_regInfo1.productName = ReleaseInfo.RegistProductNameMD5;
                m_regInfo1.userName = regname;
                m_regInfo1.md5LicenseCode = regLicenseCode;

                // A result of 10053 shows the error text from getErrorInfo and ends Main. A result
                // of 0 sets IsRegist to 0 and runs FormMain. Any other value sets IsRegist to 1
                // and runs the Regist form.
                int num4 = RegistInfo.NativeMethods.checkRegCode(ref m_regInfo1);
                if (num4 == 10053)
                {
                    regError = RegistInfo.NativeMethods.getErrorInfo(num4, regError, 0);
                    MsgBox.Show("Error", "\r\n\r\n\r\n" + regError, ShowMessage.MsgBtn.Confirm, ShowMessage.MsgPicBox.Error);
                    return;
                }
                if (num4 == 0)//注册
                {
                    ReleaseInfo.IsRegist = 0;
                    System.Windows.Forms.Application.Run(new FormMain());
                    return;
                }
                //没有注册
                ReleaseInfo.IsRegist = 1;
                System.Windows.Forms.Application.Run(new Regist());
                #endregion
            }

        /// <summary>
        /// 判断程序是否已经运行，防止重复运行
        /// </summary>
        /// <returns>true：程序已运行;false:程序未运行</returns>
        static bool IsRuning()
        {
            // Processes are matched by ProcessName, which has no extension, and the current
            // process is excluded by Id. Any other process with the same name makes this return
            // true.
            bool isRuning = false;
            Process thisProc = Process.GetCurrentProcess();
            //获取所有和当前进程名称一样的进程
            foreach (Process process in Process.GetProcessesByName(thisProc.ProcessName))
            {
                if (process.Id != thisProc.Id)  //首先排除自身进程
                {
                    isRuning = true;//发现有和自身进程名称一时的进程
                    break;
                }
            }
            return isRuning;
        }
    }
}
