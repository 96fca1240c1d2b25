namespace MyVideoViewerManager.Properties {
    
    
    /// <summary>
    /// The manager's own settings, kept per user and written by Save(): the TheTVDB language, the
    /// episode search address, what happens to imported episode files, and window choices.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Abbreviation of the TheTVDB language, e.g. "en"; empty until chosen in the settings window.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ChosenLanguage {
            get {
                return ((string)(this["ChosenLanguage"]));
            }
            set {
                this["ChosenLanguage"] = value;
            }
        }
        
        /// <summary>
        /// Address opened for an episode of a watched season: {0} series name, {1} season number,
        /// {2} episode name, {3} episode number.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.google.com/search?q={0}+s{1:00}e{3:00}+{2}")]
        public string EpisodeSearchString {
            get {
                return ((string)(this["EpisodeSearchString"]));
            }
            set {
                this["EpisodeSearchString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RenameFile {
            get {
                return ((bool)(this["RenameFile"]));
            }
            set {
                this["RenameFile"] = value;
            }
        }
        
        /// <summary>
        /// New name of an imported episode file, without its extension: {0} series name, {1} season
        /// number, {2} episode name, {3} episode number.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{0} s{1:00}e{3:00} - {2}")]
        public string RenameFormat {
            get {
                return ((string)(this["RenameFormat"]));
            }
            set {
                this["RenameFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MoveFile {
            get {
                return ((bool)(this["MoveFile"]));
            }
            set {
                this["MoveFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SavedRootFolder {
            get {
                return ((string)(this["SavedRootFolder"]));
            }
            set {
                this["SavedRootFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HideEpisodesWithoutFiles {
            get {
                return ((bool)(this["HideEpisodesWithoutFiles"]));
            }
            set {
                this["HideEpisodesWithoutFiles"] = value;
            }
        }
    }
}
