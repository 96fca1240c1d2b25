#pragma warning disable 1591

namespace MyVideoViewerLibrary.MyMovies {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;

	/// <summary>
	/// LINQ to SQL context of the My Movies database ("My Movies" on the MYMOVIES instance), with the
	/// tables that the movie source reads.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="My Movies")]
	public partial class MyMoviesDataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public MyMoviesDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public System.Data.Linq.Table<tblTitle> tblTitles
		{
			get
			{
				return this.GetTable<tblTitle>();
			}
		}
		
		public System.Data.Linq.Table<tblPerson> tblPersons
		{
			get
			{
				return this.GetTable<tblPerson>();
			}
		}
		
		public System.Data.Linq.Table<tblGenre> tblGenres
		{
			get
			{
				return this.GetTable<tblGenre>();
			}
		}
		
		public System.Data.Linq.Table<tblStudio> tblStudios
		{
			get
			{
				return this.GetTable<tblStudio>();
			}
		}
		
		public System.Data.Linq.Table<tblDisc> tblDiscs
		{
			get
			{
				return this.GetTable<tblDisc>();
			}
		}
		
		public System.Data.Linq.Table<tblCategory> tblCategories
		{
			get
			{
				return this.GetTable<tblCategory>();
			}
		}
		
		public System.Data.Linq.Table<tblTitleGenre> tblTitleGenres
		{
			get
			{
				return this.GetTable<tblTitleGenre>();
			}
		}
		
		public System.Data.Linq.Table<tblTitleStudio> tblTitleStudios
		{
			get
			{
				return this.GetTable<tblTitleStudio>();
			}
		}
		
		public System.Data.Linq.Table<tblTitlePerson> tblTitlePersons
		{
			get
			{
				return this.GetTable<tblTitlePerson>();
			}
		}
		
		public System.Data.Linq.Table<tblTitleCategory> tblTitleCategories
		{
			get
			{
				return this.GetTable<tblTitleCategory>();
			}
		}
		
