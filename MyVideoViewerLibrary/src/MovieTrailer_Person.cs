/*
 * Maps one row of dbo.MovieTrailer_Person for LINQ to SQL and data contract serialization. The row
 * links a movie trailer to a person through a composite primary key made of both ids. Assigning
 * MovieTrailer or Person moves this row between the MovieTrailer_Persons collections on the old
 * and new targets and copies the target's id into the key field. Once a reference is loaded or
 * assigned, its key can no longer be set directly. ModifiedTime is a database rowversion used for
 * concurrency, and only the keys and the version are data members.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MovieTrailer_Person")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class MovieTrailer_Person : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused for every PropertyChanging event; the property name stays empty.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _MovieTrailerId;
		
		private int _PersonId;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntityRef<MovieTrailer> _MovieTrailer;
		
		private EntityRef<Person> _Person;
    
		public MovieTrailer_Person()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// One half of the composite key; the database does not generate it.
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
					// Throws ForeignKeyReferenceAlreadyHasValueException if MovieTrailer has been
					// loaded or assigned, because the id then has to come from that entity.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonId", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public int PersonId
		{
			get
			{
				return this._PersonId;
			}
			set
			{
				if ((this._PersonId != value))
				{
					// PersonId follows the same rule against the Person reference; setting an
					// equal value skips this check.
					if (this._Person.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PersonId = value;
					this.SendPropertyChanged("PersonId");
				}
			}
		}
		
		/// <summary>
		/// Rowversion filled by the database and refreshed after each insert and update
		/// (AutoSync.Always); it is never a key.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MovieTrailer_MovieTrailer_Person", Storage="_MovieTrailer", ThisKey="MovieTrailerId", OtherKey="MovieTrailerId", IsForeignKey=true)]
		public MovieTrailer MovieTrailer
		{
			get
			{
				return this._MovieTrailer.Entity;
			}
			set
			{
				MovieTrailer previousValue = this._MovieTrailer.Entity;
				// Proceeds when the target changes or on the first assignment, so assigning null
				// to a never-loaded reference still resets MovieTrailerId to 0.
				if (((previousValue != value) 
							|| (this._MovieTrailer.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Detaches this side first, then removes the row from the old trailer's
						// collection.
						this._MovieTrailer.Entity = null;
						previousValue.MovieTrailer_Persons.Remove(this);
					}
					this._MovieTrailer.Entity = value;
					if ((value != null))
					{
						value.MovieTrailer_Persons.Add(this);
						// Sets the field directly, because the MovieTrailerId setter would throw
						// now that the reference holds a value.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_MovieTrailer_Person", Storage="_Person", ThisKey="PersonId", OtherKey="PersonId", IsForeignKey=true)]
		public Person Person
		{
			get
			{
				return this._Person.Entity;
			}
			set
			{
				Person previousValue = this._Person.Entity;
				// A reassignment to the same, already assigned person is ignored and raises no
				// events.
				if (((previousValue != value) 
							|| (this._Person.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Person.Entity = null;
						previousValue.MovieTrailer_Persons.Remove(this);
					}
					this._Person.Entity = value;
					if ((value != null))
					{
						value.MovieTrailer_Persons.Add(this);
						// Copies the person's current PersonId. An id assigned later is not copied
						// into this field.
						this._PersonId = value.PersonId;
					}
					else
					{
						// A null person leaves the key at 0.
						this._PersonId = default(int);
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
				this.PropertyChanging(this, MovieTrailer_Person.emptyChangingEventArgs);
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
		/// Leaves both references empty and unloaded. Called by the constructor and, because
		/// deserialization skips constructors, by OnDeserializing.
		/// </summary>
		private void Initialize()
		{
			this._MovieTrailer = default(EntityRef<MovieTrailer>);
			this._Person = default(EntityRef<Person>);
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		         {
			 Initialize();
		         }
	}
}
