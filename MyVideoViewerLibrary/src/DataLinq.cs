/*
 * LINQ to SQL entity classes for a status lookup table, a colour table and an episode–person link
 * table, also marked for DataContract serialization. Each property setter raises PropertyChanging
 * before writing its field and PropertyChanged after, which lets a DataContext track edits. Child
 * collections are EntitySets whose attach and detach callbacks set the child's back-reference. A
 * serializing flag set by the serializer's callbacks keeps unloaded collections out of the output,
 * and OnDeserializing rebuilds association fields because constructors do not run then.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.Serialization;
using System;

namespace MyVideoViewerLibrary {
	/// <summary>
	/// Maps one row of dbo.TVStatus and owns the collection of Series rows that share its
	/// TVStatusId.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TVStatus")]
	public class TVStatus : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private int _TVStatusId;
		
		private string _Description;
		
		/// <summary>
		/// Row version written by the database; it is the only column used for concurrency checks,
		/// since every other column has UpdateCheck.Never.
		/// </summary>
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<Series> _Series;
		
    /// <summary>
    /// Shared by all instances: PropertyChanging is always raised with an empty property name, so
    /// listeners learn that something is changing, not which property.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    /// <summary>
    /// True only between OnSerializing and OnSerialized; the Series getter reads it to hide a
    /// collection that has not been loaded.
    /// </summary>
    bool serializing = false;

    /// <summary>
    /// Initialize must run before any use of Series, because the getter and setter dereference the
    /// EntitySet without a null check.
    /// </summary>
    public TVStatus()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// The identity is produced on insert, and AutoSync.OnInsert copies it back into this field
		/// after SubmitChanges.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TVStatusId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 1)]
		public int TVStatusId
		{
			get
			{
				return this._TVStatusId;
			}
			set
			{
				// The comparison stops events when the same value is assigned again, so re-setting
				// an unchanged value does not mark the entity as modified.
				if ((this._TVStatusId != value))
				{
          // Changing is raised before the field is written so a listener can still read the old
          // value.
          this.SendPropertyChanging();
					this._TVStatusId = value;
          this.SendPropertyChanged("TVStatusId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="VarChar(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 2)]
		public string Description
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 3)]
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
		/// One-to-many link: Series rows whose TVStatusId equals this row's TVStatusId.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TVStatus_Series", Storage="_Series", ThisKey="TVStatusId", OtherKey="TVStatusId")]
		[DataMember(Order = 4, EmitDefaultValue = false)]
		public EntitySet<Series> Series
		{
			get
			{
        // During serialization an unloaded set returns null rather than being enumerated, which
        // would trigger a deferred database load; with EmitDefaultValue=false the null member is
        // then left out of the output.
        if (
          (this.serializing
                    && (this._Series.HasLoadedOrAssignedValues == false)))
        {
          return null;
        }
        return this._Series;
			}
			set
			{
				// Assign replaces the set's contents, and the attach and detach callbacks run for
				// the entities added or removed.
				this._Series.Assign(value);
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

    /// <summary>
    /// A new args object is created per call because each one carries the changed property's name.
    /// </summary>
    protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a Series is added to the set; it sets that child's TVStatus to this row so
		/// both sides of the link agree.
		/// </summary>
		private void attach_Series(Series entity)
		{
			this.SendPropertyChanging();
			entity.TVStatus = this;
		}
		
		private void detach_Series(Series entity)
		{
			this.SendPropertyChanging();
			entity.TVStatus = null;
		}

    private void Initialize() {
      // The two callbacks tie every add or remove on the set to an update of the child's TVStatus
      // reference.
      this._Series = new EntitySet<Series>(new Action<Series>(this.attach_Series), new Action<Series>(this.detach_Series));
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    public void OnDeserializing(StreamingContext context) {
      // DataContractSerializer creates the object without calling the constructor, so without this
      // call _Series would be null after deserializing.
      Initialize();
    }

    [global::System.Runtime.Serialization.OnSerializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnSerializing(StreamingContext context) {
      // Set before members are read, so the Series getter sees it during the write.
      this.serializing = true;
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Runtime.Serialization.OnSerializedAttribute()]
    public void OnSerialized(StreamingContext context) {
      // Cleared afterwards so normal reads again return the set and may load it lazily.
      this.serializing = false;
    }
	}

	/// <summary>
	/// Maps one row of dbo.Colors; Red, Green and Blue are stored as plain ints, and the setters
	/// apply no range checks.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Colors")]
	public class Color : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private int _ColorId;
		
		private string _ColorValue;
		
		private int _Red;
		
		private int _Green;
		
		private int _Blue;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		/// <summary>
		/// Banner_Color rows that reference this colour through ColorId; like Series above, this is
		/// hidden during serialization when not loaded.
		/// </summary>
		private EntitySet<Banner_Color> _Banner_Colors;
		
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    bool serializing = false;


    public Color()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ColorId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 1)]
		public int ColorId
		{
			get
			{
				return this._ColorId;
			}
			set
			{
				if ((this._ColorId != value))
				{
          this.SendPropertyChanging();
					this._ColorId = value;
          this.SendPropertyChanged("ColorId");
				}
			}
		}
		
		/// <summary>
		/// The setter does not check length; a value longer than 11 characters passes here and is
		/// only rejected by the VarChar(11) column when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ColorValue", DbType="VarChar(11) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 2)]
		public string ColorValue
		{
			get
			{
				return this._ColorValue;
			}
			set
			{
				if ((this._ColorValue != value))
				{
          this.SendPropertyChanging();
					this._ColorValue = value;
          this.SendPropertyChanged("ColorValue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Red", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 3)]
		public int Red
		{
			get
			{
				return this._Red;
			}
			set
			{
				if ((this._Red != value))
				{
          this.SendPropertyChanging();
					this._Red = value;
          this.SendPropertyChanged("Red");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Green", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 4)]
		public int Green
		{
			get
			{
				return this._Green;
			}
			set
			{
				if ((this._Green != value))
				{
          this.SendPropertyChanging();
					this._Green = value;
          this.SendPropertyChanged("Green");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Blue", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 5)]
		public int Blue
		{
			get
			{
				return this._Blue;
			}
			set
			{
				if ((this._Blue != value))
				{
          this.SendPropertyChanging();
					this._Blue = value;
          this.SendPropertyChanged("Blue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 6)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Color_Banner_Color", Storage="_Banner_Colors", ThisKey="ColorId", OtherKey="ColorId")]
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public EntitySet<Banner_Color> Banner_Colors
		{
			get
			{
        // Same rule as for Series: an unloaded set gives null while serializing, so the serializer
        // never starts a query.
        if (
          (this.serializing
                    && (this._Banner_Colors.HasLoadedOrAssignedValues == false)))
        {
          return null;
        }
        return this._Banner_Colors;
			}
			set
			{
				this._Banner_Colors.Assign(value);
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
		/// Keeps the Banner_Color's Color reference equal to the colour whose set it was added to;
		/// detach below sets it to null.
		/// </summary>
		private void attach_Banner_Colors(Banner_Color entity)
		{
			this.SendPropertyChanging();
			entity.Color = this;
		}
		
		private void detach_Banner_Colors(Banner_Color entity)
		{
			this.SendPropertyChanging();
			entity.Color = null;
		}

    private void Initialize() {
      this._Banner_Colors = new EntitySet<Banner_Color>(new Action<Banner_Color>(this.attach_Banner_Colors), new Action<Banner_Color>(this.detach_Banner_Colors));
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    public void OnDeserializing(StreamingContext context) {
      // Recreates the EntitySet and its callbacks, which the serializer skips along with the
      // constructor.
      Initialize();
    }

    [global::System.Runtime.Serialization.OnSerializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnSerializing(StreamingContext context) {
      this.serializing = true;
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Runtime.Serialization.OnSerializedAttribute()]
    public void OnSerialized(StreamingContext context) {
      this.serializing = false;
    }
	}

	/// <summary>
	/// Maps the link table whose primary key is the pair EpisodeId plus PersonId; the Episode and
	/// Person references carry no DataMember, so only the two ids and the version are serialized.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Episode_Person")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Episode_Person : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private int _EpisodeId;
		
		private int _PersonId;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntityRef<Episode> _Episode;
		
		private EntityRef<Person> _Person;
		
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    public Episode_Person()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Part of the composite key, so it is not generated by the database and must be set
		/// directly or through the Episode reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EpisodeId", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 1)]
		public int EpisodeId
		{
			get
			{
				return this._EpisodeId;
			}
			set
			{
				if ((this._EpisodeId != value))
				{
          // Once the Episode reference is loaded or assigned, the id may only change by setting
          // Episode; changing the raw id would let the id and the reference disagree, so it
          // throws.
          if (this._Episode.HasLoadedOrAssignedValue)
          {
            throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
          }
          this.SendPropertyChanging();
					this._EpisodeId = value;
          this.SendPropertyChanged("EpisodeId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonId", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 2)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order = 3)]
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
		/// Foreign-key side of the link; setting it updates _EpisodeId and the collection of both
		/// the old and the new Episode.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Episode_Episode_Person", Storage="_Episode", ThisKey="EpisodeId", OtherKey="EpisodeId", IsForeignKey=true)]
		public Episode Episode
		{
			get
			{
				return this._Episode.Entity;
			}
			set
			{
				Episode previousValue = this._Episode.Entity;
				// The HasLoadedOrAssignedValue test lets the first assignment proceed even when
				// the value equals the current entity, for example null on a fresh object.
				if (((previousValue != value) 
							|| (this._Episode.HasLoadedOrAssignedValue == false)))
				{
          this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if removal calls back into
						// this setter it sees no previous entity and does nothing further.
						this._Episode.Entity = null;
						previousValue.Episode_Persons.Remove(this);
					}
					this._Episode.Entity = value;
					if ((value != null))
					{
						// After Entity is set to value, a call back into this setter from Add
						// finds the same value already assigned and returns at once.
						value.Episode_Persons.Add(this);
						this._EpisodeId = value.EpisodeId;
					}
					else
					{
						// Clearing the reference sets the key to 0, so a row detached this way
						// keeps EpisodeId 0 until a new Episode is assigned.
						this._EpisodeId = default(int);
					}
          this.SendPropertyChanged("Episode");
				}
			}
		}
		
		/// <summary>
		/// Mirrors the Episode property for the PersonId half of the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_Episode_Person", Storage="_Person", ThisKey="PersonId", OtherKey="PersonId", IsForeignKey=true)]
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
						// As with Episode, the old Person's collection is updated only after this
						// side's reference has been cleared.
						previousValue.Episode_Persons.Remove(this);
					}
					this._Person.Entity = value;
					if ((value != null))
					{
						value.Episode_Persons.Add(this);
						this._PersonId = value.PersonId;
					}
					else
					{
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

    /// <summary>
    /// Resets both references to unloaded, so the key setters accept new ids until a reference is
    /// assigned.
    /// </summary>
    private void Initialize() {
      this._Episode = default(EntityRef<Episode>);
      this._Person = default(EntityRef<Person>);
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    public void OnDeserializing(StreamingContext context) {
      // Only the references need resetting here; there are no collections to rebuild.
      Initialize();
    }
	}
}
