namespace OWLHeight.Properties {
    /// <summary>
    ///   指定されたカルチャおよび地域のローカライズされた文字列などを検索するための、
    ///   型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスで生成されました
    // (これは ResGen または Visual Studio のようなツールを介して生成されました)。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LanguageResouce {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LanguageResouce() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager((string)global::Utilities.StringTable.DecodeString06(), typeof(LanguageResouce).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべての resource lookup に関する現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        
        internal static string Text_ApplicableMark {
            get {
                return ResourceManager.GetString((string)global::Utilities.StringTable.DecodeString05(), resourceCulture);
            }
        }
        
        internal static string Text_DBH {
            get {
                return ResourceManager.GetString((string)global::Utilities.StringTable.DecodeString04(), resourceCulture);
            }
        }
        
        internal static string Text_SurveyArea {
            get {
                return ResourceManager.GetString((string)global::Utilities.StringTable.DecodeString03(), resourceCulture);
            }
        }
        
        internal static string Text_TreeIDHeight {
            get {
                return ResourceManager.GetString((string)global::Utilities.StringTable.DecodeString02(), resourceCulture);
            }
        }

        internal static string Text_TreeNo {
            get {
                return ResourceManager.GetString((string)global::Utilities.StringTable.DecodeString01(), resourceCulture);
            }
        }

        internal static string Text_Type {
            get {
                return ResourceManager.GetString((string)global::Utilities.StringTable.GetTypeLabel(), resourceCulture);
            }
        }
    }
}
