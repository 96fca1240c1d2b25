/*
 * Maps a row of the Seasons table, linked to one series by SeriesId and owning an EntitySet of
 * episodes. Column setters raise PropertyChanging before and PropertyChanged after a real change
 * so a change tracker can keep the old values. The Series property and the series' Seasons
 * collection are kept pointing at each other: setting Series moves this season between collections
 * and copies the key, while SeriesId may only be set directly while no series is loaded or
 * assigned. Name and ImageLocation are computed from SeasonNumber and the series folder and are
 * not stored.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// A season of a series with its episodes; WatchSeason marks it for the watched seasons list.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Seasons")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Season : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _SeasonId;
		
		private int _SeriesId;
		
		private System.Nullable<int> _TVDBId;
		
		private int _SeasonNumber;
		
		private bool _WatchSeason;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<Episode> _Episodes;
		
		private EntityRef<Series> _Series;
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; the Episodes getter reads it.
		/// </summary>
		private bool serializing;

		public Season()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Identity key set by the database and copied back on insert; a new season reads 0 until
		/// saved.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeasonId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int SeasonId
		{
			get
			{
				return this._SeasonId;
			}
			set
			{
				if ((this._SeasonId != value))
				{
					this.SendPropertyChanging();
					this._SeasonId = value;
					this.SendPropertyChanged("SeasonId");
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
					// Once a Series entity is loaded or assigned, the id must change through the
					// Series property, so the key and the entity cannot disagree; setting a
					// different id here throws instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeasonNumber", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public int SeasonNumber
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WatchSeason", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public bool WatchSeason
		{
			get
			{
				return this._WatchSeason;
			}
			set
			{
				if ((this._WatchSeason != value))
				{
					this.SendPropertyChanging();
					this._WatchSeason = value;
					this.SendPropertyChanged("WatchSeason");
				}
			}
		}
		
		/// <summary>
		/// Row version refreshed from the database after every insert and update; it is the column
		/// used for concurrency checks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Season_Episode", Storage="_Episodes", ThisKey="SeasonId", OtherKey="SeasonId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, EmitDefaultValue=false)]
		public EntitySet<Episode> Episodes
		{
			get
			{
				// Returns null for never-loaded episodes during serialization, so the serializer
				// omits them rather than loading them.
				if (serializing && !_Episodes.HasLoadedOrAssignedValues) return null;
				return this._Episodes;
			}
			set
			{
				this._Episodes.Assign(value);
			}
		}
		
		/// <summary>
		/// Not a data member, so a serialized season carries only SeriesId, not the series.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Season", Storage="_Series", ThisKey="SeriesId", OtherKey="SeriesId", IsForeignKey=true)]
		public Series Series
		{
			get
			{
				return this._Series.Entity;
			}
			set
			{
				Series previousValue = this._Series.Entity;
				// The second test lets the first assignment go through even when the value equals
				// the current one, e.g. null on a new season, so the reference becomes assigned.
				if (((previousValue != value) 
							|| (this._Series.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal from the old series' Seasons, so
						// if that removal sets Series back to null, this setter sees no change and
						// does not run again.
						this._Series.Entity = null;
						previousValue.Seasons.Remove(this);
					}
					this._Series.Entity = value;
					if ((value != null))
					{
						value.Seasons.Add(this);
						// Writes the field, not the SeriesId property, because the property would
						// throw now that a series is assigned.
						this._SeriesId = value.SeriesId;
					}
					else
					{
						// Clearing the series leaves SeriesId at 0.
						this._SeriesId = default(int);
					}
					this.SendPropertyChanged("Series");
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
		
		private void attach_Episodes(Episode entity)
		{
			this.SendPropertyChanging();
			entity.Season = this;
		}
		
		private void detach_Episodes(Episode entity)
		{
			this.SendPropertyChanging();
			entity.Season = null;
		}
		
		private void Initialize()
		{
			this._Episodes = new EntitySet<Episode>(new Action<Episode>(this.attach_Episodes), new Action<Episode>(this.detach_Episodes));
			// A default EntityRef holds no entity and counts as neither loaded nor assigned, so
			// SeriesId can be set freely again.
			this._Series = default(EntityRef<Series>);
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
			serializing = true;
		}

		[global::System.Runtime.Serialization.OnSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			serializing = false;
		}

		/// <summary>
		/// "Season 2"; the number -1 marks the actors entry of a season list.
		/// </summary>
		public string Name
		{
			get
			{
				// For example SeasonNumber 3 gives "Season 3" and 0 gives "Season 0".
				return SeasonNumber == -1 ? "Actors" : "Season " + SeasonNumber;
			}
		}

		/// <summary>
		/// The season image, folder.jpg in the season's folder of the series, e.g.
		/// D:\TV\Show\Season 2\folder.jpg. Without a series there is none.
		/// </summary>
		public string ImageLocation
		{
			get
			{
				// A series without a FolderLocation also yields null rather than a relative path.
				if (Series == null || Series.FolderLocation == null) return null;
				return System.IO.Path.Combine(System.IO.Path.Combine(Series.FolderLocation, "Season " + SeasonNumber), "folder.jpg");
			}
		}
	}
}
