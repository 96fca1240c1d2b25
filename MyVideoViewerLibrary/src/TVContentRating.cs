/*
 * Maps one row of dbo.TVContentRatings for LINQ to SQL tracking and DataContract serialization.
 * Setters notify only on a real change, and an EntitySet of series has callbacks that maintain
 * each series' TVContentRating reference. OnSerializing sets a flag that the Series getter reads,
 * and OnSerialized clears it, so the flag is true only while this object is being written.
 * OnDeserializing recreates the EntitySet because deserialization bypasses the constructor.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// A TV content rating such as TV-14, with the series that carry it.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TVContentRatings")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class TVContentRating : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TVContentRatingId;
		
		private string _Description;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<Series> _Series;
		
		private bool serializing;

		public TVContentRating()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TVContentRatingId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int TVContentRatingId
		{
			get
			{
				return this._TVContentRatingId;
			}
			set
			{
				// Comparing first keeps an assignment of the current value from marking the entity
				// as changed or raising either event.
				if ((this._TVContentRatingId != value))
				{
					this.SendPropertyChanging();
					this._TVContentRatingId = value;
					this.SendPropertyChanged("TVContentRatingId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="VarChar(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TVContentRating_Series", Storage="_Series", ThisKey="TVContentRatingId", OtherKey="TVContentRatingId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]
		public EntitySet<Series> Series
		{
			get
			{
				// Suppose this rating was just read from the database and its series were never
				// touched. HasLoadedOrAssignedValues is then false, so during serialization this
				// returns null and the Series member is omitted. Once the series have been
				// enumerated, the full set is written.
				if (serializing && !_Series.HasLoadedOrAssignedValues) return null;
				return this._Series;
			}
			set
			{
				// Assign replaces the set's contents with the given series, so the detach and
				// attach callbacks run for the series removed and added.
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
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_Series(Series entity)
		{
			this.SendPropertyChanging();
			entity.TVContentRating = this;
		}
		
		/// <summary>
		/// Raises this rating's changing notification, then clears the removed series' reference to
		/// this rating.
		/// </summary>
		private void detach_Series(Series entity)
		{
			this.SendPropertyChanging();
			entity.TVContentRating = null;
		}
		
		/// <summary>
		/// Used by both the constructor and OnDeserializing, so the callbacks are wired the same
		/// way however the object was created.
		/// </summary>
		private void Initialize()
		{
			this._Series = new EntitySet<Series>(new Action<Series>(this.attach_Series), new Action<Series>(this.detach_Series));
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
	}
}
