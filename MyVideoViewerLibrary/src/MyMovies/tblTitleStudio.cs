/*
 * Maps one row of the title-to-studio link table for LINQ to SQL. Each row pairs a title id with a
 * studio id and a sort position, and all three are non-null integers. The setters store only a
 * changed value and raise no change notification, so the data context cannot track edits through
 * them.
 */
#pragma warning disable 1591

namespace MyVideoViewerLibrary.MyMovies
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblTitleStudios")]
	public class tblTitleStudio
	{
		
		private int _intTitle;
		
		private int _intStudio;
		
		private int _intSort;
		
		    public tblTitleStudio()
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
				// Assigning the value already held does nothing.
				if ((this._intTitle != value))
				{
					this._intTitle = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_intStudio", DbType="Int NOT NULL")]
		public int intStudio
		{
			get
			{
				return this._intStudio;
			}
			set
			{
				if ((this._intStudio != value))
				{
					this._intStudio = value;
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
