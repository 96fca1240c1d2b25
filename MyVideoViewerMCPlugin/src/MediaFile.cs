/*
 * Holds a media file's name, path and played flag as plain get/set values with no checks or
 * derived state.
 */
namespace MyVideoViewerMCPlugin
{
    public class MediaFile
    {
        private string filename;
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        private string path;
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        private bool played;
        /// <summary>
        /// False by default; only callers change it.
        /// </summary>
        public bool Played
        {
            get { return played; }
            set { played = value; }
        }
    }
}
