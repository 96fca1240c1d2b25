/*
 * Maps a row of the Series_Genre link table, joining one series to one genre for LINQ to SQL and
 * DataContract serialization. Each of the two key columns is paired with an entity reference:
 * setting Series or Genre removes the row from the old owner's Series_Genres, adds it to the new
 * owner's and copies that owner's id, while setting an id directly throws once its reference is
 * loaded or assigned. Setters raise PropertyChanging before and PropertyChanged after a real
 * change. The row holds no collections, so it has no serializing flag.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Link row between one series and one genre; the pair of ids is the key.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Series_Genre")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Series_Genre : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// SeriesId and GenreId together form the primary key, so a series can hold a given genre
		/// at most once.
		/// </summary>
		private int _SeriesId;
		
		private int _GenreId;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntityRef<Series> _Series;
		
		private EntityRef<Genre> _Genre;
		
		public Series_Genre()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeriesId", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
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
					// After a Series is loaded or assigned, the id can change only through Series;
					// a direct change throws.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GenreId", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public int GenreId
		{
			get
			{
				return this._GenreId;
			}
			set
			{
				if ((this._GenreId != value))
				{
					// Same rule for GenreId once a Genre is loaded or assigned.
					if (this._Genre.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._GenreId = value;
					this.SendPropertyChanged("GenreId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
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
		/// Neither association is a data member, so serialization sends only the two ids.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Series_Genre", Storage="_Series", ThisKey="SeriesId", OtherKey="SeriesId", IsForeignKey=true)]
		public Series Series
		{
			get
			{
				return this._Series.Entity;
			}
			set
			{
				Series previousValue = this._Series.Entity;
				// Also runs when the value is unchanged but the reference was never assigned, so
				// the first assignment is recorded.
				if (((previousValue != value) 
							|| (this._Series.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing first means that if the old series' collection sets Series back
						// to null during Remove, the comparison finds nothing to do.
						this._Series.Entity = null;
						previousValue.Series_Genres.Remove(this);
					}
					this._Series.Entity = value;
					if ((value != null))
					{
						value.Series_Genres.Add(this);
						// Copies the key into the field directly; the SeriesId property would
						// throw now that a series is assigned.
						this._SeriesId = value.SeriesId;
					}
					else
					{
						// Without a series the key part falls back to 0.
						this._SeriesId = default(int);
					}
					this.SendPropertyChanged("Series");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Genre_Series_Genre", Storage="_Genre", ThisKey="GenreId", OtherKey="GenreId", IsForeignKey=true)]
		public Genre Genre
		{
			get
			{
				return this._Genre.Entity;
			}
			set
			{
				Genre previousValue = this._Genre.Entity;
				if (((previousValue != value) 
							|| (this._Genre.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Genre.Entity = null;
						// The genre's Series_Genres set calls its detach callback here, which sets
						// Genre to null; the entity is already null, so nothing repeats.
						previousValue.Series_Genres.Remove(this);
					}
					this._Genre.Entity = value;
					if ((value != null))
					{
						value.Series_Genres.Add(this);
						this._GenreId = value.GenreId;
					}
					else
					{
						// Without a genre the key part falls back to 0.
						this._GenreId = default(int);
					}
					this.SendPropertyChanged("Genre");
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
		
		private void Initialize()
		{
			this._Series = default(EntityRef<Series>);
			// Both references start empty, neither loaded nor assigned, so the ids may be set
			// directly.
			this._Genre = default(EntityRef<Genre>);
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			// Deserialization skips the constructor, so the references are reset here before
			// members are read.
			Initialize();
		}
	}
}
