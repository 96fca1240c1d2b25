/*
 * Maps a row of dbo.tblFilterGenre for LINQ to SQL as two required integer columns, intFilter and
 * intGenre. The DataContext writes each value into the private field named in its Storage,
 * bypassing the setters.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace MyVideoViewerLibrary.MyMovies
{
    [Table(Name = "dbo.tblFilterGenre")]
    public class tblFilterGenre
    {
        #region Private Variables
        private int _intFilter;

        private int _intGenre;
        #endregion /Private Variables

        /// <summary>
        /// A public parameterless constructor lets LINQ to SQL create instances while reading rows.
        /// </summary>
        public tblFilterGenre()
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

        [Column(Storage = "_intGenre", DbType = "Int NOT NULL")]
        public int intGenre
        {
            get { return _intGenre; }
            set
            {
                if (_intGenre != value)
                {
                    _intGenre = value;
                }
            }
        }

        #endregion /Public Properties
    }
}
