using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PhotoSlip;
using PhotoSlip.CustContrls;

namespace DRM.FaceManager
{
    /// <summary>
    /// Skins and languages of the newer forms. A language is lang\&lt;name&gt;.lan and a skin is
    /// skins\&lt;name&gt;\skin.lan, both "name=value" lists keyed by the root control's name, the
    /// control's name and a member: "Regist.Register_Btn.Caption=Register" gives a caption,
    /// "Regist.Register_Btn.ButtonBackground=button.png" gives every state of a ControlImage (or
    /// ".Default", ".MouseEnter", ... one state) and "FileItem.Background=tile.png" an Image.
    /// </summary>
    public static class FaceOption
    {
        static readonly string[] States = { "Default", "MouseEnter", "MouseDown", "Selected", "Disabled" };
        static string skinName;
        static string languageName;
        static Dictionary<string, StringList> languages = new Dictionary<string, StringList>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, string> skinFolders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, StringList> skins = new Dictionary<string, StringList>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, Image> images = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);

        public static void SetInfo(string skin, string language)
        {
            skinName = skin;
            languageName = language;
        }

        public static void LoadLanguages(string directory)
        {
            if (!Directory.Exists(directory))
                return;
            foreach (string file in Directory.GetFiles(directory, "*.lan"))
            {
                StringList list = new StringList();
                list.LoadFromFile(file);
                languages[Path.GetFileNameWithoutExtension(file)] = list;
            }
        }

        public static void LoadSkins(string directory)
        {
            if (!Directory.Exists(directory))
                return;
            foreach (string folder in Directory.GetDirectories(directory))
            {
                if (File.Exists(folder + "\\skin.lan"))
                {
                    StringList list = new StringList();
                    list.LoadFromFile(folder + "\\skin.lan");
                    skins[Path.GetFileName(folder)] = list;
                    skinFolders[Path.GetFileName(folder)] = folder;
                }
            }
        }

        public static void LoadFaceForControl(Control control)
        {
            LoadFace(control, control.Name + ".");
        }

        static void LoadFace(Control control, string prefix)
        {
            StringList language, skin;
            if (languageName != null && languages.TryGetValue(languageName, out language) && language.IndexOf(prefix + "Caption") >= 0)
            {
                control.Text = language.GetValue(prefix + "Caption");
            }
            if (skinName != null && skins.TryGetValue(skinName, out skin))
            {
                foreach (PropertyInfo property in control.GetType().GetProperties())
                {
                    string key = prefix + property.Name;
                    if (property.PropertyType == typeof(ControlImage) && property.CanWrite)
                    {
                        ControlImage controlImage = null;
                        foreach (string state in States)
                        {
                            Image image = GetImage(skin, key + "." + state) ?? GetImage(skin, key);
                            if (image == null)
                                continue;
                            if (controlImage == null)
                                controlImage = (ControlImage)property.GetValue(control, null) ?? new ControlImage();
                            typeof(ControlImage).GetProperty(state).SetValue(controlImage, image, null);
                        }
                        if (controlImage != null)
                            property.SetValue(control, controlImage, null);
                    }
                    else if (typeof(Image).IsAssignableFrom(property.PropertyType) && property.CanWrite && property.GetIndexParameters().Length == 0)
                    {
                        Image image = GetImage(skin, key);
                        if (image != null)
                            property.SetValue(control, image, null);
                    }
                }
            }
            string root = prefix.Substring(0, prefix.IndexOf('.') + 1);
            foreach (Control child in control.Controls)
            {
                LoadFace(child, root + child.Name + ".");
            }
        }

        static Image GetImage(StringList skin, string key)
        {
            string file = skin.GetValue(key);
            if (file == string.Empty)
                return null;
            string path = skinFolders[skinName] + "\\" + file;
            Image image;
            if (!images.TryGetValue(path, out image))
            {
                image = new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
                images[path] = image;
            }
            return image;
        }
    }
}
