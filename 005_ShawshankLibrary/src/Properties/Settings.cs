/*
 * Stores per-user application settings through the .NET ApplicationSettingsBase. Each typed
 * property reads and writes an entry in the base indexer under its own name, and its attribute
 * supplies the value returned before anything has been stored. All callers share the one instance
 * from Default, so a value set anywhere is seen everywhere, and Save writes the whole set at once.
 * Save first reassigns every property to itself and only then lets the base class write the user
 * configuration. The device counters here are loaded and stored by Metrics.
 */
namespace ShawshankLibrary.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// This is built once, when the class is first used, and Synchronized wraps it so that
        /// reads, writes and Save from several threads go through one instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>Mono saves a setting that still holds its default as empty: each is set to its value first, so an unchanged one keeps its default.</summary>
        public override void Save() {
            foreach (global::System.Configuration.SettingsProperty property in Properties) {
                // Reading an entry that was never set yields its attribute default converted to
                // the property's type, so DownloadEpochLength reads 60 and is assigned 60 again,
                // which gives it a value that is set.
                this[property.Name] = this[property.Name];
            }
            // This runs after the loop so that the reassigned values are the ones written, and all
            // the entries here are user-scoped, so all of them are saved.
            base.Save();
        }
        
        /// <summary>
        /// Like every setting below, this is per-user and writable at run time, and the attribute
        /// default comes back until a value has been saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastDataDirectory {
            get {
                return ((string)(this["LastDataDirectory"]));
            }
            set {
                this["LastDataDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitializationTemplate {
            get {
                return ((string)(this["InitializationTemplate"]));
            }
            set {
                this["InitializationTemplate"] = value;
            }
        }

        /// <summary>
        /// The default text "0" is converted to the int 0, and that is what this reads until a
        /// value is stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CutPointSetIndex {
            get {
                return ((int)(this["CutPointSetIndex"]));
            }
            set {
                this["CutPointSetIndex"] = value;
            }
        }
        
        /// <summary>
        /// For a user with no saved value, the attribute text "False" is parsed into the bool
        /// false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnglishUnits {
            get {
                return ((bool)(this["EnglishUnits"]));
            }
            set {
                this["EnglishUnits"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WearTimeValidationFiles {
            get {
                return ((string)(this["WearTimeValidationFiles"]));
            }
            set {
                this["WearTimeValidationFiles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WearTimeValidationCriteria {
            get {
                return ((string)(this["WearTimeValidationCriteria"]));
            }
            set {
                this["WearTimeValidationCriteria"] = value;
            }
        }
        
        /// <summary>
        /// This is read and written only as a whole string, and nothing here checks its form.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProductKey {
            get {
                return ((string)(this["ProductKey"]));
            }
            set {
                this["ProductKey"] = value;
            }
        }
        
        /// <summary>
        /// Unlike the other string settings, this one has a non-empty default, and because it is
        /// user-scoped, a saved value replaces that default for that user.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://support.thebranoren.com/")]
        public string SupportAddress {
            get {
                return ((string)(this["SupportAddress"]));
            }
            set {
                this["SupportAddress"] = value;
            }
        }
        
        /// <summary>
        /// This counter and the next three start at 0. Metrics copies them in when it is built and
        /// writes them back in Metrics.Save, which also saves the whole set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DeviceCountLifeTime {
            get {
                return ((int)(this["DeviceCountLifeTime"]));
            }
            set {
                this["DeviceCountLifeTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DeviceCountHIDLifeTime {
            get {
                return ((int)(this["DeviceCountHIDLifeTime"]));
            }
            set {
                this["DeviceCountHIDLifeTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DeviceCountUSBXpressLifeTime {
            get {
                return ((int)(this["DeviceCountUSBXpressLifeTime"]));
            }
            set {
                this["DeviceCountUSBXpressLifeTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DeviceErrors {
            get {
                return ((int)(this["DeviceErrors"]));
            }
            set {
                this["DeviceErrors"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DownloadFolder {
            get {
                return ((string)(this["DownloadFolder"]));
            }
            set {
                this["DownloadFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CSVFolder {
            get {
                return ((string)(this["CSVFolder"]));
            }
            set {
                this["CSVFolder"] = value;
            }
        }
        
        /// <summary>
        /// This reads 3 until a user value is saved, and the setter accepts any int without a range
        /// check.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int GT3XPlusDownloadAxis {
            get {
                return ((int)(this["GT3XPlusDownloadAxis"]));
            }
            set {
                this["GT3XPlusDownloadAxis"] = value;
            }
        }
        
        /// <summary>
        /// This reads 60 until a user value is saved, and any int is accepted by the setter.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int DownloadEpochLength {
            get {
                return ((int)(this["DownloadEpochLength"]));
            }
            set {
                this["DownloadEpochLength"] = value;
            }
        }
        
        /// <summary>
        /// As in every accessor here, the indexer key must match a declared property name, or the
        /// base class throws when the entry is used.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReferencePopulationFile {
            get {
                return ((string)(this["ReferencePopulationFile"]));
            }
            set {
                this["ReferencePopulationFile"] = value;
            }
        }
    }
}
