namespace ElbeTix.MivaRa {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class English_IBM_ {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal English_IBM_() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElbeTix.MivaRa.English(IBM)", typeof(English_IBM_).Assembly);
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
        
        internal static string L0023 {
            get {
                return ResourceManager.GetString("L0023", resourceCulture);
            }
        }
        
        internal static string L0024 {
            get {
                return ResourceManager.GetString("L0024", resourceCulture);
            }
        }
        
        internal static string L0025 {
            get {
                return ResourceManager.GetString("L0025", resourceCulture);
            }
        }
        
        internal static string L0026 {
            get {
                return ResourceManager.GetString("L0026", resourceCulture);
            }
        }
        
        internal static string L0027 {
            get {
                return ResourceManager.GetString("L0027", resourceCulture);
            }
        }
        
        internal static string L0028 {
            get {
                return ResourceManager.GetString("L0028", resourceCulture);
            }
        }
        
        internal static string L0029 {
            get {
                return ResourceManager.GetString("L0029", resourceCulture);
            }
        }
        
        internal static string L0030 {
            get {
                return ResourceManager.GetString("L0030", resourceCulture);
            }
        }
        
        internal static string L0031 {
            get {
                return ResourceManager.GetString("L0031", resourceCulture);
            }
        }
        
        internal static string L0032 {
            get {
                return ResourceManager.GetString("L0032", resourceCulture);
            }
        }
        
        internal static string L0033 {
            get {
                return ResourceManager.GetString("L0033", resourceCulture);
            }
        }
        
        internal static string L0034 {
            get {
                return ResourceManager.GetString("L0034", resourceCulture);
            }
        }
        
        internal static string L0035 {
            get {
                return ResourceManager.GetString("L0035", resourceCulture);
            }
        }
        
        internal static string L0036 {
            get {
                return ResourceManager.GetString("L0036", resourceCulture);
            }
        }
        
        internal static string L0037 {
            get {
                return ResourceManager.GetString("L0037", resourceCulture);
            }
        }
        
        internal static string L0038 {
            get {
                return ResourceManager.GetString("L0038", resourceCulture);
            }
        }
        
        internal static string L0039 {
            get {
                return ResourceManager.GetString("L0039", resourceCulture);
            }
        }
        
        internal static string L0040 {
            get {
                return ResourceManager.GetString("L0040", resourceCulture);
            }
        }
        
        internal static string L0041 {
            get {
                return ResourceManager.GetString("L0041", resourceCulture);
            }
        }
        
        internal static string L0042 {
            get {
                return ResourceManager.GetString("L0042", resourceCulture);
            }
        }
        
        internal static string L0043 {
            get {
                return ResourceManager.GetString("L0043", resourceCulture);
            }
        }
        
        internal static string L0044 {
            get {
                return ResourceManager.GetString("L0044", resourceCulture);
            }
        }
        
        internal static string L0045 {
            get {
                return ResourceManager.GetString("L0045", resourceCulture);
            }
        }
        
        internal static string L0046 {
            get {
                return ResourceManager.GetString("L0046", resourceCulture);
            }
        }
        
        internal static string L0047 {
            get {
                return ResourceManager.GetString("L0047", resourceCulture);
            }
        }
        
        internal static string L0048 {
            get {
                return ResourceManager.GetString("L0048", resourceCulture);
            }
        }
        
        internal static string L0049 {
            get {
                return ResourceManager.GetString("L0049", resourceCulture);
            }
        }
        
        internal static string L0050 {
            get {
                return ResourceManager.GetString("L0050", resourceCulture);
            }
        }
        
        internal static string L0051 {
            get {
                return ResourceManager.GetString("L0051", resourceCulture);
            }
        }
        
        internal static string L0052 {
            get {
                return ResourceManager.GetString("L0052", resourceCulture);
            }
        }
        
        internal static string L0053 {
            get {
                return ResourceManager.GetString("L0053", resourceCulture);
            }
        }
        
        internal static string L0054 {
            get {
                return ResourceManager.GetString("L0054", resourceCulture);
            }
        }
        
        internal static string L0055 {
            get {
                return ResourceManager.GetString("L0055", resourceCulture);
            }
        }
        
        internal static string L0056 {
            get {
                return ResourceManager.GetString("L0056", resourceCulture);
            }
        }
        
        internal static string L0057 {
            get {
                return ResourceManager.GetString("L0057", resourceCulture);
            }
        }
        
        internal static string L0058 {
            get {
                return ResourceManager.GetString("L0058", resourceCulture);
            }
        }
        
        internal static string L0059 {
            get {
                return ResourceManager.GetString("L0059", resourceCulture);
            }
        }
        
        internal static string L0060 {
            get {
                return ResourceManager.GetString("L0060", resourceCulture);
            }
        }
        
        internal static string L0061 {
            get {
                return ResourceManager.GetString("L0061", resourceCulture);
            }
        }
        
        internal static string L0062 {
            get {
                return ResourceManager.GetString("L0062", resourceCulture);
            }
        }
        
        internal static string L0063 {
            get {
                return ResourceManager.GetString("L0063", resourceCulture);
            }
        }
        
        internal static string L0064 {
            get {
                return ResourceManager.GetString("L0064", resourceCulture);
            }
        }
        
        internal static string L0065 {
            get {
                return ResourceManager.GetString("L0065", resourceCulture);
            }
        }
        
        internal static string L0066 {
            get {
                return ResourceManager.GetString("L0066", resourceCulture);
            }
        }
        
        internal static string L0067 {
            get {
                return ResourceManager.GetString("L0067", resourceCulture);
            }
        }
        
        internal static string L0068 {
            get {
                return ResourceManager.GetString("L0068", resourceCulture);
            }
        }
        
        internal static string L0069 {
            get {
                return ResourceManager.GetString("L0069", resourceCulture);
            }
        }
        
        internal static string L0070 {
            get {
                return ResourceManager.GetString("L0070", resourceCulture);
            }
        }
        
        internal static string L0071 {
            get {
                return ResourceManager.GetString("L0071", resourceCulture);
            }
        }
        
        internal static string L0072 {
            get {
                return ResourceManager.GetString("L0072", resourceCulture);
            }
        }
        
        internal static string L0073 {
            get {
                return ResourceManager.GetString("L0073", resourceCulture);
            }
        }
        
        internal static string L0074 {
            get {
                return ResourceManager.GetString("L0074", resourceCulture);
            }
        }
        
        internal static string L0075 {
            get {
                return ResourceManager.GetString("L0075", resourceCulture);
            }
        }
        
        internal static string L0076 {
            get {
                return ResourceManager.GetString("L0076", resourceCulture);
            }
        }
        
        internal static string L0077 {
            get {
                return ResourceManager.GetString("L0077", resourceCulture);
            }
        }
        
        internal static string L0078 {
            get {
                return ResourceManager.GetString("L0078", resourceCulture);
            }
        }
        
        internal static string L0079 {
            get {
                return ResourceManager.GetString("L0079", resourceCulture);
            }
        }
        
        internal static string L0080 {
            get {
                return ResourceManager.GetString("L0080", resourceCulture);
            }
        }
    }
}
