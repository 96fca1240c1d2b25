/*
 * Maps a row of the Genres table for LINQ to SQL and DataContract serialization, and gives movie
 * code a Movies list for grouping in memory. Each column setter raises PropertyChanging before
 * storing a new value and PropertyChanged after it. The two EntitySets call back into this genre
 * whenever link rows enter or leave them. Initialize must build those sets before use; both the
 * constructor and OnDeserializing call it.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// A genre shared by movie trailers and series. Movies is not mapped: the movie sources use it
	/// to group their movies in memory.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Genres")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Genre : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared argument with an empty property name serves every PropertyChanging event, so
		/// listeners learn that the genre is about to change but not which property, and no
		/// argument is allocated per call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _GenreId;
		
		private string _GenreDesc;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<MovieTrailer_Genre> _MovieTrailer_Genres;
		
		private EntitySet<Series_Genre> _Series_Genres;
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; the two set getters read it.
		/// </summary>
		private bool serializing;

		public Genre()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Identity key filled in by the database; AutoSync.OnInsert copies it back after an
		/// insert, so a new genre reads 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GenreId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int GenreId
		{
			get
			{
				return this._GenreId;
			}
			set
			{
				// An equal value returns without raising events, so setting the same value again
				// is not tracked as a change.
				if ((this._GenreId != value))
				{
					this.SendPropertyChanging();
					this._GenreId = value;
					this.SendPropertyChanged("GenreId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GenreDesc", DbType="NVarChar(100) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string GenreDesc
		{
			get
			{
				return this._GenreDesc;
			}
			set
			{
				if ((this._GenreDesc != value))
				{
					this.SendPropertyChanging();
					this._GenreDesc = value;
					this.SendPropertyChanged("GenreDesc");
				}
			}
		}
		
		/// <summary>
		/// Row version written by the database on every insert and update and read back each time;
		/// as the version column it carries the concurrency check, which is why the other columns
		/// use UpdateCheck.Never.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Genre_MovieTrailer_Genre", Storage="_MovieTrailer_Genres", ThisKey="GenreId", OtherKey="GenreId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]
		public EntitySet<MovieTrailer_Genre> MovieTrailer_Genres
		{
			get
			{
				// While serializing, a set that was never loaded or assigned returns null, so the
				// serializer skips it (EmitDefaultValue is false) instead of enumerating it and
				// loading rows.
				if (serializing && !_MovieTrailer_Genres.HasLoadedOrAssignedValues) return null;
				return this._MovieTrailer_Genres;
			}
			set
			{
				// Assign replaces the contents of the existing set, so its attach and detach
				// callbacks stay in place.
				this._MovieTrailer_Genres.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Genre_Series_Genre", Storage="_Series_Genres", ThisKey="GenreId", OtherKey="GenreId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, EmitDefaultValue=false)]
		public EntitySet<Series_Genre> Series_Genres
		{
			get
			{
				if (serializing && !_Series_Genres.HasLoadedOrAssignedValues) return null;
				return this._Series_Genres;
			}
			set
			{
				this._Series_Genres.Assign(value);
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
		
		private void attach_MovieTrailer_Genres(MovieTrailer_Genre entity)
		{
			this.SendPropertyChanging();
			// Pointing the added link row back here lets its Genre setter copy this GenreId into
			// the row.
			entity.Genre = this;
		}
		
		private void detach_MovieTrailer_Genres(MovieTrailer_Genre entity)
		{
			this.SendPropertyChanging();
			// Clearing the row's Genre also resets its GenreId to 0.
			entity.Genre = null;
		}
		
		private void attach_Series_Genres(Series_Genre entity)
		{
			this.SendPropertyChanging();
			entity.Genre = this;
		}
		
		private void detach_Series_Genres(Series_Genre entity)
		{
			this.SendPropertyChanging();
			entity.Genre = null;
		}
		
		private void Initialize()
		{
			// DataContract deserialization does not run constructors, so without the call from
			// OnDeserializing a deserialized genre would have null sets.
			this._MovieTrailer_Genres = new EntitySet<MovieTrailer_Genre>(new Action<MovieTrailer_Genre>(this.attach_MovieTrailer_Genres), new Action<MovieTrailer_Genre>(this.detach_MovieTrailer_Genres));
			this._Series_Genres = new EntitySet<Series_Genre>(new Action<Series_Genre>(this.attach_Series_Genres), new Action<Series_Genre>(this.detach_Series_Genres));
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
		/// Neither mapped nor a data member; it stays null until a caller assigns a list.
		/// </summary>
		public System.Collections.Generic.List<Movie> Movies { get; set; }
	}
}
