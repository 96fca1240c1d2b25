/*
 * Maps one row of dbo.Episodes to a change-tracked object for LINQ to SQL and DataContract
 * serialization, and adds one computed display name. Column setters return early on equal values;
 * otherwise they raise PropertyChanging, store the value and raise PropertyChanged, which lets a
 * DataContext record the episode as changed. Four parent references, Series, Season, Language and
 * Person, each keep an id column and the parent's Episodes collection in step, and each id setter
 * throws once its reference is loaded or assigned. Episode_Persons is a child set whose callbacks
 * point each Episode_Person at this episode. Initialize runs from both the constructor and
 * OnDeserializing, and the serializing flag keeps an unloaded Episode_Persons set from being
 * written.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// An episode of a series from TheTVDB, with the file found for it (FileLocation), its image
	/// saved beside it (ImageFileLocation) and whether it was watched.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Episodes")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Episode : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One instance with an empty name is shared by all episodes and all properties, so
		/// PropertyChanging tells listeners only that this episode is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _EpisodeId;
		
		private int _SeriesId;
		
		private System.Nullable<int> _SeasonId;
		
		private System.Nullable<int> _TVDBId;
		
		private string _EpisodeName;
		
		private System.Nullable<int> _EpisodeNumber;
		
		private System.Nullable<int> _SeasonNumber;
		
		private System.Nullable<System.DateTime> _FirstAired;
		
		private System.Nullable<int> _DirectorPersonId;
		
		private string _IMDB_ID;
		
		private System.Nullable<int> _LanguageId;
		
		private string _Overview;
		
		private System.Nullable<decimal> _Rating;
		
		private string _ProductionCode;
		
		private string _ImageUrl;
		
		private string _ImageFileLocation;
		
		private string _FileLocation;
		
		private System.DateTime _DateAdded;
		
		private bool _Watched;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		/// <summary>
		/// Created in Initialize together with its attach and detach callbacks, and null until
		/// then.
		/// </summary>
		private EntitySet<Episode_Person> _Episode_Persons;
		
		private EntityRef<Series> _Series;
		
		private EntityRef<Season> _Season;
		
		private EntityRef<Language> _Language;
		
		private EntityRef<Person> _Person;
		
		/// <summary>
		/// True only while this episode is being serialized; the Episode_Persons getter reads it.
		/// </summary>
		private bool serializing;

		public Episode()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Filled from the identity column after insert through AutoSync.OnInsert, so a new episode
		/// holds 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EpisodeId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int EpisodeId
		{
			get
			{
				return this._EpisodeId;
			}
			set
			{
				// Equal values return early, so reassigning the same value raises no events.
				if ((this._EpisodeId != value))
				{
					// Raised before the write so that listeners can still read the old value.
					this.SendPropertyChanging();
					this._EpisodeId = value;
					this.SendPropertyChanged("EpisodeId");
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
					// After Series is loaded or assigned, only the Series setter may change this
					// id. A direct write throws rather than let the two disagree.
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
		
		/// <summary>
		/// Nullable, so an episode can exist without a season row. Clearing Season sets this back
		/// to null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeasonId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public System.Nullable<int> SeasonId
		{
			get
			{
				return this._SeasonId;
			}
			set
			{
				if ((this._SeasonId != value))
				{
					// Same rule as SeriesId: once Season is loaded or assigned, change the season
					// through that property.
					if (this._Season.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SeasonId = value;
					this.SendPropertyChanged("SeasonId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TVDBId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EpisodeName", DbType="NVarChar(250)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string EpisodeName
		{
			get
			{
				return this._EpisodeName;
			}
			set
			{
				if ((this._EpisodeName != value))
				{
					this.SendPropertyChanging();
					this._EpisodeName = value;
					this.SendPropertyChanged("EpisodeName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EpisodeNumber", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public System.Nullable<int> EpisodeNumber
		{
			get
			{
				return this._EpisodeNumber;
			}
			set
			{
				if ((this._EpisodeNumber != value))
				{
					this.SendPropertyChanging();
					this._EpisodeNumber = value;
					this.SendPropertyChanged("EpisodeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeasonNumber", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public System.Nullable<int> SeasonNumber
		{
			get
			{
				return this._SeasonNumber;
			}
			set
			{
				if ((this._SeasonNumber != value))
				{
					this.SendPropertyChanging();
					this._SeasonNumber = value;
					this.SendPropertyChanged("SeasonNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstAired", DbType="DateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public System.Nullable<System.DateTime> FirstAired
		{
			get
			{
				return this._FirstAired;
			}
			set
			{
				if ((this._FirstAired != value))
				{
					this.SendPropertyChanging();
					this._FirstAired = value;
					this.SendPropertyChanged("FirstAired");
				}
			}
		}
		
		/// <summary>
		/// This is the foreign key of the Person association, whose OtherKey is PersonId. Once
		/// Person is loaded or assigned, this setter throws and Person must be used instead.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DirectorPersonId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public System.Nullable<int> DirectorPersonId
		{
			get
			{
				return this._DirectorPersonId;
			}
			set
			{
				if ((this._DirectorPersonId != value))
				{
					if (this._Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DirectorPersonId = value;
					this.SendPropertyChanged("DirectorPersonId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IMDB_ID", DbType="VarChar(50)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public string IMDB_ID
		{
			get
			{
				return this._IMDB_ID;
			}
			set
			{
				if ((this._IMDB_ID != value))
				{
					this.SendPropertyChanging();
					this._IMDB_ID = value;
					this.SendPropertyChanged("IMDB_ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LanguageId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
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
					// Throws once Language is loaded or assigned, which keeps the id and the
					// entity in step.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Overview", DbType="Text", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public string Overview
		{
			get
			{
				return this._Overview;
			}
			set
			{
				if ((this._Overview != value))
				{
					this.SendPropertyChanging();
					this._Overview = value;
					this.SendPropertyChanged("Overview");
				}
			}
		}
		
		/// <summary>
		/// Decimal(3,1) holds one digit after the point and at most two before it, so stored
		/// ratings run from -99.9 to 99.9.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Rating", DbType="Decimal(3,1)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public System.Nullable<decimal> Rating
		{
			get
			{
				return this._Rating;
			}
			set
			{
				if ((this._Rating != value))
				{
					this.SendPropertyChanging();
					this._Rating = value;
					this.SendPropertyChanged("Rating");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductionCode", DbType="VarChar(50)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		public string ProductionCode
		{
			get
			{
				return this._ProductionCode;
			}
			set
			{
				if ((this._ProductionCode != value))
				{
					this.SendPropertyChanging();
					this._ProductionCode = value;
					this.SendPropertyChanged("ProductionCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageUrl", DbType="VarChar(350)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
		public string ImageUrl
		{
			get
			{
				return this._ImageUrl;
			}
			set
			{
				if ((this._ImageUrl != value))
				{
					this.SendPropertyChanging();
					this._ImageUrl = value;
					this.SendPropertyChanged("ImageUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageFileLocation", DbType="NVarChar(500)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
		public string ImageFileLocation
		{
			get
			{
				return this._ImageFileLocation;
			}
			set
			{
				if ((this._ImageFileLocation != value))
				{
					this.SendPropertyChanging();
					this._ImageFileLocation = value;
					this.SendPropertyChanged("ImageFileLocation");
				}
			}
		}
		
		/// <summary>
		/// FileLocation and ImageFileLocation are NVarChar(500), so paths with non-ASCII characters
		/// keep them. ImageUrl, by contrast, is VarChar(350).
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FileLocation", DbType="NVarChar(500)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
		public string FileLocation
		{
			get
			{
				return this._FileLocation;
			}
			set
			{
				if ((this._FileLocation != value))
				{
					this.SendPropertyChanging();
					this._FileLocation = value;
					this.SendPropertyChanged("FileLocation");
				}
			}
		}
		
		/// <summary>
		/// A non-nullable DateTime, so unlike FirstAired it cannot express an unknown value; each
		/// episode writes some value into the NOT NULL column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateAdded", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
		public System.DateTime DateAdded
		{
			get
			{
				return this._DateAdded;
			}
			set
			{
				if ((this._DateAdded != value))
				{
					this.SendPropertyChanging();
					this._DateAdded = value;
					this.SendPropertyChanged("DateAdded");
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL mapped to bool, so a new episode starts as unwatched (false).
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Watched", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
		public bool Watched
		{
			get
			{
				return this._Watched;
			}
			set
			{
				if ((this._Watched != value))
				{
					this.SendPropertyChanging();
					this._Watched = value;
					this.SendPropertyChanged("Watched");
				}
			}
		}
		
		/// <summary>
		/// The rowversion column marked IsVersion alone drives the optimistic concurrency check,
		/// which is why every other column has UpdateCheck.Never. AutoSync.Always reloads it after
		/// each insert and update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=20)]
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
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Episode_Episode_Person", Storage="_Episode_Persons", ThisKey="EpisodeId", OtherKey="EpisodeId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=21, EmitDefaultValue=false)]
		public EntitySet<Episode_Person> Episode_Persons
		{
			get
			{
				// Returning null here avoids enumerating a set that was neither loaded nor filled,
				// which would load it from the database in the middle of serialization.
				if (serializing && !_Episode_Persons.HasLoadedOrAssignedValues) return null;
				return this._Episode_Persons;
			}
			set
			{
				// Assign replaces the contents of the existing EntitySet, so the callbacks set up
				// in Initialize stay attached.
				this._Episode_Persons.Assign(value);
			}
		}
		
		/// <summary>
		/// Not a DataMember, like the other three references, so a serialized episode carries only
		/// the ids of its parents.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Episode", Storage="_Series", ThisKey="SeriesId", OtherKey="SeriesId", IsForeignKey=true)]
		public Series Series
		{
			get
			{
				return this._Series.Entity;
			}
			set
			{
				Series previousValue = this._Series.Entity;
				// The second test makes the first assignment run even when it matches the current
				// null entity. Assigning null therefore marks the reference as assigned and sets
				// SeriesId to 0.
				if (((previousValue != value) 
							|| (this._Series.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before the old series drops this episode, so a call back into
						// this setter from that removal finds nothing to undo.
						this._Series.Entity = null;
						previousValue.Episodes.Remove(this);
					}
					// Stored before Episodes.Add, so a callback from the new series that assigns
					// this episode again finds an equal, assigned value and stops.
					this._Series.Entity = value;
					if ((value != null))
					{
						value.Episodes.Add(this);
						// Writes the field rather than the SeriesId property, so the setter's
						// exception is not raised by the reference's own update.
						this._SeriesId = value.SeriesId;
					}
					else
					{
						// SeriesId is NOT NULL, so an episode with no series gets 0.
						this._SeriesId = default(int);
					}
					this.SendPropertyChanged("Series");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Season_Episode", Storage="_Season", ThisKey="SeasonId", OtherKey="SeasonId", IsForeignKey=true)]
		public Season Season
		{
			get
			{
				return this._Season.Entity;
			}
			set
			{
				Season previousValue = this._Season.Entity;
				if (((previousValue != value) 
							|| (this._Season.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Season.Entity = null;
						previousValue.Episodes.Remove(this);
					}
					this._Season.Entity = value;
					if ((value != null))
					{
						value.Episodes.Add(this);
						// Only SeasonId follows the season. SeasonNumber is a separate column that
						// keeps whatever value it held before.
						this._SeasonId = value.SeasonId;
					}
					else
					{
						this._SeasonId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Season");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Language_Episode", Storage="_Language", ThisKey="LanguageId", OtherKey="LanguageId", IsForeignKey=true)]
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
						previousValue.Episodes.Remove(this);
					}
					this._Language.Entity = value;
					if ((value != null))
					{
						value.Episodes.Add(this);
						// LanguageId is taken from the new language. When the language is cleared
						// below, it becomes null rather than 0.
						this._LanguageId = value.LanguageId;
					}
					else
					{
						this._LanguageId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Language");
				}
			}
		}
		
		/// <summary>
		/// ThisKey is DirectorPersonId and OtherKey is PersonId, so this is the only reference here
		/// whose id column is named differently from the parent's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_Episode", Storage="_Person", ThisKey="DirectorPersonId", OtherKey="PersonId", IsForeignKey=true)]
		public Person Person
		{
			get
			{
				return this._Person.Entity;
			}
			set
			{
				Person previousValue = this._Person.Entity;
				if (((previousValue != value) 
							|| (this._Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Person.Entity = null;
						previousValue.Episodes.Remove(this);
					}
					this._Person.Entity = value;
					if ((value != null))
					{
						value.Episodes.Add(this);
						// Copies the person's PersonId into DirectorPersonId. Clearing Person sets
						// that column back to null.
						this._DirectorPersonId = value.PersonId;
					}
					else
					{
						this._DirectorPersonId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Person");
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
		/// Called by the EntitySet when an Episode_Person is added; it hands this episode to the
		/// child's Episode property.
		/// </summary>
		private void attach_Episode_Persons(Episode_Person entity)
		{
			this.SendPropertyChanging();
			entity.Episode = this;
		}
		
		/// <summary>
		/// Called when an Episode_Person is removed from the set; it sets the child's Episode to
		/// null.
		/// </summary>
		private void detach_Episode_Persons(Episode_Person entity)
		{
			this.SendPropertyChanging();
			entity.Episode = null;
		}
		
		/// <summary>
		/// Shared by the constructor and OnDeserializing, because DataContract deserialization
		/// bypasses the constructor and would otherwise leave _Episode_Persons null.
		/// </summary>
		private void Initialize()
		{
			this._Episode_Persons = new EntitySet<Episode_Person>(new Action<Episode_Person>(this.attach_Episode_Persons), new Action<Episode_Person>(this.detach_Episode_Persons));
			this._Series = default(EntityRef<Series>);
			this._Season = default(EntityRef<Season>);
			this._Language = default(EntityRef<Language>);
			this._Person = default(EntityRef<Person>);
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
			// Set for the duration of writing this object, so Episode_Persons can return null
			// instead of loading.
			serializing = true;
		}

		[global::System.Runtime.Serialization.OnSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			// Cleared once writing ends, so normal reads get the live set again.
			serializing = false;
		}

		/// <summary>
		/// "3 - Pilot", or the name alone when the number is not known.
		/// </summary>
		public string EpisodeNameAndNumber
		{
			get
			{
				// With EpisodeNumber 12 and EpisodeName "Finale" this gives "12 - Finale". With a
				// number but a null name, the name formats as empty and the result is "12 - ".
				// This property is neither a column nor a DataMember, so it is never stored or
				// serialized.
				return EpisodeNumber.HasValue ? string.Format("{0} - {1}", EpisodeNumber, EpisodeName) : EpisodeName;
			}
		}
	}
}
