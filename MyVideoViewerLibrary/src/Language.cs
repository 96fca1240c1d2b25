/*
 * Maps one row of the dbo.Languages table for LINQ to SQL and lets it be sent as a data contract.
 * Every property write that changes a value raises PropertyChanging and then PropertyChanged, so a
 * tracking DataContext and bound UI can follow edits. The banner, episode and series collections
 * are EntitySets built in Initialize with attach and detach callbacks, which set or clear each
 * child's Language reference. Between OnSerializing and OnSerialized the collection getters return
 * null for any set that was never loaded or assigned. OnDeserializing rebuilds the sets, because a
 * data contract deserializer does not run the constructor.
 */
namespace MyVideoViewerLibrary
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Languages")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Language : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name: SendPropertyChanging always passes it,
		/// so listeners learn that something will change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _LanguageId;
		
		private string _Name;
		
		private string _Abbreviation;
		
		private System.Nullable<int> _TVDBId;
		
		private System.Data.Linq.Binary _UpdateTimeStamp;
		
		private EntitySet<Banner> _Banners;
		
		private EntitySet<Episode> _Episodes;
		
		private EntitySet<Series> _Series;

		/// <summary>
		/// True only between OnSerializing and OnSerialized; the three collection getters read it
		/// to avoid handing unloaded sets to the serializer.
		/// </summary>
		private bool serializing;
    
		public Language()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Identity primary key: the database assigns it, and AutoSync.OnInsert reads it back into
		/// this field after the insert is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LanguageId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int LanguageId
		{
			get
			{
				return this._LanguageId;
			}
			set
			{
				// Equal values are ignored, so assigning the current value raises no events and
				// marks nothing as changed.
				if ((this._LanguageId != value))
				{
					this.SendPropertyChanging();
					this._LanguageId = value;
					this.SendPropertyChanged("LanguageId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(50)", UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation", DbType="NChar(2)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string Abbreviation
		{
			get
			{
				return this._Abbreviation;
			}
			set
			{
				if ((this._Abbreviation != value))
				{
					this.SendPropertyChanging();
					this._Abbreviation = value;
					this.SendPropertyChanged("Abbreviation");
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
		
		/// <summary>
		/// Rowversion column used as the concurrency token (IsVersion); the database generates it
		/// and AutoSync.Always refreshes it after every insert and update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UpdateTimeStamp", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public System.Data.Linq.Binary UpdateTimeStamp
		{
			get
			{
				return this._UpdateTimeStamp;
			}
			set
			{
				if ((this._UpdateTimeStamp != value))
				{
					this.SendPropertyChanging();
					this._UpdateTimeStamp = value;
					this.SendPropertyChanged("UpdateTimeStamp");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Language_Banner", Storage="_Banners", ThisKey="LanguageId", OtherKey="LanguageId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6,EmitDefaultValue=false)]
		public EntitySet<Banner> Banners
		{
			get
			{
				// During serialization, a never-enumerated Banners returns null here instead of
				// being loaded, and EmitDefaultValue=false then leaves the member out; outside
				// serialization the set is always returned.
				if (serializing && !this._Banners.HasLoadedOrAssignedValues)
					return null;
				else
					return this._Banners;
			}
			set
			{				
				// Assign fills the existing set instead of replacing the field, so the attach and
				// detach callbacks from Initialize stay in force.
				this._Banners.Assign(value);
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7,EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Language_Episode", Storage="_Episodes", ThisKey="LanguageId", OtherKey="LanguageId")]
		public EntitySet<Episode> Episodes
		{
			get
			{
				if (serializing && !this._Episodes.HasLoadedOrAssignedValues)
					return null;
				else
					return this._Episodes;
			}
			set
			{
				this._Episodes.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Language_Series", Storage="_Series", ThisKey="LanguageId", OtherKey="LanguageId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8,EmitDefaultValue=false)]
		public EntitySet<Series> Series
		{
			get
			{
				if (serializing && !this._Series.HasLoadedOrAssignedValues)
					return null;
				else
					return this._Series;
			}
			set
			{
				
				this._Series.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Sends the shared empty-name args; it is called before each field write and before each
		/// attach or detach.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, Language.emptyChangingEventArgs);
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
		/// Runs when a banner is added to _Banners: it announces a change on this Language, then
		/// points the banner's Language back at this object.
		/// </summary>
		private void attach_Banners(Banner entity)
		{
			this.SendPropertyChanging();
			entity.Language = this;
		}
		
		/// <summary>
		/// Runs when a banner leaves _Banners and clears its Language reference.
		/// </summary>
		private void detach_Banners(Banner entity)
		{
			this.SendPropertyChanging();
			entity.Language = null;
		}
		
		private void attach_Episodes(Episode entity)
		{
			this.SendPropertyChanging();
			entity.Language = this;
		}
		
		private void detach_Episodes(Episode entity)
		{
			this.SendPropertyChanging();
			entity.Language = null;
		}
		
		private void attach_Series(Series entity)
		{
			this.SendPropertyChanging();
			entity.Language = this;
		}
		
		private void detach_Series(Series entity)
		{
			this.SendPropertyChanging();
			entity.Language = null;
		}

		/// <summary>
		/// Called by the constructor and by OnDeserializing. Each EntitySet gets its own
		/// attach/detach pair, and without them adding a child would not set that child's
		/// back-reference.
		/// </summary>
		private void Initialize()
		{
			this._Banners = new EntitySet<Banner>(new Action<Banner>(this.attach_Banners), new Action<Banner>(this.detach_Banners));
			this._Episodes = new EntitySet<Episode>(new Action<Episode>(this.attach_Episodes), new Action<Episode>(this.detach_Episodes));
			this._Series = new EntitySet<Series>(new Action<Series>(this.attach_Series), new Action<Series>(this.detach_Series));
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		         {
			 // Without this the three EntitySet fields stay null after deserialization, and any
			 // getter or setter for them would throw NullReferenceException.
			 Initialize();
		         }

		[global::System.Runtime.Serialization.OnSerializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			// From here until OnSerialized, unloaded collections read as null.
			serializing = true;
		}
		
		[global::System.Runtime.Serialization.OnSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			// Restores normal getters, which return the EntitySet whether or not it is loaded.
			serializing = false;
		}
	}
}
