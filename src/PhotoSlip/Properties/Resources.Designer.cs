namespace PhotoSlip.Properties {
    
    
    /// <summary>
    /// 强类型资源类，用于查找本地化字符串等。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PhotoSlip.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// 产品发布信息 (XML)。
        /// </summary>
        internal static string DefineReleaseInfo {
            get {
                return ResourceManager.GetString("DefineReleaseInfo", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PointPic {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("PointPic", resourceCulture)));
            }
        }
    }
}
