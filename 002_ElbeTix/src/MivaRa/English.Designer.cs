namespace ElbeTix.MivaRa {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class English {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal English() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElbeTix.MivaRa.English", typeof(English).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string L0001 {
            get {
                return ResourceManager.GetString("L0001", resourceCulture);
            }
        }
        
        internal static string L0002 {
            get {
                return ResourceManager.GetString("L0002", resourceCulture);
            }
        }
        
        internal static string L0003 {
            get {
                return ResourceManager.GetString("L0003", resourceCulture);
            }
        }
        
        internal static string L0004 {
            get {
                return ResourceManager.GetString("L0004", resourceCulture);
            }
        }
        
        internal static string L0005 {
            get {
                return ResourceManager.GetString("L0005", resourceCulture);
            }
        }
        
        internal static string L0006 {
            get {
                return ResourceManager.GetString("L0006", resourceCulture);
            }
        }
        
        internal static string L0007 {
            get {
                return ResourceManager.GetString("L0007", resourceCulture);
            }
        }
        
        internal static string L0008 {
            get {
                return ResourceManager.GetString("L0008", resourceCulture);
            }
        }
        
        internal static string L0009 {
            get {
                return ResourceManager.GetString("L0009", resourceCulture);
            }
        }
        
        internal static string L0010 {
            get {
                return ResourceManager.GetString("L0010", resourceCulture);
            }
        }
        
        internal static string L0011 {
            get {
                return ResourceManager.GetString("L0011", resourceCulture);
            }
        }
        
        internal static string L0012 {
            get {
                return ResourceManager.GetString("L0012", resourceCulture);
            }
        }
        
        internal static string L0013 {
            get {
                return ResourceManager.GetString("L0013", resourceCulture);
            }
        }
        
        internal static string L0014 {
            get {
                return ResourceManager.GetString("L0014", resourceCulture);
            }
        }
        
        internal static string L0015 {
            get {
                return ResourceManager.GetString("L0015", resourceCulture);
            }
        }
        
        internal static string L0016 {
            get {
                return ResourceManager.GetString("L0016", resourceCulture);
            }
        }
        
        internal static string L0017 {
            get {
                return ResourceManager.GetString("L0017", resourceCulture);
            }
        }
        
        internal static string L0018 {
            get {
                return ResourceManager.GetString("L0018", resourceCulture);
            }
        }
        
        internal static string L0019 {
            get {
                return ResourceManager.GetString("L0019", resourceCulture);
            }
        }
        
        internal static string L0020 {
            get {
                return ResourceManager.GetString("L0020", resourceCulture);
            }
        }
        
        internal static string L0021 {
            get {
                return ResourceManager.GetString("L0021", resourceCulture);
            }
        }
        
        internal static string L0022 {
            get {
                return ResourceManager.GetString("L0022", resourceCulture);
            }
        }
    }
}
