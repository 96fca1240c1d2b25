/*
 * Maps one row of the title subtitle table for LINQ to SQL: a title id, a subtitle language name
 * of up to 255 characters, and a sort position. As in tblTitleStudio, the setters store only
 * changed values and raise no change notification.
 */
#pragma warning disable 1591

namespace MyVideoViewerLibrary.MyMovies
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblTitleSubtitles")]
	public class tblTitleSubtitle
	{
		
		private int _intTitle;
		
		private string _nvcLanguage;
		
		private int _intSort;
		
		    public tblTitleSubtitle()
		    {
			return;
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
		
		/// <summary>
		/// The column is declared NOT NULL with CanBeNull=false, so a stored row must carry a
		/// language string; the setter itself does not reject null.
		/// </summary>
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
