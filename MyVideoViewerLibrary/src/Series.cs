/*
 * Maps one row of the dbo.Series table to a LINQ to SQL entity that can also be sent through a
 * data contract serializer and raises property change notifications. Each column property wraps a
 * private field and, only when the value really changes, runs a partial hook, raises
 * PropertyChanging, writes the field, raises PropertyChanged and runs a second hook. Four foreign
 * key ids are kept in step with their object references, and five child collections set each
 * child's back reference through attach and detach callbacks. Initialize builds those collections
 * and must run both on construction and before deserialization. The serializing flag hides child
 * collections that were never loaded while the object is written out, and three computed paths
 * point to image files inside FolderLocation.
 */
namespace MyVideoViewerLibrary {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;
    using System.IO;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Series")]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public partial class Series : INotifyPropertyChanging, INotifyPropertyChanged {
        
        /// <summary>
        /// One instance is shared by every PropertyChanging event, so no arguments object is
        /// allocated per assignment; its empty name does not say which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        /// <summary>
        /// Filled by the database on insert; zero on a new object until it has been submitted.
        /// </summary>
        private int _SeriesId;
        
        private System.Nullable<int> _TVDBId;
        
        private string _AirsDayOfWeek;
        
        private string _AirsTime;
        
        private System.Nullable<int> _TVContentRatingId;
        
        private System.Nullable<System.DateTime> _FirstAired;
        
        private string _IMDB_ID;
        
        private System.Nullable<int> _LanguageId;
        
        private System.Nullable<int> _NetworkId;
        
        private string _Overview;
        
        private System.Nullable<decimal> _Rating;
        
        private System.Nullable<int> _Runtime;
        
        private System.Nullable<int> _TVSeriesId;
        
        private string _SeriesName;
        
        private string _SortName;
        
        private System.Nullable<int> _TVStatusId;
        
        private string _PosterUrl;
        
        private string _BannerUrl;
        
        private string _FanartUrl;
        
        private System.Nullable<decimal> _LastUpdated;
        
        private string _Zap2ItId;
        
        private string _FolderLocation;
        
        /// <summary>
        /// Holds the row version the database sets on every insert and update; it is the value
        /// compared when an update is checked for conflicts.
        /// </summary>
        private Binary _ModifiedTime;
        
        /// <summary>
        /// The five child collections are created in Initialize with this object's attach and
        /// detach callbacks, so adding a child to any of them sets that child's Series to this
        /// object.
        /// </summary>
        private EntitySet<Banner> _Banners;
        
        private EntitySet<Episode> _Episodes;
        
        private EntitySet<Season> _Seasons;
        
        private EntitySet<Series_Genre> _Series_Genres;
        
        private EntitySet<Series_Person> _Series_Persons;

        /// <summary>
        /// The four parent references start as default, neither loaded nor assigned; while in that
        /// state the matching id setters may change the key freely.
        /// </summary>
        private EntityRef<Language> _Language;

        private EntityRef<Network> _Network;

        private EntityRef<TVStatus> _TVStatus;

        private EntityRef<TVContentRating> _TVContentRating;

        /// <summary>
        /// True only between OnSerializing and OnSerialized; the collection getters read it to hide
        /// children that were never loaded.
        /// </summary>
        private bool serializing;

