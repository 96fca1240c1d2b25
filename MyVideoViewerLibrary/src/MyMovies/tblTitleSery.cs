/*
 * Maps each row of the dbo.tblTitleSeries table to an object for LINQ to SQL. It carries two
 * non-null integer columns and one non-null bit column. Each property reads its private field and
 * writes it only when the new value differs, with no change notification.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace MyVideoViewerLibrary.MyMovies
{
    [Table(Name = "dbo.tblTitleSeries")]
    public class tblTitleSery
    {
        private int _intTitle;
        private int _intTitleSerie;
        private bool _bitExcludeHolder;

        public tblTitleSery()
        {
        }

        /// <summary>
        /// Storage names the private field, so LINQ to SQL fills _intTitle directly when it loads
        /// rows and skips this setter.
        /// </summary>
        [Column(Storage = "_intTitle", DbType = "Int NOT NULL")]
        public int intTitle
        {
            get
            {
                return _intTitle;
            }
            set
            {
                // The equality check only skips a redundant write and has no other effect.
                if (!(_intTitle == value))
                {
                    _intTitle = value;
                }
            }
        }

        [Column(Storage = "_intTitleSerie", DbType = "Int NOT NULL")]
        public int intTitleSerie
        {
            get
            {
                return _intTitleSerie;
            }
            set
            {
                if (!(_intTitleSerie == value))
                {
                    _intTitleSerie = value;
                }
            }
        }

        /// <summary>
        /// The Bit column maps to a bool, and NOT NULL matches the non-nullable field type.
        /// </summary>
        [Column(Storage = "_bitExcludeHolder", DbType = "Bit NOT NULL")]
        public bool bitExcludeHolder
        {
            get
            {
                return _bitExcludeHolder;
            }
            set
            {
                if (!(_bitExcludeHolder == value))
                {
                    _bitExcludeHolder = value;
                }
            }
        }
    }
}
