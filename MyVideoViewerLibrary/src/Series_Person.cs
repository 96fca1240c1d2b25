/*
 * Maps a row of the Series_Person table, which ties one person to one series as an actor with a
 * role, a sort order and two image strings. It has its own identity key, so nothing in the mapping
 * stops the same person from appearing in a series more than once. SeriesId and PersonId each pair
 * with an entity reference and keep it in step: setting Series or Person moves the row between the
 * owners' Series_Persons collections and copies the key. Setting either id directly throws once
 * its reference is loaded or assigned. Column setters raise PropertyChanging before and
 * PropertyChanged after a real change.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// An actor of a series: the role, the sort order and the image, both as TheTVDB names it
	/// (Image) and as saved in the series folder (ImageLocation).
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Series_Person")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Series_Person : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Series_PersonId;
		
		private int _SeriesId;
		
		private int _PersonId;
		
		private System.Nullable<int> _TVDBId;
		
		private string _Role;
		
		private System.Nullable<int> _SortOrder;
		
		private string _Image;
		
		private string _ImageLocation;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntityRef<Series> _Series;
		
		private EntityRef<Person> _Person;
		
		public Series_Person()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Identity key assigned by the database and copied back after insert; it reads 0 on a row
		/// that has not been saved.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Series_PersonId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int Series_PersonId
		{
			get
			{
				return this._Series_PersonId;
			}
			set
			{
				if ((this._Series_PersonId != value))
				{
					this.SendPropertyChanging();
					this._Series_PersonId = value;
					this.SendPropertyChanged("Series_PersonId");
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
					// Once Series is loaded or assigned, this id can change only through Series; a
					// direct change throws.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonId", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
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
					// Same rule for PersonId once a Person is loaded or assigned.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Role", DbType="NVarChar(250)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string Role
		{
			get
			{
				return this._Role;
			}
			set
			{
				if ((this._Role != value))
				{
					this.SendPropertyChanging();
					this._Role = value;
					this.SendPropertyChanged("Role");
				}
			}
		}
		
		/// <summary>
		/// Nullable, so a row can have no sort order; code that orders actors must handle null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SortOrder", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public System.Nullable<int> SortOrder
		{
			get
			{
				return this._SortOrder;
			}
			set
			{
				if ((this._SortOrder != value))
				{
					this.SendPropertyChanging();
					this._SortOrder = value;
					this.SendPropertyChanged("SortOrder");
				}
			}
		}
		
		/// <summary>
		/// Stored as VarChar(350), which holds only non-Unicode text, while ImageLocation is
		/// NVarChar(500) and keeps Unicode characters in folder paths.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Image", DbType="VarChar(350)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public string Image
		{
			get
			{
				return this._Image;
			}
			set
			{
				if ((this._Image != value))
				{
					this.SendPropertyChanging();
					this._Image = value;
					this.SendPropertyChanged("Image");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageLocation", DbType="NVarChar(500)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public string ImageLocation
		{
			get
			{
				return this._ImageLocation;
			}
			set
			{
				if ((this._ImageLocation != value))
				{
					this.SendPropertyChanging();
					this._ImageLocation = value;
					this.SendPropertyChanged("ImageLocation");
				}
			}
		}
		
		/// <summary>
		/// Row version refreshed from the database after every insert and update; it carries the
		/// concurrency check for the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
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
		/// Neither association is a data member, so a serialized row carries only SeriesId and
		/// PersonId.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Series_Series_Person", Storage="_Series", ThisKey="SeriesId", OtherKey="SeriesId", IsForeignKey=true)]
		public Series Series
		{
			get
			{
				return this._Series.Entity;
			}
			set
			{
				Series previousValue = this._Series.Entity;
				// The second test lets a first assignment through even if the value matches, e.g.
				// null on a new row, so the reference is marked assigned.
				if (((previousValue != value) 
							|| (this._Series.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if the old series' collection
						// sets Series back to null during removal, this setter finds no change and
						// stops.
						this._Series.Entity = null;
						previousValue.Series_Persons.Remove(this);
					}
					this._Series.Entity = value;
					if ((value != null))
					{
						value.Series_Persons.Add(this);
						// Writes the field, not the SeriesId property, which would throw now that
						// a series is assigned.
						this._SeriesId = value.SeriesId;
					}
					else
					{
						// Clearing the series leaves SeriesId at 0, e.g. a row moved out of series
						// 12 reads 0 until it is given another series.
						this._SeriesId = default(int);
					}
					this.SendPropertyChanged("Series");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_Series_Person", Storage="_Person", ThisKey="PersonId", OtherKey="PersonId", IsForeignKey=true)]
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
					// The same steps as for Series: clear the old person's link, attach to the new
					// person's Series_Persons and copy PersonId.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Person.Entity = null;
						previousValue.Series_Persons.Remove(this);
					}
					this._Person.Entity = value;
					if ((value != null))
					{
						value.Series_Persons.Add(this);
						// Uses the field because the PersonId property would throw once a person
						// is assigned.
						this._PersonId = value.PersonId;
					}
					else
					{
						// Without a person the key falls back to 0.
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
			// Both references start empty and unassigned, so a new row can take ids directly
			// before any entity is set.
			this._Series = default(EntityRef<Series>);
			this._Person = default(EntityRef<Person>);
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			// Deserialization does not run the constructor, so the references are reset here
			// before the data members are filled in.
			Initialize();
		}
	}
}
