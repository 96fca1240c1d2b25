/*
 * Maps one row of dbo.Banners to an object that LINQ to SQL can track and that DataContract
 * serialization can write. Each column setter compares the new value with the old one; when they
 * differ it raises PropertyChanging, stores the value and raises PropertyChanged, so a DataContext
 * listening on these events sees the object both before and after each edit. The Series and
 * Language references keep the SeriesId and LanguageId columns and the parents' Banners
 * collections in step. Banner_Colors is a child set whose attach and detach callbacks point each
 * Banner_Color back at this banner. Initialize must run before any association is touched, which
 * is why both the constructor and OnDeserializing call it. The serializing flag, true only between
 * OnSerializing and OnSerialized, keeps an unloaded Banner_Colors set out of the output.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// An image of a series from TheTVDB: BannerPath is relative to the graphics address, BannerType
	/// is poster, fanart, season or series, and Season is set for season images.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Banners")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Banner : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One instance is shared by every banner and passed for every property, so with its empty
		/// name PropertyChanging tells listeners only that something on this object is about to
		/// change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _BannerId;
		
		private int _SeriesId;
		
		private System.Nullable<int> _TVDBId;
		
		private string _BannerPath;
		
		private string _BannerType;
		
		private string _BannerType2;
		
		private string _ThumbnailPath;
		
		private string _VignettePath;
		
		private System.Nullable<int> _Season;
		
		private System.Nullable<int> _LanguageId;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		/// <summary>
		/// Created in Initialize with the attach and detach callbacks, so it is null until
		/// Initialize has run.
		/// </summary>
		private EntitySet<Banner_Color> _Banner_Colors;
		
		/// <summary>
		/// Parent references start as default EntityRef values, neither loaded nor assigned, until
		/// the DataContext loads them or a setter assigns them.
		/// </summary>
		private EntityRef<Series> _Series;
		
		private EntityRef<Language> _Language;
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; the Banner_Colors getter reads it.
		/// </summary>
		private bool serializing;

		public Banner()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// With IsDbGenerated and AutoSync.OnInsert, a new banner holds 0 here until SubmitChanges
		/// inserts the row and reads the identity value back.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int BannerId
		{
			get
			{
				return this._BannerId;
			}
			set
			{
				// Equal values return early, so reassigning the current id raises no events.
				if ((this._BannerId != value))
				{
					// PropertyChanging is raised before the field is written so that a listener
					// can still read the old value.
					this.SendPropertyChanging();
					this._BannerId = value;
					this.SendPropertyChanged("BannerId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeriesId", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public int SeriesId
		{
			get
			{
				return this._SeriesId;
			}
			set
			{
				if ((this._SeriesId != value))
				{
					// Once the Series reference is loaded or assigned, only the Series setter may
					// change this id. A direct write throws rather than let SeriesId and Series
					// disagree.
					if (this._Series.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SeriesId = value;
					this.SendPropertyChanged("SeriesId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TVDBId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public System.Nullable<int> TVDBId
		{
			get
			{
				return this._TVDBId;
			}
			set
			{
				if ((this._TVDBId != value))
				{
					this.SendPropertyChanging();
					this._TVDBId = value;
					this.SendPropertyChanged("TVDBId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerPath", DbType="VarChar(350)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public string BannerPath
		{
			get
			{
				return this._BannerPath;
			}
			set
			{
				if ((this._BannerPath != value))
				{
					this.SendPropertyChanging();
					this._BannerPath = value;
					this.SendPropertyChanged("BannerPath");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerType", DbType="VarChar(50)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string BannerType
		{
			get
			{
				return this._BannerType;
			}
			set
			{
				if ((this._BannerType != value))
				{
					this.SendPropertyChanging();
					this._BannerType = value;
					this.SendPropertyChanged("BannerType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerType2", DbType="VarChar(50)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public string BannerType2
		{
			get
			{
				return this._BannerType2;
			}
			set
			{
				if ((this._BannerType2 != value))
				{
					this.SendPropertyChanging();
					this._BannerType2 = value;
					this.SendPropertyChanged("BannerType2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThumbnailPath", DbType="VarChar(350)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public string ThumbnailPath
		{
			get
			{
				return this._ThumbnailPath;
			}
			set
			{
				if ((this._ThumbnailPath != value))
				{
					this.SendPropertyChanging();
					this._ThumbnailPath = value;
					this.SendPropertyChanged("ThumbnailPath");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VignettePath", DbType="VarChar(350)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public string VignettePath
		{
			get
			{
				return this._VignettePath;
			}
			set
			{
				if ((this._VignettePath != value))
				{
					this.SendPropertyChanging();
					this._VignettePath = value;
					this.SendPropertyChanged("VignettePath");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Season", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public System.Nullable<int> Season
		{
			get
			{
				return this._Season;
			}
			set
			{
				if ((this._Season != value))
				{
					this.SendPropertyChanging();
					this._Season = value;
					this.SendPropertyChanged("Season");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LanguageId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public System.Nullable<int> LanguageId
		{
			get
			{
				return this._LanguageId;
			}
			set
			{
				if ((this._LanguageId != value))
				{
					if (this._Language.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LanguageId = value;
					this.SendPropertyChanged("LanguageId");
				}
			}
		}
		
		/// <summary>
		/// A rowversion column marked IsVersion, so LINQ to SQL uses it for the optimistic
		/// concurrency check. That is why every other column has UpdateCheck.Never. AutoSync.Always
		/// reads it back after each insert and update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		public System.Data.Linq.Binary ModifiedTime
		{
			get
			{
				return this._ModifiedTime;
			}
			set
			{
				if ((this._ModifiedTime != value))
				{
					this.SendPropertyChanging();
					this._ModifiedTime = value;
					this.SendPropertyChanged("ModifiedTime");
				}
			}
		}
		
		/// <summary>
		/// EmitDefaultValue=false, combined with the null that the getter returns while
		/// serializing, leaves a never-loaded set out of the output.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Banner_Banner_Color", Storage="_Banner_Colors", ThisKey="BannerId", OtherKey="BannerId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12, EmitDefaultValue=false)]
		public EntitySet<Banner_Color> Banner_Colors
		{
			get
			{
				// Returning null avoids enumerating a set that has been neither loaded nor filled,
				// which would load it from the database during serialization.
				if (serializing && !_Banner_Colors.HasLoadedOrAssignedValues) return null;
				return this._Banner_Colors;
			}
			set
			{
				// Assign replaces the contents of the existing EntitySet, so the attach and detach
				// callbacks wired in Initialize stay in place.
				this._Banner_Colors.Assign(value);
			}
		}
		
		/// <summary>
		/// Not a DataMember, so a serialized banner carries SeriesId but not the series object.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Banner", Storage="_Series", ThisKey="SeriesId", OtherKey="SeriesId", IsForeignKey=true)]
		public Series Series
		{
			get
			{
				return this._Series.Entity;
			}
			set
			{
				Series previousValue = this._Series.Entity;
				// The second test lets the first assignment run even when it equals the current
				// null entity. Setting null on a fresh banner therefore still marks the reference
				// as assigned and sets SeriesId to 0.
				if (((previousValue != value) 
							|| (this._Series.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old series drops this banner, so any
						// call back into this setter from that removal finds nothing to undo.
						this._Series.Entity = null;
						previousValue.Banners.Remove(this);
					}
					// The reference is stored before Banners.Add, so a callback from the new
					// series that assigns this banner to it again finds an equal, assigned value
					// and stops.
					this._Series.Entity = value;
					if ((value != null))
					{
						value.Banners.Add(this);
						// The field is written directly, so keeping the key in step with the
						// entity does not trip the SeriesId setter's exception.
						this._SeriesId = value.SeriesId;
					}
					else
					{
						// The column is NOT NULL, so a banner with no series gets SeriesId 0.
						this._SeriesId = default(int);
					}
					this.SendPropertyChanged("Series");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Language_Banner", Storage="_Language", ThisKey="LanguageId", OtherKey="LanguageId", IsForeignKey=true)]
		public Language Language
		{
			get
			{
				return this._Language.Entity;
			}
			set
			{
				Language previousValue = this._Language.Entity;
				if (((previousValue != value) 
							|| (this._Language.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Language.Entity = null;
						previousValue.Banners.Remove(this);
					}
					this._Language.Entity = value;
					if ((value != null))
					{
						value.Banners.Add(this);
						this._LanguageId = value.LanguageId;
					}
					else
					{
						// LanguageId is nullable, so clearing the language leaves it null rather
						// than 0.
						this._LanguageId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Language");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The EntitySet calls this when a Banner_Color is added. Setting the child's Banner runs
		/// its setter, which also copies this BannerId into the child.
		/// </summary>
		private void attach_Banner_Colors(Banner_Color entity)
		{
			this.SendPropertyChanging();
			entity.Banner = this;
		}
		
		/// <summary>
		/// Called when a Banner_Color is removed from the set; clearing its Banner sets the child's
		/// BannerId to 0.
		/// </summary>
		private void detach_Banner_Colors(Banner_Color entity)
		{
			this.SendPropertyChanging();
			entity.Banner = null;
		}
		
		/// <summary>
		/// DataContract deserialization does not run the constructor, so without the call from
		/// OnDeserializing _Banner_Colors would stay null.
		/// </summary>
		private void Initialize()
		{
			this._Banner_Colors = new EntitySet<Banner_Color>(new Action<Banner_Color>(this.attach_Banner_Colors), new Action<Banner_Color>(this.detach_Banner_Colors));
			this._Series = default(EntityRef<Series>);
			this._Language = default(EntityRef<Language>);
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}

		[global::System.Runtime.Serialization.OnSerializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			// Raised only while this banner is being written, so normal reads of Banner_Colors are
			// unaffected.
			serializing = true;
		}

		[global::System.Runtime.Serialization.OnSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			// Lowered once writing ends, so Banner_Colors again returns the live set even when it
			// is unloaded.
			serializing = false;
		}
	}
}
