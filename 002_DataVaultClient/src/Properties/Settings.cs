/*
 * Holds three read-only application settings behind one shared instance: the part thread count,
 * the part size and the object store address. Each getter reads its value from the program's
 * .config, and the value in the getter's DefaultSettingValue attribute is used when the .config
 * has none.
 */
namespace DataVaultClient.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the new instance so that reads from several threads go through one
        /// lock. Default hands every caller this same wrapped object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application-scoped, so there is no setter and Save never writes it. The indexer returns
        /// a boxed object that the cast unboxes, so the stored value must be an int.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int PartThreads {
            get {
                return ((int)(this["PartThreads"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int PartSizeMB {
            get {
                return ((int)(this["PartSizeMB"]));
            }
        }
        
        /// <summary>
        /// The object store that multipart parts are sent to; the program's .config points it at the
        /// vault's store.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8738/store/")]
        public string ObjectStoreUri {
            get {
                return ((string)(this["ObjectStoreUri"]));
            }
        }
    }
}
