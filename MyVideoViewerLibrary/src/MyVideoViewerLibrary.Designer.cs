#pragma warning disable 1591

namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System;

	/// <summary>
	/// Persons linked to Episodes, Movie Trailers and Series.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Persons")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Person : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _PersonId;
		
		private string _PersonName;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<Episode_Person> _Episode_Persons;
		
		private EntitySet<Episode> _Episodes;
		
		private EntitySet<MovieTrailer_Person> _MovieTrailer_Persons;
		
		private EntitySet<MovieTrailer> _MovieTrailers;
		
		private EntitySet<Series_Person> _Series_Persons;
		private bool serializing;

		public Person()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._PersonId = value;
					this.SendPropertyChanged("PersonId");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonName", DbType="NVarChar(75) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string PersonName
		{
			get
			{
				return this._PersonName;
			}
			set
			{
				if ((this._PersonName != value))
				{
					this.SendPropertyChanging();
					this._PersonName = value;
					this.SendPropertyChanged("PersonName");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_Episode_Person", Storage="_Episode_Persons", ThisKey="PersonId", OtherKey="PersonId")]
		public EntitySet<Episode_Person> Episode_Persons
		{
			get
			{
				if (serializing && !_Episode_Persons.HasLoadedOrAssignedValues) return null;
				return this._Episode_Persons;
			}
			set
			{
				this._Episode_Persons.Assign(value);
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_Episode", Storage="_Episodes", ThisKey="PersonId", OtherKey="DirectorPersonId")]
		public EntitySet<Episode> Episodes
		{
			get
			{
				if (serializing && !_Episodes.HasLoadedOrAssignedValues) return null;
				return this._Episodes;
			}
			set
			{
				this._Episodes.Assign(value);
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_MovieTrailer_Person", Storage="_MovieTrailer_Persons", ThisKey="PersonId", OtherKey="PersonId")]
		public EntitySet<MovieTrailer_Person> MovieTrailer_Persons
		{
			get
			{
				if (serializing && !_MovieTrailer_Persons.HasLoadedOrAssignedValues) return null;
				return this._MovieTrailer_Persons;
			}
			set
			{
				this._MovieTrailer_Persons.Assign(value);
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_MovieTrailer", Storage="_MovieTrailers", ThisKey="PersonId", OtherKey="DirectorPersonId")]
		public EntitySet<MovieTrailer> MovieTrailers
		{
			get
			{
				if (serializing && !_MovieTrailers.HasLoadedOrAssignedValues) return null;
				return this._MovieTrailers;
			}
			set
			{
				this._MovieTrailers.Assign(value);
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Person_Series_Person", Storage="_Series_Persons", ThisKey="PersonId", OtherKey="PersonId")]
		public EntitySet<Series_Person> Series_Persons
		{
			get
			{
				if (serializing && !_Series_Persons.HasLoadedOrAssignedValues) return null;
				return this._Series_Persons;
			}
			set
			{
				this._Series_Persons.Assign(value);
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

		private void attach_Episode_Persons(Episode_Person entity)
		{
			this.SendPropertyChanging();
			entity.Person = this;
		}
		
		private void detach_Episode_Persons(Episode_Person entity)
		{
			this.SendPropertyChanging();
			entity.Person = null;
		}
		
		private void attach_Episodes(Episode entity)
		{
			this.SendPropertyChanging();
			entity.Person = this;
		}
		
		private void detach_Episodes(Episode entity)
		{
			this.SendPropertyChanging();
			entity.Person = null;
		}
		
		private void attach_MovieTrailer_Persons(MovieTrailer_Person entity)
		{
			this.SendPropertyChanging();
			entity.Person = this;
		}
		
		private void detach_MovieTrailer_Persons(MovieTrailer_Person entity)
		{
			this.SendPropertyChanging();
			entity.Person = null;
		}
		
		private void attach_MovieTrailers(MovieTrailer entity)
		{
			this.SendPropertyChanging();
			entity.Director = this;
		}
		
		private void detach_MovieTrailers(MovieTrailer entity)
		{
			this.SendPropertyChanging();
			entity.Director = null;
		}
		
		private void attach_Series_Persons(Series_Person entity)
		{
			this.SendPropertyChanging();
			entity.Person = this;
		}
		
		private void detach_Series_Persons(Series_Person entity)
		{
			this.SendPropertyChanging();
			entity.Person = null;
		}
		
		private void Initialize()
		{
			this._Episode_Persons = new EntitySet<Episode_Person>(new Action<Episode_Person>(this.attach_Episode_Persons), new Action<Episode_Person>(this.detach_Episode_Persons));
			this._Episodes = new EntitySet<Episode>(new Action<Episode>(this.attach_Episodes), new Action<Episode>(this.detach_Episodes));
			this._MovieTrailer_Persons = new EntitySet<MovieTrailer_Person>(new Action<MovieTrailer_Person>(this.attach_MovieTrailer_Persons), new Action<MovieTrailer_Person>(this.detach_MovieTrailer_Persons));
			this._MovieTrailers = new EntitySet<MovieTrailer>(new Action<MovieTrailer>(this.attach_MovieTrailers), new Action<MovieTrailer>(this.detach_MovieTrailers));
			this._Series_Persons = new EntitySet<Series_Person>(new Action<Series_Person>(this.attach_Series_Persons), new Action<Series_Person>(this.detach_Series_Persons));
		}

		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			this.serializing = true;
		}
		
		[global::System.Runtime.Serialization.OnSerialized()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			this.serializing = false;
		}
	}

	/// <summary>
	/// Ratings that can be given to movie trailers.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Ratings")]
	public class Rating : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _RatingId;
		
		private string _RatingDesc;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<MovieTrailer> _MovieTrailers;

		private bool serializing;

		public Rating()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RatingId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int RatingId
		{
			get
			{
				return this._RatingId;
			}
			set
			{
				if ((this._RatingId != value))
				{
					this.SendPropertyChanging();
					this._RatingId = value;
					this.SendPropertyChanged("RatingId");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RatingDesc", DbType="NVarChar(20) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string RatingDesc
		{
			get
			{
				return this._RatingDesc;
			}
			set
			{
				if ((this._RatingDesc != value))
				{
					this.SendPropertyChanging();
					this._RatingDesc = value;
					this.SendPropertyChanged("RatingDesc");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Rating_MovieTrailer", Storage="_MovieTrailers", ThisKey="RatingId", OtherKey="RatingId")]
		public EntitySet<MovieTrailer> MovieTrailers
		{
			get
			{
				if (serializing && !_MovieTrailers.HasLoadedOrAssignedValues) return null;
				return this._MovieTrailers;
			}
			set
			{
				this._MovieTrailers.Assign(value);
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

		private void attach_MovieTrailers(MovieTrailer entity)
		{
			this.SendPropertyChanging();
			entity.Rating = this;
		}
		
		private void detach_MovieTrailers(MovieTrailer entity)
		{
			this.SendPropertyChanging();
			entity.Rating = null;
		}
		
		private void Initialize()
		{
			this._MovieTrailers = new EntitySet<MovieTrailer>(new Action<MovieTrailer>(this.attach_MovieTrailers), new Action<MovieTrailer>(this.detach_MovieTrailers));
		}

		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			this.serializing = true;
		}
		
		[global::System.Runtime.Serialization.OnSerialized()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			this.serializing = false;
		}
	}
}
#pragma warning restore 1591
