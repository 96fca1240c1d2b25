namespace MyVideoViewerMCPlugin {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The same
    ///   resources hold the add-in's MCML pages and images, which Media Center loads by their
    ///   resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/Name address.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MyVideoViewerMCPlugin.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to Resume.
        /// </summary>
        internal static string Dialog_Resume {
            get {
                return ResourceManager.GetString("Dialog_Resume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart.
        /// </summary>
        internal static string Dialog_Restart {
            get {
                return ResourceManager.GetString("Dialog_Restart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Watched.
        /// </summary>
        internal static string FilterBy_NotWatched {
            get {
                return ResourceManager.GetString("FilterBy_NotWatched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rating.
        /// </summary>
        internal static string FilterBy_Rating {
            get {
                return ResourceManager.GetString("FilterBy_Rating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Genre.
        /// </summary>
        internal static string GroupBy_Genre {
            get {
                return ResourceManager.GetString("GroupBy_Genre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Added.
        /// </summary>
        internal static string GroupBy_LastAdded {
            get {
                return ResourceManager.GetString("GroupBy_LastAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MPAA Rating.
        /// </summary>
        internal static string GroupBy_MPAARating {
            get {
                return ResourceManager.GetString("GroupBy_MPAARating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Newest.
        /// </summary>
        internal static string GroupBy_Newest {
            get {
                return ResourceManager.GetString("GroupBy_Newest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Release Date.
        /// </summary>
        internal static string GroupBy_Release_Date {
            get {
                return ResourceManager.GetString("GroupBy_Release_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Studio.
        /// </summary>
        internal static string GroupBy_Studio {
            get {
                return ResourceManager.GetString("GroupBy_Studio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string GroupBy_Title {
            get {
                return ResourceManager.GetString("GroupBy_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play Random.
        /// </summary>
        internal static string PlayRandom {
            get {
                return ResourceManager.GetString("PlayRandom", resourceCulture);
            }
        }
    }
}
