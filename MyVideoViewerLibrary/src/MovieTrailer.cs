/*
 * Maps one row of dbo.MovieTrailers to an object that LINQ to SQL can track and
 * DataContractSerializer can send. Each column property raises PropertyChanging before it stores a
 * new value and PropertyChanged after it, so a listener sees every real edit; assigning an
 * unchanged value raises nothing. The Director, Rating and Studio references keep their foreign
 * key ids in step and move this trailer between the other entity's MovieTrailers collections. The
 * two child collections set or clear each child's back reference through attach and detach
 * callbacks. A serializing flag, set and cleared by the serialization callbacks, keeps unloaded
 * child collections out of the serialized output.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace MyVideoViewerLibrary
{
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MovieTrailers")]
	public class MovieTrailer : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared argument with an empty property name is passed on every PropertyChanging
		/// event, so listeners learn that the object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _MovieTrailerId;
		
		private System.Nullable<int> _MovieInfoId;
		
		private string _Title;
		
		private string _SortTitle;
		
		private string _Runtime;
		
		private System.Nullable<int> _RatingId;
		
		private System.Nullable<int> _StudioId;
		
		private System.Nullable<System.DateTime> _PostDate;

		private System.Nullable<System.DateTime> _ReleaseDate;
		
		private System.Nullable<int> _DirectorPersonId;
		private string _Description;
		
		private string _PosterLocation;
		
		private string _MovieFolder;
		
		private System.Nullable<System.DateTime> _DateUpdated;
		
		private bool _Watched;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<MovieTrailer_Genre> _MovieTrailer_Genres;
		
		private EntitySet<MovieTrailer_Person> _MovieTrailer_Persons;
		
		private EntityRef<Person> _Person;
		
		private EntityRef<Rating> _Rating;
		
		private EntityRef<Studio> _Studio;

		private bool serializing;

		public MovieTrailer()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// The database fills this identity key, and AutoSync.OnInsert reads it back into the field
		/// after an insert, so a new trailer keeps the default 0 until it is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MovieTrailerId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]public int MovieTrailerId
		{
			get
			{
				return this._MovieTrailerId;
			}
			set
			{
				// Assigning the value already held returns without raising either event, so the
				// entity is not reported as changed; every column setter below follows this rule.
				if ((this._MovieTrailerId != value))
				{
					// PropertyChanging is raised before the field is overwritten so a tracking
					// listener can record the object's state as it was before the edit.
					this.SendPropertyChanging();
					this._MovieTrailerId = value;
					this.SendPropertyChanged("MovieTrailerId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MovieInfoId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]public System.Nullable<int> MovieInfoId
		{
			get
			{
				return this._MovieInfoId;
			}
			set
			{
				if ((this._MovieInfoId != value))
				{
					this.SendPropertyChanging();
					this._MovieInfoId = value;
					this.SendPropertyChanged("MovieInfoId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(150)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SortTitle", DbType="NVarChar(150)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]public string SortTitle
		{
			get
			{
				return this._SortTitle;
			}
			set
			{
				if ((this._SortTitle != value))
				{
					this.SendPropertyChanging();
					this._SortTitle = value;
					this.SendPropertyChanged("SortTitle");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Runtime", DbType="NVarChar(50)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]public string Runtime
		{
			get
			{
				return this._Runtime;
			}
			set
			{
				if ((this._Runtime != value))
				{
					this.SendPropertyChanging();
					this._Runtime = value;
					this.SendPropertyChanged("Runtime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RatingId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]public System.Nullable<int> RatingId
		{
			get
			{
				return this._RatingId;
			}
			set
			{
				if ((this._RatingId != value))
				{
					// Once the Rating reference has been loaded or assigned, the id can no longer
					// be set on its own, because it would disagree with the referenced Rating; set
					// the Rating property instead, which updates this id itself.
					if (this._Rating.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RatingId = value;
					this.SendPropertyChanged("RatingId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StudioId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]public System.Nullable<int> StudioId
		{
			get
			{
				return this._StudioId;
			}
			set
			{
				if ((this._StudioId != value))
				{
					// Same guard as RatingId: after the Studio reference is loaded or assigned,
					// change the studio through the Studio property, not through the id.
					if (this._Studio.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StudioId = value;
					this.SendPropertyChanged("StudioId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostDate", DbType="DateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]public System.Nullable<System.DateTime> PostDate
		{
			get
			{
				return this._PostDate;
			}
			set
			{
				if ((this._PostDate != value))
				{
					this.SendPropertyChanging();
					this._PostDate = value;
					this.SendPropertyChanged("PostDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReleaseDate", DbType="DateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]public System.Nullable<System.DateTime> ReleaseDate
		{
			get
			{
				return this._ReleaseDate;
			}
			set
			{
				if ((this._ReleaseDate != value))
				{
					this.SendPropertyChanging();
					this._ReleaseDate = value;
					this.SendPropertyChanged("ReleaseDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DirectorPersonId", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]public System.Nullable<int> DirectorPersonId
		{
			get
			{
				return this._DirectorPersonId;
			}
			set
			{
				if ((this._DirectorPersonId != value))
				{
					// Same guard for the director: once the Director reference holds a value, this
					// setter throws, and the id must be changed by assigning Director.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="Text", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PosterLocation", DbType="NVarChar(300)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]public string PosterLocation
		{
			get
			{
				return this._PosterLocation;
			}
			set
			{
				if ((this._PosterLocation != value))
				{
					this.SendPropertyChanging();
					this._PosterLocation = value;
					this.SendPropertyChanged("PosterLocation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MovieFolder", DbType="NVarChar(300)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]public string MovieFolder
		{
			get
			{
				return this._MovieFolder;
			}
			set
			{
				if ((this._MovieFolder != value))
				{
					this.SendPropertyChanging();
					this._MovieFolder = value;
					this.SendPropertyChanged("MovieFolder");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateUpdated", DbType="DateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]public System.Nullable<System.DateTime> DateUpdated
		{
			get
			{
				return this._DateUpdated;
			}
			set
			{
				if ((this._DateUpdated != value))
				{
					this.SendPropertyChanging();
					this._DateUpdated = value;
					this.SendPropertyChanged("DateUpdated");
				}
			}
		}
		
		/// <summary>
		/// Watched maps to a NOT NULL bit column, so it is a plain bool, unlike the nullable id and
		/// date columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Watched", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]public bool Watched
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
		/// The database writes this rowversion on each insert and update; IsVersion makes LINQ to
		/// SQL compare it to detect conflicting edits, and AutoSync.Always reads it back after
		/// every submit, so the other columns, all marked UpdateCheck.Never, take no part in that
		/// check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]public System.Data.Linq.Binary ModifiedTime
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MovieTrailer_MovieTrailer_Genre", Storage="_MovieTrailer_Genres", ThisKey="MovieTrailerId", OtherKey="MovieTrailerId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17, EmitDefaultValue=false)]public EntitySet<MovieTrailer_Genre> MovieTrailer_Genres
		{
			get
			{
				// While serializing, a set that was never loaded or assigned is returned as null,
				// and EmitDefaultValue=false then leaves it out; returning the set itself would
				// let the serializer enumerate it and trigger a deferred database load.
				if ((this.serializing && (this._MovieTrailer_Genres.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._MovieTrailer_Genres;
			}
			set
			{
				// Assign replaces the set's contents with the given items, and the attach and
				// detach callbacks set each child's MovieTrailer reference as items go in and out.
				this._MovieTrailer_Genres.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MovieTrailer_MovieTrailer_Person", Storage="_MovieTrailer_Persons", ThisKey="MovieTrailerId", OtherKey="MovieTrailerId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=18, EmitDefaultValue=false)]public EntitySet<MovieTrailer_Person> MovieTrailer_Persons
		{
			get
			{
				// Same rule as MovieTrailer_Genres: an unloaded set is hidden from the serializer.
				if ((this.serializing && (this._MovieTrailer_Persons.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._MovieTrailer_Persons;
			}
			set
			{
				this._MovieTrailer_Persons.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_MovieTrailer", Storage="_Person", ThisKey="DirectorPersonId", OtherKey="PersonId", IsForeignKey=true)]
		public Person Director
		{
			get
			{
				return this._Person.Entity;
			}
			set
			{
				Person previousValue = this._Person.Entity;
				// The second test lets the first assignment run even when the value equals the
				// current one, for example null on a trailer whose director was never loaded, so
				// the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old director's collection is
						// touched, so if that collection calls back into this setter, the check
						// above finds the value already null and assigned and changes nothing.
						this._Person.Entity = null;
						previousValue.MovieTrailers.Remove(this);
					}
					this._Person.Entity = value;
					if ((value != null))
					{
						// The id is written to the field rather than through DirectorPersonId,
						// because that setter would throw now that the reference holds a value.
						value.MovieTrailers.Add(this);
						this._DirectorPersonId = value.PersonId;
					}
					else
					{
						// With no director the foreign key becomes null, so the trailer is saved
						// with an empty DirectorPersonId column.
						this._DirectorPersonId = default(Nullable<int>);
					}
					// Only one PropertyChanged is raised, named Director; no separate event is
					// raised for DirectorPersonId even though it changed too.
					this.SendPropertyChanged("Director");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Rating_MovieTrailer", Storage="_Rating", ThisKey="RatingId", OtherKey="RatingId", IsForeignKey=true)]
		public Rating Rating
		{
			get
			{
				return this._Rating.Entity;
			}
			set
			{
				Rating previousValue = this._Rating.Entity;
				// Works as the Director setter does: assigning a Rating whose RatingId is 3
				// removes the trailer from its old rating's MovieTrailers, adds it to the new
				// one's and sets RatingId to 3.
				if (((previousValue != value) 
							|| (this._Rating.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Rating.Entity = null;
						previousValue.MovieTrailers.Remove(this);
					}
					this._Rating.Entity = value;
					if ((value != null))
					{
						value.MovieTrailers.Add(this);
						this._RatingId = value.RatingId;
					}
					else
					{
						this._RatingId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Rating");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Studio_MovieTrailer", Storage="_Studio", ThisKey="StudioId", OtherKey="StudioId", IsForeignKey=true)]
		public Studio Studio
		{
			get
			{
				return this._Studio.Entity;
			}
			set
			{
				Studio previousValue = this._Studio.Entity;
				// Same sequence for the studio; assigning null removes the trailer from the old
				// studio's list and sets StudioId to null.
				if (((previousValue != value) 
							|| (this._Studio.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Studio.Entity = null;
						previousValue.MovieTrailers.Remove(this);
					}
					this._Studio.Entity = value;
					if ((value != null))
					{
						value.MovieTrailers.Add(this);
						this._StudioId = value.StudioId;
					}
					else
					{
						this._StudioId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Studio");
				}
			}
		}
		
        /// <summary>
        /// Handler lists behind the two events; null means no one is subscribed.
        /// </summary>
        private PropertyChangingEventHandler propertyChanging;

        private PropertyChangedEventHandler propertyChanged;
		
        public event PropertyChangingEventHandler PropertyChanging {
            // Synchronized locks this instance while Combine or Remove builds and stores the new
            // delegate, so two threads subscribing at once do not lose a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Combine(this.propertyChanging, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Remove(this.propertyChanging, value)));
            }
        }
		
        public event PropertyChangedEventHandler PropertyChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Combine(this.propertyChanged, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Remove(this.propertyChanged, value)));
            }
        }
		
		protected virtual void SendPropertyChanging()
		{
			// The null check is needed because invoking an event with no subscribers would throw a
			// NullReferenceException.
			if ((this.propertyChanging != null))
			{
				this.propertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.propertyChanged != null))
			{
				// A new argument is built for each call because it carries the name of the changed
				// property.
				this.propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the genres set when a child is added; raising PropertyChanging first reports
		/// this trailer as changing, then the child is pointed at this trailer.
		/// </summary>
		private void attach_MovieTrailer_Genres(MovieTrailer_Genre entity)
		{
			this.SendPropertyChanging();
			entity.MovieTrailer = this;
		}
		
		/// <summary>
		/// Called when a child leaves the genres set; the child's MovieTrailer reference is
		/// cleared.
		/// </summary>
		private void detach_MovieTrailer_Genres(MovieTrailer_Genre entity)
		{
			this.SendPropertyChanging();
			entity.MovieTrailer = null;
		}
		
		/// <summary>
		/// Persons counterpart of attach_MovieTrailer_Genres, run when a child joins
		/// MovieTrailer_Persons.
		/// </summary>
		private void attach_MovieTrailer_Persons(MovieTrailer_Person entity)
		{
			this.SendPropertyChanging();
			entity.MovieTrailer = this;
		}
		
		/// <summary>
		/// Persons counterpart of detach_MovieTrailer_Genres, run when a child leaves
		/// MovieTrailer_Persons.
		/// </summary>
		private void detach_MovieTrailer_Persons(MovieTrailer_Person entity)
		{
			this.SendPropertyChanging();
			entity.MovieTrailer = null;
		}

		/// <summary>
		/// Shared by the constructor and OnDeserializing: the serializer creates objects without
		/// running a constructor, so without this call the collections would be null after
		/// deserialization and any access would throw.
		/// </summary>
		private void Initialize()
		{
			this._MovieTrailer_Genres = new EntitySet<MovieTrailer_Genre>(new Action<MovieTrailer_Genre>(this.attach_MovieTrailer_Genres), new Action<MovieTrailer_Genre>(this.detach_MovieTrailer_Genres));
			this._MovieTrailer_Persons = new EntitySet<MovieTrailer_Person>(new Action<MovieTrailer_Person>(this.attach_MovieTrailer_Persons), new Action<MovieTrailer_Person>(this.detach_MovieTrailer_Persons));
			// The references start empty and unassigned, which is what lets the id setters accept
			// values until a reference is loaded or set.
			this._Person = default(EntityRef<Person>);
			this._Rating = default(EntityRef<Rating>);
			this._Studio = default(EntityRef<Studio>);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			// Runs before any member is read in, so the collections exist for the serializer to
			// fill through their setters.
			this.Initialize();
		}

		[OnSerializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			// The collection getters check this flag and hide unloaded sets for the rest of this
			// serialization.
			this.serializing = true;
		}

		[OnSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			// Cleared afterwards so ordinary reads again return the sets and may load them.
			this.serializing = false;
		}
	}
}
