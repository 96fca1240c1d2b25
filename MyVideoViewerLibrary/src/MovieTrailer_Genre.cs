/*
 * Maps one row of dbo.MovieTrailer_Genre, a link row whose composite primary key pairs a movie
 * trailer id with a genre id, for LINQ to SQL and data contract serialization. Each key field has
 * a matching EntityRef. The Genre and MovieTrailer setters keep that key and the other side's
 * MovieTrailer_Genres collection in step. The key setters refuse a new value once the matching
 * reference is loaded or assigned. ModifiedTime is the rowversion concurrency token. The two
 * references carry no DataMember attribute, so only the keys and the version are serialized.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MovieTrailer_Genre")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class MovieTrailer_Genre : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name args, so PropertyChanging never says which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _MovieTrailerId;
		
		private int _GenreId;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntityRef<Genre> _Genre;
		
		private EntityRef<MovieTrailer> _MovieTrailer;
    
		public MovieTrailer_Genre()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Half of the composite key. It is not database-generated, so it comes from this setter or
		/// from assigning MovieTrailer.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MovieTrailerId", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int MovieTrailerId
		{
			get
			{
				return this._MovieTrailerId;
			}
			set
			{
				if ((this._MovieTrailerId != value))
				{
					// Once the MovieTrailer reference is loaded or assigned, the key must follow
					// it; a direct change would let the two disagree, so it throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._MovieTrailer.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MovieTrailerId = value;
					this.SendPropertyChanged("MovieTrailerId");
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
					// Same rule for the genre key: assign through Genre once that reference is
					// loaded or assigned.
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
		
		/// <summary>
		/// Rowversion written only by the database and read back after each insert and update; it
		/// serves as the concurrency check for this row.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Genre_MovieTrailer_Genre", Storage="_Genre", ThisKey="GenreId", OtherKey="GenreId", IsForeignKey=true)]
		public Genre Genre
		{
			get
			{
				return this._Genre.Entity;
			}
			set
			{
				Genre previousValue = this._Genre.Entity;
				// The second test lets the first assignment through even when nothing differs. For
				// example, setting Genre to null on a fresh row still runs, marks the reference as
				// assigned and sets GenreId to 0.
				if (((previousValue != value) 
							|| (this._Genre.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so by the time the old genre's
						// collection drops this row, the row no longer points at that genre.
						this._Genre.Entity = null;
						previousValue.MovieTrailer_Genres.Remove(this);
					}
					this._Genre.Entity = value;
					if ((value != null))
					{
						value.MovieTrailer_Genres.Add(this);
						// Writes the field, not the GenreId property, whose setter would throw now
						// that the reference is assigned.
						this._GenreId = value.GenreId;
					}
					else
					{
						// With no genre the key falls back to 0.
						this._GenreId = default(int);
					}
					this.SendPropertyChanged("Genre");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MovieTrailer_MovieTrailer_Genre", Storage="_MovieTrailer", ThisKey="MovieTrailerId", OtherKey="MovieTrailerId", IsForeignKey=true)]
		public MovieTrailer MovieTrailer
		{
			get
			{
				return this._MovieTrailer.Entity;
			}
			set
			{
				MovieTrailer previousValue = this._MovieTrailer.Entity;
				if (((previousValue != value) 
							|| (this._MovieTrailer.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._MovieTrailer.Entity = null;
						previousValue.MovieTrailer_Genres.Remove(this);
					}
					this._MovieTrailer.Entity = value;
					if ((value != null))
					{
						value.MovieTrailer_Genres.Add(this);
						this._MovieTrailerId = value.MovieTrailerId;
					}
					else
					{
						this._MovieTrailerId = default(int);
					}
					this.SendPropertyChanged("MovieTrailer");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, MovieTrailer_Genre.emptyChangingEventArgs);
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
		/// A default EntityRef is empty and not loaded, so the first assignment to either reference
		/// always passes the setter's check. Called by the constructor and by OnDeserializing.
		/// </summary>
		private void Initialize()
		{
			this._Genre = default(EntityRef<Genre>);
			this._MovieTrailer = default(EntityRef<MovieTrailer>);
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		         {
			 // Needed because data contract deserialization does not call the constructor.
			 Initialize();
		         }
	}
}
