/*
 * Maps a row of dbo.tblFilterGroup for LINQ to SQL as two required integer columns, intFilter and
 * intGroup. The DataContext loads each value through the private field named in its Storage, and
 * the class holds no other logic.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace MyVideoViewerLibrary.MyMovies
{
    [Table(Name = "dbo.tblFilterGroup")]
    public class tblFilterGroup
    {
        #region Private Variables
        private int _intFilter;

        private int _intGroup;
        #endregion /Private Variables
        
        public tblFilterGroup()
        {
        }

        #region Public Properties
        [Column(Storage = "_intFilter", DbType = "Int NOT NULL")]
        public int intFilter
        {
            get { return _intFilter; }
            set
            {
                if (_intFilter != value)
                {
                    _intFilter = value;
                }
            }
        }

        /// <summary>
        /// Int NOT NULL fits the non-nullable int property, so every row must carry a group number.
        /// </summary>
        [Column(Storage = "_intGroup", DbType = "Int NOT NULL")]
        public int intGroup
        {
            get { return _intGroup; }
            set
            {
                if (_intGroup != value)
                {
                    _intGroup = value;
                }
            }
        }

        #endregion /Public Properties
    }
}
