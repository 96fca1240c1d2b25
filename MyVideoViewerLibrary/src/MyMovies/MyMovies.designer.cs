#pragma warning disable 1591

namespace MyVideoViewerLibrary.MyMovies {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblStartMenu")]
	public partial class tblStartMenu
	{
		
		private int _intTitle;
		
		private string _nvcGuid;
		
		private System.Nullable<int> _intPosition;
		
		public tblStartMenu()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcGuid", DbType="NVarChar(255)")]
		public string nvcGuid
		{
			get
			{
				return this._nvcGuid;
			}
			set
			{
				if ((this._nvcGuid != value))
				{
					this._nvcGuid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intPosition", DbType="Int")]
		public System.Nullable<int> intPosition
		{
			get
			{
				return this._intPosition;
			}
			set
			{
				if ((this._intPosition != value))
				{
					this._intPosition = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblTitleCategory")]
	public partial class tblTitleCategory
	{
		
		private int _intTitle;
		
		private int _intCategory;

		public tblTitleCategory()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intCategory", DbType="Int NOT NULL")]
		public int intCategory
		{
			get
			{
				return this._intCategory;
			}
			set
			{
				if ((this._intCategory != value))
				{
					this._intCategory = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblTitleGenre")]
	public partial class tblTitleGenre
	{
		
		private int _intTitle;
		
		private int _intGenre;

		public tblTitleGenre()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intGenre", DbType="Int NOT NULL")]
		public int intGenre
		{
			get
			{
				return this._intGenre;
			}
			set
			{
				if ((this._intGenre != value))
				{
					this._intGenre = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblTitleHistory")]
	public partial class tblTitleHistory
	{
		
		private int _intTitle;
		
		private int _intEventType;
		
		private int _intEventSource;
		
		private int _intSourceType;
		
		private string _nvcSourceProperty;
		
		private System.Nullable<System.DateTime> _datDate;

		public tblTitleHistory()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intEventType", DbType="Int NOT NULL")]
		public int intEventType
		{
			get
			{
				return this._intEventType;
			}
			set
			{
				if ((this._intEventType != value))
				{
					this._intEventType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intEventSource", DbType="Int NOT NULL")]
		public int intEventSource
		{
			get
			{
				return this._intEventSource;
			}
			set
			{
				if ((this._intEventSource != value))
				{
					this._intEventSource = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intSourceType", DbType="Int NOT NULL")]
		public int intSourceType
		{
			get
			{
				return this._intSourceType;
			}
			set
			{
				if ((this._intSourceType != value))
				{
					this._intSourceType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcSourceProperty", DbType="NVarChar(255)")]
		public string nvcSourceProperty
		{
			get
			{
				return this._nvcSourceProperty;
			}
			set
			{
				if ((this._nvcSourceProperty != value))
				{
					this._nvcSourceProperty = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_datDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> datDate
		{
			get
			{
				return this._datDate;
			}
			set
			{
				if ((this._datDate != value))
				{
					this._datDate = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblTitlePerson")]
	public partial class tblTitlePerson
	{
		
		private int _intTitle;
		
		private int _intPerson;
		
		private int _intType;
		
		private string _nvcCharacter;
		
		private int _intSort;

		public tblTitlePerson()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intPerson", DbType="Int NOT NULL")]
		public int intPerson
		{
			get
			{
				return this._intPerson;
			}
			set
			{
				if ((this._intPerson != value))
				{
					this._intPerson = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intType", DbType="Int NOT NULL")]
		public int intType
		{
			get
			{
				return this._intType;
			}
			set
			{
				if ((this._intType != value))
				{
					this._intType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcCharacter", DbType="NVarChar(255)")]
		public string nvcCharacter
		{
			get
			{
				return this._nvcCharacter;
			}
			set
			{
				if ((this._nvcCharacter != value))
				{
					this._nvcCharacter = value;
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
	}
}
#pragma warning restore 1591
