namespace Koioto.Properties {
    /// <summary>
    ///   厳密に型指定されたリソース クラスなどを使用して、ローカライズされた文字列などを検索するためのクラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Message {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Message() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Koioto.Properties.Message", typeof(Message).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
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
        
        internal static string CannotInitializePlugin {
            get {
                return ResourceManager.GetString("CannotInitializePlugin", resourceCulture);
            }
        }
        
        internal static string CannotLoadInfomationable {
            get {
                return ResourceManager.GetString("CannotLoadInfomationable", resourceCulture);
            }
        }
        
        internal static string EnablePluginCount {
            get {
                return ResourceManager.GetString("EnablePluginCount", resourceCulture);
            }
        }
        
        internal static string ExitFullscreen {
            get {
                return ResourceManager.GetString("ExitFullscreen", resourceCulture);
            }
        }
        
        internal static string HotReload {
            get {
                return ResourceManager.GetString("HotReload", resourceCulture);
            }
        }
        
        internal static string HotReloadFailed {
            get {
                return ResourceManager.GetString("HotReloadFailed", resourceCulture);
            }
        }
        
        internal static string InvalidPreferredLanguage {
            get {
                return ResourceManager.GetString("InvalidPreferredLanguage", resourceCulture);
            }
        }
        
        internal static string MissingKeyConfig {
            get {
                return ResourceManager.GetString("MissingKeyConfig", resourceCulture);
            }
        }
        
        internal static string NotFoundLoadablePlugin {
            get {
                return ResourceManager.GetString("NotFoundLoadablePlugin", resourceCulture);
            }
        }
        
        internal static string NotSupportNumberOfPlayer {
            get {
                return ResourceManager.GetString("NotSupportNumberOfPlayer", resourceCulture);
            }
        }
        
        internal static string Screenshot {
            get {
                return ResourceManager.GetString("Screenshot", resourceCulture);
            }
        }
        
        internal static string SwitchAutoPlay {
            get {
                return ResourceManager.GetString("SwitchAutoPlay", resourceCulture);
            }
        }
    }
}
