/*
 * Maps one row of the dbo.tblDiscTitles table to an object for LINQ to SQL, with one property per
 * column. Each Column attribute names a private backing field as its Storage, so the DataContext
 * fills those fields directly when it loads a row and skips the setters. Other code reads and
 * writes through the properties. The class only stores values: it does not validate or combine
 * them, and it raises no change notifications.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace MyVideoViewerLibrary.MyMovies
{
    [Table(Name = "dbo.tblDiscTitles")]
    public class tblDiscTitle
    {
        #region Private Variables
        /// <summary>
        /// LINQ to SQL finds these fields through the Storage strings below, so renaming a field
        /// means renaming its Storage string too, or mapping fails at run time.
        /// </summary>
        private int _intDisc;

        private int _intSide;

        private int _intTitle;

        private int _intChapter;

        private int _intHours;

        private int _intMinutes;

        private int _intSeconds;

        private int _intFrames;

        private int _intFramesPerSecond;

        private string _nvcTitle;

        private bool _bitMainMovie;

        private bool _bitContainsEpisode;
        #endregion /Private Variables

        /// <summary>
        /// LINQ to SQL needs a public parameterless constructor to create the object before it
        /// fills the fields from a result row.
        /// </summary>
        public tblDiscTitle()
        {
        }

        #region Public Properties

        /// <summary>
        /// NOT NULL in DbType matches the non-nullable int property type, so every row must carry a
        /// number here.
        /// </summary>
        [Column(Storage = "_intDisc", DbType = "Int NOT NULL")]
        public int intDisc
        {
            get { return _intDisc; }
            set
            {
                // The field is assigned only when the value differs, and no notification is raised
                // either way.
                if (_intDisc != value)
                {
                    _intDisc = value;
                }
            }
        }

        [Column(Storage = "_intSide", DbType = "Int NOT NULL")]
        public int intSide
        {
            get { return _intSide; }
            set
            {
                if (_intSide != value)
                {
                    _intSide = value;
                }
            }
        }

        [Column(Storage = "_intTitle", DbType = "Int NOT NULL")]
        public int intTitle
        {
            get { return _intTitle; }
            set
            {
                if (_intTitle != value)
                {
                    _intTitle = value;
                }
            }
        }

        [Column(Storage = "_intChapter", DbType = "Int NOT NULL")]
        public int intChapter
        {
            get { return _intChapter; }
            set
            {
                if (_intChapter != value)
                {
                    _intChapter = value;
                }
            }
        }

        /// <summary>
        /// Hours, minutes, seconds, frames and frames per second are separate columns. Nothing here
        /// checks their ranges, so 75 minutes or a frame rate of 0 is stored as given.
        /// </summary>
        [Column(Storage = "_intHours", DbType = "Int NOT NULL")]
        public int intHours
        {
            get { return _intHours; }
            set
            {
                if (_intHours != value)
                {
                    _intHours = value;
                }
            }
        }

        [Column(Storage = "_intMinutes", DbType = "Int NOT NULL")]
        public int intMinutes
        {
            get { return _intMinutes; }
            set
            {
                if (_intMinutes != value)
                {
                    _intMinutes = value;
                }
            }
        }

        [Column(Storage = "_intSeconds", DbType = "Int NOT NULL")]
        public int intSeconds
        {
            get { return _intSeconds; }
            set
            {
                if (_intSeconds != value)
                {
                    _intSeconds = value;
                }
            }
        }

        [Column(Storage = "_intFrames", DbType = "Int NOT NULL")]
        public int intFrames
        {
            get { return _intFrames; }
            set
            {
                if (_intFrames != value)
                {
                    _intFrames = value;
                }
            }
        }

        [Column(Storage = "_intFramesPerSecond", DbType = "Int NOT NULL")]
        public int intFramesPerSecond
        {
            get { return _intFramesPerSecond; }
            set
            {
                if (_intFramesPerSecond != value)
                {
                    _intFramesPerSecond = value;
                }
            }
        }

        /// <summary>
        /// This is the only column without NOT NULL, so nvcTitle may be null after loading. The
        /// setter's != compares string contents, not references.
        /// </summary>
        [Column(Storage = "_nvcTitle", DbType = "NVarChar(255)")]
        public string nvcTitle
        {
            get { return _nvcTitle; }
            set
            {
                if (_nvcTitle != value)
                {
                    _nvcTitle = value;
                }
            }
        }

        /// <summary>
        /// Bit NOT NULL columns map to bool, with 1 read as true and 0 as false.
        /// </summary>
        [Column(Storage = "_bitMainMovie", DbType = "Bit NOT NULL")]
        public bool bitMainMovie
        {
            get { return _bitMainMovie; }
            set
            {
                if (_bitMainMovie != value)
                {
                    _bitMainMovie = value;
                }
            }
        }

        [Column(Storage = "_bitContainsEpisode", DbType = "Bit NOT NULL")]
        public bool bitContainsEpisode
        {
            get { return _bitContainsEpisode; }
            set
            {
                if (_bitContainsEpisode != value)
                {
                    _bitContainsEpisode = value;
                }
            }
        }
        #endregion /Public Properties
    }
}
