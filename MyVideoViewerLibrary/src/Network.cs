/*
 * Maps one row of dbo.Networks, a name plus a set of Series, to an object that LINQ to SQL tracks
 * and DataContractSerializer can send. Setters raise PropertyChanging before and PropertyChanged
 * after a real change; the Series set points each series at this network, or clears that link,
 * through attach and detach callbacks. A serializing flag, toggled by the serialization callbacks,
 * keeps an unloaded Series set from being written out or loaded during serialization.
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
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Networks")]
	public class Network : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _NetworkId;
		
		private string _Name;
		
		private System.Data.Linq.Binary _ModifiedTime;
		
		private EntitySet<Series> _Series;

		private bool serializing;

		public Network()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Identity key filled by the database; AutoSync.OnInsert copies it back after insert, so a
		/// new network holds 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NetworkId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]public int NetworkId
		{
			get
			{
				return this._NetworkId;
			}
			set
			{
				if ((this._NetworkId != value))
				{
					this.SendPropertyChanging();
					this._NetworkId = value;
					this.SendPropertyChanged("NetworkId");
				}
			}
		}
		
		/// <summary>
		/// Name maps to a NOT NULL column with CanBeNull=false, so a network with a null Name
		/// cannot be saved.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(100) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]public string Name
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
		/// Rowversion written by the database on each insert and update and used by LINQ to SQL to
		/// detect conflicting edits; AutoSync.Always reads it back after each submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", AutoSync=AutoSync.Always, DbType="rowversion NOT NULL", CanBeNull=false, IsDbGenerated=true, IsVersion=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]public System.Data.Linq.Binary ModifiedTime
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Network_Series", Storage="_Series", ThisKey="NetworkId", OtherKey="NetworkId")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]public EntitySet<Series> Series
		{
			get
			{
				// While serializing, an unloaded Series set is returned as null so
				// EmitDefaultValue=false omits it, rather than the serializer enumerating it and
				// forcing a database load.
				if ((this.serializing && (this._Series.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._Series;
			}
			set
			{
				// Assign swaps the contents and runs attach_Series or detach_Series for each
				// series added or removed.
				this._Series.Assign(value);
			}
		}
		
        private PropertyChangingEventHandler propertyChanging;

        private PropertyChangedEventHandler propertyChanged;
        
        public event PropertyChangingEventHandler PropertyChanging {
            // Synchronized locks this instance while the delegate is replaced, so two threads
            // subscribing at once both keep their handlers.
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
			if ((this.propertyChanging != null))
			{
				// Every PropertyChanging call reuses the shared empty-name argument, so listeners
				// are not told which property is changing.
				this.propertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.propertyChanged != null))
			{
				this.propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Invoked by the Series set on add; PropertyChanging reports this network as changing
		/// before the series is pointed at it.
		/// </summary>
		private void attach_Series(Series entity)
		{
			this.SendPropertyChanging();
			entity.Network = this;
		}
		
		private void detach_Series(Series entity)
		{
			// Invoked when a series leaves the set; the series is left with no network.
			this.SendPropertyChanging();
			entity.Network = null;
		}

		private void Initialize()
		{
			// Called from the constructor and again on deserialization, since the serializer skips
			// constructors and the set would otherwise be null.
			this._Series = new EntitySet<Series>(new Action<Series>(this.attach_Series), new Action<Series>(this.detach_Series));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}

		[OnSerializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			// Makes the Series getter hide an unloaded set for the rest of this serialization.
			this.serializing = true;
		}

		[OnSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			// Cleared afterwards so ordinary reads of Series return the set again.
			this.serializing = false;
		}
	}
}
