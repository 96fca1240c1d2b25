#pragma warning disable 1591

namespace MyVideoViewerLibrary.MyMovies
{
	using Microsoft.SqlServer.Server;
	using System.Data.Sql;
	using System.Data.SqlTypes;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblAudioTracks")]
	public class tblAudioTrack
	{
		private int _intTitle;
		
		private string _nvcLanguage;
		
		private string _nvcType;
		
		private int _intSort;
		
		private string _nvcChannels;

		public tblAudioTrack()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intTitle", DbType="Int NOT NULL")]
		public int intTitle
		{
			get
			{
				return this._intTitle;
			}
			set
			{
				if ((this._intTitle != value))
				{
					this._intTitle = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcLanguage", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string nvcLanguage
		{
			get
			{
				return this._nvcLanguage;
			}
			set
			{
				if ((this._nvcLanguage != value))
				{
					this._nvcLanguage = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcType", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string nvcType
		{
			get
			{
				return this._nvcType;
			}
			set
			{
				if ((this._nvcType != value))
				{
					this._nvcType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intSort", DbType="Int NOT NULL")]
		public int intSort
		{
			get
			{
				return this._intSort;
			}
			set
			{
				if ((this._intSort != value))
				{
					this._intSort = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcChannels", DbType="NVarChar(255)")]
		public string nvcChannels
		{
			get
			{
				return this._nvcChannels;
			}
			set
			{
				if ((this._nvcChannels != value))
				{
					this._nvcChannels = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblDatabase")]
	public class tblDatabase
	{
		private int _intVersion;

		private System.Nullable<int> _intAmountReached;
		
		private System.Nullable<int> _intVersionWHS;

		public tblDatabase()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intVersion", DbType="Int NOT NULL")]
		public int intVersion
		{
			get
			{
				return this._intVersion;
			}
			set
			{
				if ((this._intVersion != value))
				{
					this._intVersion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intAmountReached", DbType="Int")]
		public System.Nullable<int> intAmountReached
		{
			get
			{
				return this._intAmountReached;
			}
			set
			{
				if ((this._intAmountReached != value))
				{
					this._intAmountReached = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intVersionWHS", DbType="Int")]
		public System.Nullable<int> intVersionWHS
		{
			get
			{
				return this._intVersionWHS;
			}
			set
			{
				if ((this._intVersionWHS != value))
				{
					this._intVersionWHS = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