		public System.Data.Linq.Table<tblTitleSery> tblTitleSeries
		{
			get
			{
				return this.GetTable<tblTitleSery>();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblTitles")]
	public partial class tblTitle
	{
		
		private int _intId;
		
		private string _nvcOriginalTitle;
		
		private string _nvcSortTitle;
		
		private string _ntxDescription;
		
		private System.Nullable<int> _intRuntime;
		
		private System.Nullable<int> _intCertification;
		
		private string _nvcCertificationCause;
		
		private System.Nullable<int> _intRating;
		
		private System.Nullable<System.DateTime> _datDVDRelease;
		
		private string _nvcIMDB;
		
		private string _nvcTrailerUrl;
		
		private bool _bitWatched;
		
		private System.Nullable<System.DateTime> _datAdded;
		
		private System.Nullable<int> _intDirector;
		
		public tblTitle()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int intId
		{
			get
			{
				return this._intId;
			}
			set
			{
				if ((this._intId != value))
				{
					this._intId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcOriginalTitle", DbType="NVarChar(255)")]
		public string nvcOriginalTitle
		{
			get
			{
				return this._nvcOriginalTitle;
			}
			set
			{
				if ((this._nvcOriginalTitle != value))
				{
					this._nvcOriginalTitle = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcSortTitle", DbType="NVarChar(255)")]
		public string nvcSortTitle
		{
			get
			{
				return this._nvcSortTitle;
			}
			set
			{
				if ((this._nvcSortTitle != value))
				{
					this._nvcSortTitle = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ntxDescription", DbType="NText")]
		public string ntxDescription
		{
			get
			{
				return this._ntxDescription;
			}
			set
			{
				if ((this._ntxDescription != value))
				{
					this._ntxDescription = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intRuntime", DbType="Int")]
		public System.Nullable<int> intRuntime
		{
			get
			{
				return this._intRuntime;
			}
			set
			{
				if ((this._intRuntime != value))
				{
					this._intRuntime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intCertification", DbType="Int")]
		public System.Nullable<int> intCertification
		{
			get
			{
				return this._intCertification;
			}
			set
			{
				if ((this._intCertification != value))
				{
					this._intCertification = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcCertificationCause", DbType="NVarChar(255)")]
		public string nvcCertificationCause
		{
			get
			{
				return this._nvcCertificationCause;
			}
			set
			{
				if ((this._nvcCertificationCause != value))
				{
					this._nvcCertificationCause = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intRating", DbType="Int")]
		public System.Nullable<int> intRating
		{
			get
			{
				return this._intRating;
			}
			set
			{
				if ((this._intRating != value))
				{
					this._intRating = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_datDVDRelease", DbType="DateTime")]
		public System.Nullable<System.DateTime> datDVDRelease
		{
			get
			{
				return this._datDVDRelease;
			}
			set
			{
				if ((this._datDVDRelease != value))
				{
					this._datDVDRelease = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcIMDB", DbType="NVarChar(50)")]
		public string nvcIMDB
		{
			get
			{
				return this._nvcIMDB;
			}
			set
			{
				if ((this._nvcIMDB != value))
				{
					this._nvcIMDB = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcTrailerUrl", DbType="NVarChar(500)")]
		public string nvcTrailerUrl
		{
			get
			{
				return this._nvcTrailerUrl;
			}
			set
			{
				if ((this._nvcTrailerUrl != value))
				{
					this._nvcTrailerUrl = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bitWatched", DbType="Bit NOT NULL")]
		public bool bitWatched
		{
			get
			{
				return this._bitWatched;
			}
			set
			{
				if ((this._bitWatched != value))
				{
					this._bitWatched = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_datAdded", DbType="DateTime")]
		public System.Nullable<System.DateTime> datAdded
		{
			get
			{
				return this._datAdded;
			}
			set
			{
				if ((this._datAdded != value))
				{
					this._datAdded = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intDirector", DbType="Int")]
		public System.Nullable<int> intDirector
		{
			get
			{
				return this._intDirector;
			}
			set
			{
				if ((this._intDirector != value))
				{
					this._intDirector = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblPersons")]
	public partial class tblPerson
	{
		
		private int _intId;
		
		private string _nvcName;
		
		public tblPerson()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int intId
		{
			get
			{
				return this._intId;
			}
			set
			{
				if ((this._intId != value))
				{
					this._intId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcName", DbType="NVarChar(255)")]
		public string nvcName
		{
			get
			{
				return this._nvcName;
			}
			set
			{
				if ((this._nvcName != value))
				{
					this._nvcName = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblGenres")]
	public partial class tblGenre
	{
		
		private int _intId;
		
		private string _nvcLocalizedName;
		
		public tblGenre()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int intId
		{
			get
			{
				return this._intId;
			}
			set
			{
				if ((this._intId != value))
				{
					this._intId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcLocalizedName", DbType="NVarChar(255)")]
		public string nvcLocalizedName
		{
			get
			{
				return this._nvcLocalizedName;
			}
			set
			{
				if ((this._nvcLocalizedName != value))
				{
					this._nvcLocalizedName = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblStudios")]
	public partial class tblStudio
	{
		
		private int _intId;
		
		private string _nvcName;
		
		public tblStudio()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int intId
		{
			get
			{
				return this._intId;
			}
			set
			{
				if ((this._intId != value))
				{
					this._intId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcName", DbType="NVarChar(255)")]
		public string nvcName
		{
			get
			{
				return this._nvcName;
			}
			set
			{
				if ((this._nvcName != value))
				{
					this._nvcName = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblDiscs")]
	public partial class tblDisc
	{
		
		private int _intId;
		
		private int _intTitle;
		
		private string _nvcLocation;
		
		public tblDisc()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int intId
		{
			get
			{
				return this._intId;
			}
			set
			{
				if ((this._intId != value))
				{
					this._intId = value;
				}
			}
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcLocation", DbType="NVarChar(500)")]
		public string nvcLocation
		{
			get
			{
				return this._nvcLocation;
			}
			set
			{
				if ((this._nvcLocation != value))
				{
					this._nvcLocation = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblCategories")]
	public partial class tblCategory
	{
		
		private int _intId;
		
		private string _nvcName;
		
		public tblCategory()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int intId
		{
			get
			{
				return this._intId;
			}
			set
			{
				if ((this._intId != value))
				{
					this._intId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcName", DbType="NVarChar(255)")]
		public string nvcName
		{
			get
			{
				return this._nvcName;
			}
			set
			{
				if ((this._nvcName != value))
				{
					this._nvcName = value;
				}
			}
		}
	}
}
