namespace ChangeDatabaseLocation.MivaRa {
    /// <summary>
    ///   厳密に型指定されたリソース クラスなどを検索するための、型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Japanese {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Japanese() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ChangeDatabaseLocation.MivaRa.Japanese", typeof(Japanese).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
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
        
        internal static string L0081 {
            get {
                return ResourceManager.GetString("L0081", resourceCulture);
            }
        }
        
        internal static string L0082 {
            get {
                return ResourceManager.GetString("L0082", resourceCulture);
            }
        }
        
        internal static string L0083 {
            get {
                return ResourceManager.GetString("L0083", resourceCulture);
            }
        }
        
        internal static string L0084 {
            get {
                return ResourceManager.GetString("L0084", resourceCulture);
            }
        }
        
        internal static string L0101 {
            get {
                return ResourceManager.GetString("L0101", resourceCulture);
            }
        }
        
        internal static string L0102 {
            get {
                return ResourceManager.GetString("L0102", resourceCulture);
            }
        }
    }
}