        #region Extensibility Method Definitions
        /// <summary>
        /// A partial method that no other part of the class implements is dropped together with
        /// every call to it, so these hooks cost nothing unless another part of Series fills them
        /// in.
        /// </summary>
        partial void OnCreated();
        /// <summary>
        /// Each Changing hook receives the proposed value before the field is written, and the
        /// matching Changed hook runs after PropertyChanged has been raised.
        /// </summary>
        partial void OnSeriesIdChanging(int value);
        partial void OnSeriesIdChanged();
        partial void OnTVDBIdChanging(System.Nullable<int> value);
        partial void OnTVDBIdChanged();
        partial void OnAirsDayOfWeekChanging(string value);
        partial void OnAirsDayOfWeekChanged();
        partial void OnAirsTimeChanging(string value);
        partial void OnAirsTimeChanged();
        partial void OnTVContentRatingIdChanging(System.Nullable<int> value);
        partial void OnTVContentRatingIdChanged();
        partial void OnFirstAiredChanging(System.Nullable<System.DateTime> value);
        partial void OnFirstAiredChanged();
        partial void OnIMDB_IDChanging(string value);
        partial void OnIMDB_IDChanged();
        partial void OnLanguageIdChanging(System.Nullable<int> value);
        partial void OnLanguageIdChanged();
        partial void OnNetworkIdChanging(System.Nullable<int> value);
        partial void OnNetworkIdChanged();
        partial void OnOverviewChanging(string value);
        partial void OnOverviewChanged();
        partial void OnRatingChanging(System.Nullable<decimal> value);
        partial void OnRatingChanged();
        partial void OnRuntimeChanging(System.Nullable<int> value);
        partial void OnRuntimeChanged();
        partial void OnTVSeriesIdChanging(System.Nullable<int> value);
        partial void OnTVSeriesIdChanged();
        partial void OnSeriesNameChanging(string value);
        partial void OnSeriesNameChanged();
        partial void OnSortNameChanging(string value);
        partial void OnSortNameChanged();
        partial void OnTVStatusIdChanging(System.Nullable<int> value);
        partial void OnTVStatusIdChanged();
        partial void OnPosterUrlChanging(string value);
        partial void OnPosterUrlChanged();
        partial void OnBannerUrlChanging(string value);
        partial void OnBannerUrlChanged();
        partial void OnFanartUrlChanging(string value);
        partial void OnFanartUrlChanged();
        partial void OnLastUpdatedChanging(System.Nullable<decimal> value);
        partial void OnLastUpdatedChanged();
        partial void OnZap2ItIdChanging(string value);
        partial void OnZap2ItIdChanged();
        partial void OnFolderLocationChanging(string value);
        partial void OnFolderLocationChanged();
        partial void OnModifiedTimeChanging(Binary value);
        partial void OnModifiedTimeChanged();
        #endregion

        /// <summary>
        /// Objects built through this constructor and objects rebuilt by deserialization both pass
        /// through Initialize, so they end up in the same starting state.
        /// </summary>
        public Series() {
            this.Initialize();
        }
        
        /// <summary>
        /// The key is an identity column: AutoSync.OnInsert reads the generated value back into
        /// _SeriesId after an insert, and UpdateCheck.Never leaves it out of conflict checks.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeriesId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int SeriesId {
            get {
                return this._SeriesId;
            }
            set {
                // The equality test keeps a no-op assignment from raising events or marking the
                // object as changed.
                if ((this._SeriesId != value)) {
                    this.OnSeriesIdChanging(value);
                    // PropertyChanging is raised before the field is written so a change tracker
                    // that listens can still record the old value; moving it after the write would
                    // lose the original state.
                    this.SendPropertyChanging();
                    this._SeriesId = value;
                    this.SendPropertyChanged("SeriesId");
                    this.OnSeriesIdChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TVDBId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<int> TVDBId {
            get {
                return this._TVDBId;
            }
            set {
                // Lifted nullable comparison: null against 5 counts as a change, null against null
                // does not, so clearing an already empty id raises nothing.
                if ((this._TVDBId != value)) {
                    this.OnTVDBIdChanging(value);
                    this.SendPropertyChanging();
                    this._TVDBId = value;
                    this.SendPropertyChanged("TVDBId");
                    this.OnTVDBIdChanged();
                }
            }
        }
        
        /// <summary>
        /// The setter checks no length; the 15-character limit belongs to the VarChar(15) column
        /// and is only met when the row is written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AirsDayOfWeek", DbType="VarChar(15)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string AirsDayOfWeek {
            get {
                return this._AirsDayOfWeek;
            }
            set {
                if ((this._AirsDayOfWeek != value)) {
                    this.OnAirsDayOfWeekChanging(value);
                    this.SendPropertyChanging();
                    this._AirsDayOfWeek = value;
                    this.SendPropertyChanged("AirsDayOfWeek");
                    this.OnAirsDayOfWeekChanged();
                }
            }
        }
        
        /// <summary>
        /// Stored as free text of up to 15 characters, not as a time value, so no parsing or
        /// validation happens here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AirsTime", DbType="VarChar(15)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string AirsTime {
            get {
                return this._AirsTime;
            }
            set {
                if ((this._AirsTime != value)) {
                    this.OnAirsTimeChanging(value);
                    this.SendPropertyChanging();
                    this._AirsTime = value;
                    this.SendPropertyChanged("AirsTime");
                    this.OnAirsTimeChanged();
                }
            }
        }
        
