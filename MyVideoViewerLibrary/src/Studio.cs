/*
 * Maps one row of dbo.Studios to an object that LINQ to SQL can track and that
 * DataContractSerializer can send. Each column setter raises PropertyChanging before storing a new
 * value and PropertyChanged after it, and does neither when the value is unchanged. The trailer
 * collection is an EntitySet whose attach and detach callbacks set each trailer's Studio
 * back-reference, so adding or removing a trailer updates both ends. The serialization callbacks
 * toggle a flag that keeps an unloaded trailer set out of the serialized output.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// A studio of movie trailers. Movies is not mapped: the movie sources use it to group their
	/// movies in memory.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Studios")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Studio : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every changing notification, so
		/// no new args object is allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StudioId;
		
		private string _Name;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<MovieTrailer> _MovieTrailers;
		
		private bool serializing;

		public Studio()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// The identity value is produced by the database; AutoSync.OnInsert copies it back into
		/// this property after the insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StudioId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int StudioId
		{
			get
			{
				return this._StudioId;
			}
			set
			{
				if ((this._StudioId != value))
				{
					this.SendPropertyChanging();
					this._StudioId = value;
					this.SendPropertyChanged("StudioId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(100) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		/// <summary>
		/// This rowversion column is the version column. The database changes it on every write,
		/// AutoSync.Always reads it back after each insert and update, and LINQ to SQL compares it
		/// to detect concurrent edits, which is why the other columns use UpdateCheck.Never.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Studio_MovieTrailer", Storage="_MovieTrailers", ThisKey="StudioId", OtherKey="StudioId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]
		public EntitySet<MovieTrailer> MovieTrailers
		{
			get
			{
				// While serializing, a set that was never loaded or assigned gives null.
				// EmitDefaultValue=false then leaves the member out, instead of enumerating the
				// set and so loading it from the database.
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
		
		/// <summary>
		/// Raises this studio's changing notification, then points the added trailer at this
		/// studio.
		/// </summary>
		private void attach_MovieTrailers(MovieTrailer entity)
		{
			this.SendPropertyChanging();
			entity.Studio = this;
		}
		
		private void detach_MovieTrailers(MovieTrailer entity)
		{
			this.SendPropertyChanging();
			entity.Studio = null;
		}
		
		private void Initialize()
		{
			this._MovieTrailers = new EntitySet<MovieTrailer>(new Action<MovieTrailer>(this.attach_MovieTrailers), new Action<MovieTrailer>(this.detach_MovieTrailers));
		}

		/// <summary>
		/// DataContractSerializer does not run the constructor, so without this the EntitySet would
		/// stay null and the MovieTrailers setter would throw.
		/// </summary>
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
		/// Has no DataMember attribute, so it is left out when the studio is serialized.
		/// </summary>
		public System.Collections.Generic.List<Movie> Movies { get; set; }
	}
}
