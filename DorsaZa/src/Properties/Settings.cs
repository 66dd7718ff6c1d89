/*
 * Application-scoped settings read through one shared instance: the FTP host, user name and
 * password that FTPLoginDetail hands on, and the web service address that MobileWebService
 * connects to. Each property reads its value by key, and the attribute's default applies when the
 * config file gives none.
 */
namespace DorsaZa.Properties {
    
    
    /// <summary>
    /// Where the phones' FTP store and the web service that reaches it are. The defaults point at
    /// this machine, where stubs/NNService answers.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so its indexer can be read from more than one thread, as
        /// FTPService.Connect runs on a thread-pool task.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Being application-scoped, these properties have no setter, so a value changes only
        /// through the config file.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string FTPHostname {
            get {
                return ((string)(this["FTPHostname"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sms")]
        public string FTPUsername {
            get {
                return ((string)(this["FTPUsername"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sms")]
        public string FTPPassword {
            get {
                return ((string)(this["FTPPassword"]));
            }
        }
        
        /// <summary>
        /// Each call to MobileWebService.FTP builds a new client on this address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:5080/NNService.asmx")]
        public string WebServiceAddress {
            get {
                return ((string)(this["WebServiceAddress"]));
            }
        }
    }
}
