/*
 * Maps a row of dbo.tblFilterCategory for LINQ to SQL as two required integer columns, intFilter
 * and intCategory. Each is filled through the private field named in its Storage, so the setters
 * run only when code assigns the properties.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace MyVideoViewerLibrary.MyMovies
{
    [Table(Name = "dbo.tblFilterCategory")]
    public class tblFilterCategory
    {
        #region Private Variables
        private int _intFilter;

        private int _intCategory;
        #endregion /Private Variables

        public tblFilterCategory()
        {
        }

        #region Public Properties

        [Column(Storage = "_intFilter", DbType = "Int NOT NULL")]
        public int intFilter
        {
            get { return _intFilter; }
            set
            {
                // The setter skips the assignment when the value is unchanged.
                if (_intFilter != value)
                {
                    _intFilter = value;
                }
            }
        }

        [Column(Storage = "_intCategory", DbType = "Int NOT NULL")]
        public int intCategory
        {
            get { return _intCategory; }
            set
            {
                if (_intCategory != value)
                {
                    _intCategory = value;
                }
            }
        }

        #endregion /Public Properties
    }
}
