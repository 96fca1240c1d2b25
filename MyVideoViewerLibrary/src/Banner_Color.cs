/*
 * Maps one row of dbo.Banner_Color, the link between a banner and a colour, for LINQ to SQL change
 * tracking and DataContract serialization. BannerId and ColorId together form the key, and each is
 * also a foreign key. Either id can be set directly only until its matching Banner or Color
 * reference is loaded or assigned; after that, the reference setter owns it. The Banner setter
 * works with Banner's Banner_Colors set and its callbacks, so changing either side leaves both in
 * agreement. Initialize runs from the constructor and from OnDeserializing, so the two references
 * start empty on either path.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Link row between one banner and one of its colours; the pair of ids is the key.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Banner_Color")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Banner_Color : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _BannerId;
		
		private int _ColorId;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntityRef<Banner> _Banner;
		
		private EntityRef<Color> _Color;
		
		public Banner_Color()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Neither key column is database-generated, so both ids must be set, either directly or
		/// through the references, before the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerId", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int BannerId
		{
			get
			{
				return this._BannerId;
			}
			set
			{
				if ((this._BannerId != value))
				{
					// Throws once Banner is loaded or assigned, so the key cannot drift away from
					// the referenced banner.
					if (this._Banner.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._BannerId = value;
					this.SendPropertyChanged("BannerId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ColorId", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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
					if (this._Color.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ColorId = value;
					this.SendPropertyChanged("ColorId");
				}
			}
		}
		
		/// <summary>
		/// This row version alone drives the concurrency check, and it is reloaded after every
		/// insert and update.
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
		
		/// <summary>
		/// Neither reference is a DataMember, so serialization carries only the two ids and the row
		/// version.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Banner_Banner_Color", Storage="_Banner", ThisKey="BannerId", OtherKey="BannerId", IsForeignKey=true)]
		public Banner Banner
		{
			get
			{
				return this._Banner.Entity;
			}
			set
			{
				Banner previousValue = this._Banner.Entity;
				if (((previousValue != value) 
							|| (this._Banner.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing first matters here. Remove on Banner_Colors runs Banner's
						// detach_Banner_Colors, which sets this Banner to null again. At that
						// point previousValue and value are both null and the reference counts as
						// assigned, so the nested call does nothing.
						this._Banner.Entity = null;
						previousValue.Banner_Colors.Remove(this);
					}
					// Stored before Add for the same reason: Add runs attach_Banner_Colors, which
					// assigns this banner again, finds it equal and already assigned, and stops.
					this._Banner.Entity = value;
					if ((value != null))
					{
						value.Banner_Colors.Add(this);
						this._BannerId = value.BannerId;
					}
					else
					{
						// BannerId is NOT NULL, so detaching from a banner sets it to 0.
						this._BannerId = default(int);
					}
					this.SendPropertyChanged("Banner");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Color_Banner_Color", Storage="_Color", ThisKey="ColorId", OtherKey="ColorId", IsForeignKey=true)]
		public Color Color
		{
			get
			{
				return this._Color.Entity;
			}
			set
			{
				Color previousValue = this._Color.Entity;
				if (((previousValue != value) 
							|| (this._Color.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Color.Entity = null;
						previousValue.Banner_Colors.Remove(this);
					}
					this._Color.Entity = value;
					if ((value != null))
					{
						value.Banner_Colors.Add(this);
						this._ColorId = value.ColorId;
					}
					else
					{
						// ColorId is NOT NULL as well, so clearing Color sets it to 0.
						this._ColorId = default(int);
					}
					this.SendPropertyChanged("Color");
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
			// DataContract deserialization skips the constructor, so this call resets both
			// references to empty.
			this._Banner = default(EntityRef<Banner>);
			this._Color = default(EntityRef<Color>);
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}
	}
}