        /// <summary>
        /// This id may only be set directly while the TVContentRating reference has been neither
        /// loaded nor assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TVContentRatingId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.Nullable<int> TVContentRatingId {
            get {
                return this._TVContentRatingId;
            }
            set {
                if ((this._TVContentRatingId != value)) {
                    // Once the reference holds a value, changing the raw id would leave the two
                    // out of step, so an exception is thrown; change the rating through the
                    // TVContentRating property instead, which rewrites the id itself.
                    if (this._TVContentRating.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnTVContentRatingIdChanging(value);
                    this.SendPropertyChanging();
                    this._TVContentRatingId = value;
                    this.SendPropertyChanged("TVContentRatingId");
                    this.OnTVContentRatingIdChanged();
                }
            }
        }
        
        /// <summary>
        /// Nullable so a series with no known first air date maps to a NULL DateTime column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstAired", DbType="DateTime", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.Nullable<System.DateTime> FirstAired {
            get {
                return this._FirstAired;
            }
            set {
                if ((this._FirstAired != value)) {
                    this.OnFirstAiredChanging(value);
                    this.SendPropertyChanging();
                    this._FirstAired = value;
                    this.SendPropertyChanged("FirstAired");
                    this.OnFirstAiredChanged();
                }
            }
        }
        
        /// <summary>
        /// Kept as a string in a VarChar(50) column; the setter does no format check.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IMDB_ID", DbType="VarChar(50)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string IMDB_ID {
            get {
                return this._IMDB_ID;
            }
            set {
                if ((this._IMDB_ID != value)) {
                    this.OnIMDB_IDChanging(value);
                    this.SendPropertyChanging();
                    this._IMDB_ID = value;
                    this.SendPropertyChanged("IMDB_ID");
                    this.OnIMDB_IDChanged();
                }
            }
        }
        
        /// <summary>
        /// The same guard as TVContentRatingId: after Language has been loaded or assigned, this
        /// setter throws instead of changing the key.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LanguageId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public System.Nullable<int> LanguageId {
            get {
                return this._LanguageId;
            }
            set {
                if ((this._LanguageId != value)) {
                    // For example, after Language has been set to a language whose id is 2,
                    // assigning LanguageId = 3 throws; assigning 2 again does not, because the
                    // equality test above skips the whole block.
                    if (this._Language.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnLanguageIdChanging(value);
                    this.SendPropertyChanging();
                    this._LanguageId = value;
                    this.SendPropertyChanged("LanguageId");
                    this.OnLanguageIdChanged();
                }
            }
        }
        
        /// <summary>
        /// Guarded the same way against the Network reference; set Network to move the series to
        /// another network.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NetworkId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Nullable<int> NetworkId {
            get {
                return this._NetworkId;
            }
            set {
                if ((this._NetworkId != value)) {
                    if (this._Network.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnNetworkIdChanging(value);
                    this.SendPropertyChanging();
                    this._NetworkId = value;
                    this.SendPropertyChanged("NetworkId");
                    this.OnNetworkIdChanged();
                }
            }
        }
        
        /// <summary>
        /// Mapped to a Text column, so unlike the VarChar properties it has no fixed length limit
        /// in its mapping.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Overview", DbType="Text", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string Overview {
            get {
                return this._Overview;
            }
            set {
                if ((this._Overview != value)) {
                    this.OnOverviewChanging(value);
                    this.SendPropertyChanging();
                    this._Overview = value;
                    this.SendPropertyChanged("Overview");
                    this.OnOverviewChanged();
                }
            }
        }
        
        /// <summary>
        /// Decimal(3,1) holds three digits with one after the point, so stored values run from
        /// -99.9 to 99.9, such as 8.5.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Rating", DbType="Decimal(3,1)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public System.Nullable<decimal> Rating {
            get {
                return this._Rating;
            }
            set {
                if ((this._Rating != value)) {
                    this.OnRatingChanging(value);
                    this.SendPropertyChanging();
                    this._Rating = value;
                    this.SendPropertyChanged("Rating");
                    this.OnRatingChanged();
                }
            }
        }
        
        /// <summary>
        /// A nullable int with no unit stated in the mapping; the setter accepts any value,
        /// including negatives.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Runtime", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public System.Nullable<int> Runtime {
            get {
                return this._Runtime;
            }
            set {
                if ((this._Runtime != value)) {
                    this.OnRuntimeChanging(value);
                    this.SendPropertyChanging();
                    this._Runtime = value;
                    this.SendPropertyChanged("Runtime");
                    this.OnRuntimeChanged();
                }
            }
        }
        
        /// <summary>
        /// A plain nullable int with no association, so unlike the four guarded ids it can be
        /// changed at any time.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TVSeriesId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public System.Nullable<int> TVSeriesId {
            get {
                return this._TVSeriesId;
            }
            set {
                if ((this._TVSeriesId != value)) {
                    this.OnTVSeriesIdChanging(value);
                    this.SendPropertyChanging();
                    this._TVSeriesId = value;
                    this.SendPropertyChanged("TVSeriesId");
                    this.OnTVSeriesIdChanged();
                }
            }
        }
        
        /// <summary>
        /// Both name properties use VarChar(250) columns; SortName is stored on its own and is not
        /// derived from SeriesName anywhere in this class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeriesName", DbType="VarChar(250)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public string SeriesName {
            get {
                return this._SeriesName;
            }
            set {
                if ((this._SeriesName != value)) {
                    this.OnSeriesNameChanging(value);
                    this.SendPropertyChanging();
                    this._SeriesName = value;
                    this.SendPropertyChanged("SeriesName");
                    this.OnSeriesNameChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SortName", DbType="VarChar(250)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public string SortName {
            get {
                return this._SortName;
            }
            set {
                if ((this._SortName != value)) {
                    this.OnSortNameChanging(value);
                    this.SendPropertyChanging();
                    this._SortName = value;
                    this.SendPropertyChanged("SortName");
                    this.OnSortNameChanged();
                }
            }
        }
        
        /// <summary>
        /// Guarded against the TVStatus reference in the same way as the other foreign key ids.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TVStatusId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public System.Nullable<int> TVStatusId {
            get {
                return this._TVStatusId;
            }
            set {
                if ((this._TVStatusId != value)) {
                    if (this._TVStatus.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnTVStatusIdChanging(value);
                    this.SendPropertyChanging();
                    this._TVStatusId = value;
                    this.SendPropertyChanged("TVStatusId");
                    this.OnTVStatusIdChanged();
                }
            }
        }
        
        /// <summary>
        /// The three image URL properties are plain VarChar(350) columns; they are not used by the
        /// computed image paths at the end of the class, which are built from FolderLocation.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PosterUrl", DbType="VarChar(350)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public string PosterUrl {
            get {
                return this._PosterUrl;
            }
            set {
                if ((this._PosterUrl != value)) {
                    this.OnPosterUrlChanging(value);
                    this.SendPropertyChanging();
                    this._PosterUrl = value;
                    this.SendPropertyChanged("PosterUrl");
                    this.OnPosterUrlChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerUrl", DbType="VarChar(350)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public string BannerUrl {
            get {
                return this._BannerUrl;
            }
            set {
                if ((this._BannerUrl != value)) {
                    this.OnBannerUrlChanging(value);
                    this.SendPropertyChanging();
                    this._BannerUrl = value;
                    this.SendPropertyChanged("BannerUrl");
                    this.OnBannerUrlChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FanartUrl", DbType="VarChar(350)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public string FanartUrl {
            get {
                return this._FanartUrl;
            }
            set {
                if ((this._FanartUrl != value)) {
                    this.OnFanartUrlChanging(value);
                    this.SendPropertyChanging();
                    this._FanartUrl = value;
                    this.SendPropertyChanged("FanartUrl");
                    this.OnFanartUrlChanged();
                }
            }
        }
        
        /// <summary>
        /// Decimal(18,0) stores whole numbers of up to 18 digits, so any fractional part is not
        /// kept by the column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpdated", DbType="Decimal(18,0)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=20)]
        public System.Nullable<decimal> LastUpdated {
            get {
                return this._LastUpdated;
            }
            set {
                if ((this._LastUpdated != value)) {
                    this.OnLastUpdatedChanging(value);
                    this.SendPropertyChanging();
                    this._LastUpdated = value;
                    this.SendPropertyChanged("LastUpdated");
                    this.OnLastUpdatedChanged();
                }
            }
        }
        
        /// <summary>
        /// Stored as a string of up to 15 characters with no checks in the setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zap2ItId", DbType="VarChar(15)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=21)]
        public string Zap2ItId {
            get {
                return this._Zap2ItId;
            }
            set {
                if ((this._Zap2ItId != value)) {
                    this.OnZap2ItIdChanging(value);
                    this.SendPropertyChanging();
                    this._Zap2ItId = value;
                    this.SendPropertyChanged("Zap2ItId");
                    this.OnZap2ItIdChanged();
                }
            }
        }
        
        /// <summary>
        /// Base folder for FolderImage, BackgroundImage and BannerImage; those getters read this
        /// value every time, so changing it changes all three paths.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FolderLocation", DbType="VarChar(500)", UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=22)]
        public string FolderLocation {
            get {
                return this._FolderLocation;
            }
            set {
                if ((this._FolderLocation != value)) {
                    this.OnFolderLocationChanging(value);
                    this.SendPropertyChanging();
                    this._FolderLocation = value;
                    this.SendPropertyChanged("FolderLocation");
                    this.OnFolderLocationChanged();
                }
            }
        }
        
        /// <summary>
        /// A rowversion column marked IsVersion: the database sets it, AutoSync.Always reads it
        /// back after every insert and update, and because every other column has
        /// UpdateCheck.Never, this value alone decides whether an update finds the row changed by
        /// someone else.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=23)]
        public Binary ModifiedTime {
            get {
                return this._ModifiedTime;
            }
            set {
                // Binary compares by content, so assigning an equal row version copy raises no
                // events.
                if ((this._ModifiedTime != value)) {
                    this.OnModifiedTimeChanging(value);
                    this.SendPropertyChanging();
                    this._ModifiedTime = value;
                    this.SendPropertyChanged("ModifiedTime");
                    this.OnModifiedTimeChanged();
                }
            }
        }
        
        /// <summary>
        /// Child banners whose SeriesId matches this series' key; they are loaded from the database
        /// the first time the set is enumerated.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Banner", Storage="_Banners", ThisKey="SeriesId", OtherKey="SeriesId")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=24, EmitDefaultValue=false)]
        public EntitySet<Banner> Banners {
            get {
                // While serializing, a set that was never loaded returns null, which together with
                // EmitDefaultValue=false leaves the member out instead of letting the serializer
                // trigger a load of every banner.
                if ((this.serializing && (this._Banners.HasLoadedOrAssignedValues == false))) {
                    return null;
                }
                return this._Banners;
            }
            set {
                // Assign replaces the set's contents through the set itself, so the attach and
                // detach callbacks still run and each added or removed child's back reference is
                // updated.
                this._Banners.Assign(value);
            }
        }
        
        /// <summary>
        /// Same pattern as Banners for episodes: hidden while serializing if not loaded, and
        /// replaced through Assign so each episode's Series is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Episode", Storage="_Episodes", ThisKey="SeriesId", OtherKey="SeriesId")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=25, EmitDefaultValue=false)]
        public EntitySet<Episode> Episodes {
            get {
                if ((this.serializing && (this._Episodes.HasLoadedOrAssignedValues == false))) {
                    return null;
                }
                return this._Episodes;
            }
            set {
                this._Episodes.Assign(value);
            }
        }
        
        /// <summary>
        /// Same pattern for seasons; outside serialization the getter always returns the set, so
        /// callers never see null there.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Season", Storage="_Seasons", ThisKey="SeriesId", OtherKey="SeriesId")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=26, EmitDefaultValue=false)]
        public EntitySet<Season> Seasons {
            get {
                if ((this.serializing && (this._Seasons.HasLoadedOrAssignedValues == false))) {
                    return null;
                }
                return this._Seasons;
            }
            set {
                this._Seasons.Assign(value);
            }
        }
        
        /// <summary>
        /// Link rows between this series and genres, handled like the other child sets.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Series_Genre", Storage="_Series_Genres", ThisKey="SeriesId", OtherKey="SeriesId")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=27, EmitDefaultValue=false)]
        public EntitySet<Series_Genre> Series_Genres {
            get {
                if ((this.serializing && (this._Series_Genres.HasLoadedOrAssignedValues == false))) {
                    return null;
                }
                return this._Series_Genres;
            }
            set {
                this._Series_Genres.Assign(value);
            }
        }
        
        /// <summary>
        /// Link rows between this series and people, handled like the other child sets.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Series_Person", Storage="_Series_Persons", ThisKey="SeriesId", OtherKey="SeriesId")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=28, EmitDefaultValue=false)]
        public EntitySet<Series_Person> Series_Persons {
            get {
                if ((this.serializing && (this._Series_Persons.HasLoadedOrAssignedValues == false))) {
                    return null;
                }
                return this._Series_Persons;
            }
            set {
                this._Series_Persons.Assign(value);
            }
        }
        
        /// <summary>
        /// Parent language reference; the getter returns whatever the EntityRef holds, loading it
        /// on first access when it has not been assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Language_Series", Storage="_Language", ThisKey="LanguageId", OtherKey="LanguageId", IsForeignKey=true)]
        public Language Language {
            get {
                return this._Language.Entity;
            }
            set {
                Language previousValue = this._Language.Entity;
                // Runs when the language really changes, and also on the first assignment even if
                // it equals the current value, so the reference counts as assigned afterwards and
                // the LanguageId guard takes effect.
                if (((previousValue != value) 
                            || (this._Language.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        // The reference is cleared before leaving the old language's collection,
                        // so if that collection calls back into this setter with null,
                        // previousValue is already null, the test above fails and the nested call
                        // does nothing.
                        this._Language.Entity = null;
                        previousValue.Series.Remove(this);
                    }
                    this._Language.Entity = value;
                    if ((value != null)) {
                        // Joining the new language's collection comes after the reference is
                        // stored; a callback that sets Language back to this object then sees
                        // previousValue equal to value and exits at once.
                        value.Series.Add(this);
                        // The key is written to the field, not through LanguageId, so the guard
                        // there is skipped and only a Language change is announced. Example:
                        // moving from a language with id 1 to one with id 2 removes this series
                        // from the first collection, adds it to the second and leaves _LanguageId
                        // at 2.
                        this._LanguageId = value.LanguageId;
                    }
                    else {
                        // Setting Language to null also clears the key, so the row stores NULL for
                        // LanguageId when submitted.
                        this._LanguageId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Language");
                }
            }
        }
        
        /// <summary>
        /// Works like Language: unlinks from the old network, links to the new one and copies its
        /// NetworkId into _NetworkId without raising a NetworkId change.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Network_Series", Storage="_Network", ThisKey="NetworkId", OtherKey="NetworkId", IsForeignKey=true)]
        public Network Network {
            get {
                return this._Network.Entity;
            }
            set {
                Network previousValue = this._Network.Entity;
                if (((previousValue != value) 
                            || (this._Network.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        // Cleared before Remove so any callback from the old network's collection
                        // finds no previous value and stops.
                        this._Network.Entity = null;
                        previousValue.Series.Remove(this);
                    }
                    this._Network.Entity = value;
                    if ((value != null)) {
                        value.Series.Add(this);
                        this._NetworkId = value.NetworkId;
                    }
                    else {
                        this._NetworkId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Network");
                }
            }
        }
        
        /// <summary>
        /// Works like Language for the status: the reference and _TVStatusId are updated together,
        /// and null clears both.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="TVStatus_Series", Storage="_TVStatus", ThisKey="TVStatusId", OtherKey="TVStatusId", IsForeignKey=true)]
        public TVStatus TVStatus {
            get {
                return this._TVStatus.Entity;
            }
            set {
                TVStatus previousValue = this._TVStatus.Entity;
                if (((previousValue != value) 
                            || (this._TVStatus.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._TVStatus.Entity = null;
                        previousValue.Series.Remove(this);
                    }
                    this._TVStatus.Entity = value;
                    if ((value != null)) {
                        value.Series.Add(this);
                        // Copies the key straight into the field; a later direct TVStatusId
                        // assignment to a different value would now throw because the reference is
                        // assigned.
                        this._TVStatusId = value.TVStatusId;
                    }
                    else {
                        this._TVStatusId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("TVStatus");
                }
            }
        }
        
        /// <summary>
        /// Works like Language for the content rating; assigning here is the way to change the
        /// rating once the reference holds a value.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="TVContentRating_Series", Storage="_TVContentRating", ThisKey="TVContentRatingId", OtherKey="TVContentRatingId", IsForeignKey=true)]
        public TVContentRating TVContentRating {
            get {
                return this._TVContentRating.Entity;
            }
            set {
                TVContentRating previousValue = this._TVContentRating.Entity;
                if (((previousValue != value) 
                            || (this._TVContentRating.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._TVContentRating.Entity = null;
                        previousValue.Series.Remove(this);
                    }
                    this._TVContentRating.Entity = value;
                    if ((value != null)) {
                        value.Series.Add(this);
                        // Example: assigning a rating whose id is 4 leaves _TVContentRatingId at 4
                        // and raises only the TVContentRating change.
                        this._TVContentRatingId = value.TVContentRatingId;
                    }
                    else {
                        this._TVContentRatingId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("TVContentRating");
                }
            }
        }
        
        /// <summary>
        /// Raised before any column, reference or child collection changes; listeners always get
        /// the shared empty-name arguments.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        
        /// <summary>
        /// Raised after a change with the exact property name, such as "SeriesName" or "Language".
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies no handler to a local, so it reads the event field twice; with no subscribers
        /// nothing is raised.
        /// </summary>
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Allocates new arguments for each call because, unlike the changing event, the property
        /// name is passed on.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Called by the Banners set when a banner is added: this series is announced as changing,
        /// then the banner's Series is pointed here so the child side matches the collection.
        /// </summary>
        private void attach_Banners(Banner entity) {
            this.SendPropertyChanging();
            entity.Series = this;
        }
        
        /// <summary>
        /// Called when a banner is removed from the set; clearing the banner's Series leaves it
        /// with no parent series.
        /// </summary>
        private void detach_Banners(Banner entity) {
            this.SendPropertyChanging();
            entity.Series = null;
        }
        
        /// <summary>
        /// Add callback for Episodes, working like attach_Banners.
        /// </summary>
        private void attach_Episodes(Episode entity) {
            this.SendPropertyChanging();
            entity.Series = this;
        }
        
        /// <summary>
        /// Remove callback for Episodes, working like detach_Banners.
        /// </summary>
        private void detach_Episodes(Episode entity) {
            this.SendPropertyChanging();
            entity.Series = null;
        }
        
        /// <summary>
        /// Add callback for Seasons, working like attach_Banners.
        /// </summary>
        private void attach_Seasons(Season entity) {
            this.SendPropertyChanging();
            entity.Series = this;
        }
        
        /// <summary>
        /// Remove callback for Seasons, working like detach_Banners.
        /// </summary>
        private void detach_Seasons(Season entity) {
            this.SendPropertyChanging();
            entity.Series = null;
        }
        
        /// <summary>
        /// Add callback for Series_Genres, working like attach_Banners.
        /// </summary>
        private void attach_Series_Genres(Series_Genre entity) {
            this.SendPropertyChanging();
            entity.Series = this;
        }
        
        /// <summary>
        /// Remove callback for Series_Genres, working like detach_Banners.
        /// </summary>
        private void detach_Series_Genres(Series_Genre entity) {
            this.SendPropertyChanging();
            entity.Series = null;
        }
        
        /// <summary>
        /// Add callback for Series_Persons, working like attach_Banners.
        /// </summary>
        private void attach_Series_Persons(Series_Person entity) {
            this.SendPropertyChanging();
            entity.Series = this;
        }
        
        /// <summary>
        /// Remove callback for Series_Persons, working like detach_Banners.
        /// </summary>
        private void detach_Series_Persons(Series_Person entity) {
            this.SendPropertyChanging();
            entity.Series = null;
        }

        /// <summary>
        /// Builds the five child sets with their callbacks and resets the four references to not
        /// loaded, then runs the OnCreated hook. Without it the sets would be null and every
        /// collection getter would throw when it reads HasLoadedOrAssignedValues.
        /// </summary>
        private void Initialize() {
            this._Banners = new EntitySet<Banner>(new Action<Banner>(this.attach_Banners), new Action<Banner>(this.detach_Banners));
            this._Episodes = new EntitySet<Episode>(new Action<Episode>(this.attach_Episodes), new Action<Episode>(this.detach_Episodes));
            this._Seasons = new EntitySet<Season>(new Action<Season>(this.attach_Seasons), new Action<Season>(this.detach_Seasons));
            this._Series_Genres = new EntitySet<Series_Genre>(new Action<Series_Genre>(this.attach_Series_Genres), new Action<Series_Genre>(this.detach_Series_Genres));
            this._Series_Persons = new EntitySet<Series_Person>(new Action<Series_Person>(this.attach_Series_Persons), new Action<Series_Person>(this.detach_Series_Persons));
            this._Language = default(EntityRef<Language>);
            this._Network = default(EntityRef<Network>);
            this._TVStatus = default(EntityRef<TVStatus>);
            this._TVContentRating = default(EntityRef<TVContentRating>);
            // OnCreated runs last, so any implementation of it sees the collections already in
            // place.
            OnCreated();
        }

        /// <summary>
        /// The data contract serializer does not run constructors, so this callback, which runs
        /// before any member is filled in, supplies the collections the Banners, Episodes and other
        /// setters call Assign on.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializing()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context) {
            this.Initialize();
        }

        /// <summary>
        /// Turns on the null-for-unloaded behavior of the collection getters for the length of one
        /// serialization.
        /// </summary>
        [global::System.Runtime.Serialization.OnSerializing()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerializing(global::System.Runtime.Serialization.StreamingContext context) {
            this.serializing = true;
        }

        /// <summary>
        /// Turns the flag off again so normal code once more gets the real, lazily loaded sets.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Runtime.Serialization.OnSerialized()]
        public void OnSerialized(global::System.Runtime.Serialization.StreamingContext context) {
            this.serializing = false;
        }

        /// <summary>
        /// Not mapped to a column or data member, so it is neither stored nor serialized and raises
        /// no change events. Example: a FolderLocation of D:\TV\Show gives D:\TV\Show\folder.jpg;
        /// Path.Combine throws ArgumentNullException when FolderLocation is null.
        /// </summary>
        public string FolderImage {
            get {
                return Path.Combine(FolderLocation, "folder.jpg");
            }
        }

        /// <summary>
        /// Built the same way from FolderLocation, ending in background.jpg; the file may not
        /// exist, as no check is made.
        /// </summary>
        public string BackgroundImage {
            get {
                return Path.Combine(FolderLocation, "background.jpg");
            }
        }

        /// <summary>
        /// Built the same way, ending in banner.jpg; it does not read BannerUrl or the Banners
        /// collection.
        /// </summary>
        public string BannerImage {
            get {
                return Path.Combine(FolderLocation, "banner.jpg");
            }
        }
    }
}
