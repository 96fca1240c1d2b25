/*
 * Acts as the plugin's central controller: one instance, reachable through Current, moves the page
 * session to menu, gallery and details pages and starts playback through the host environment.
 * Playback goes through PlayMedia(string), which reads the stored resume time of currentFile,
 * offers a Resume/Restart dialog, marks the file played and switches to full screen. A handler on
 * the current media transport then saves the position as it changes, clears it when playback
 * finishes, and performs the deferred seek once the tracked file is playing. The fields
 * currentFile, transition and tempPosition carry this state between PlayMedia and that handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using MyVideoViewerLibrary;
using System.IO;

namespace MyVideoViewerMCPlugin
{
    public class Application : ModelItem
    {
        // The first custom dialog button ("Resume") is reported as result 100
        private const DialogResult ResumeButtonResult = (DialogResult)100;

        /// <summary>
        /// Path of the file whose resume time is read and saved; it stays the movie path even when
        /// a trailer playlist is what is actually playing.
        /// </summary>
        private string currentFile;
        /// <summary>
        /// Set by every constructor call, so the most recently constructed instance is the one
        /// Current returns.
        /// </summary>
        private static Application singleApplicationInstance;
        private AddInHost host = null;
        private HistoryOrientedPageSession session;
        private MainMenu mainMenu;
        private Settings settings;

        private Queue<MediaFile> mediaQueue = new Queue<MediaFile>();
        /// <summary>
        /// True while a resume seek is pending: set by the dialog callback when Resume is picked,
        /// cleared once the seek is done or when a new PlayMedia(string) starts.
        /// </summary>
        bool transition = false;
        /// <summary>
        /// Resume point loaded in PlayMedia(string) and applied by TransitionToTime when transition
        /// is set.
        /// </summary>
        TimeSpan tempPosition;

        /// <summary>
        /// Transport that Transport_PropertyChanged is attached to, kept so the handler can be
        /// moved when the environment hands out a different transport.
        /// </summary>
        private MediaTransport transport = null;

        public static Application Current
        {
            get
            {
                return singleApplicationInstance;
            }
        }

        /// <summary>
        /// Without a session or host, navigation only writes debug output and
        /// MediaCenterEnvironment returns null; playback needs a host.
        /// </summary>
        public Application()
            : this(null, null)
        {
        }

        public Application(HistoryOrientedPageSession session, AddInHost host)
        {
            this.session = session;
            this.host = host;
            singleApplicationInstance = this;

            settings = MyVideoViewerLibrary.Settings.Default;
            mainMenu = new MainMenu();
        }
        
        public MediaCenterEnvironment MediaCenterEnvironment
        {
            get 
            {
                if (host == null)
                    return null;
                else
                    return host.MediaCenterEnvironment; 
            }
        }

        /// <summary>
        /// Each GoTo method passes its model in a dictionary whose key names the object the target
        /// page's markup expects, and falls back to a debug line when there is no page session.
        /// </summary>
        public void GoToMenu()
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("MainMenu", mainMenu);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/Menu", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToMovieMenu(MovieMenu movieMenu)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("MovieMenu", movieMenu);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/MovieMenu", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToTVMenu(TVMenu tvMenu)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("TVMenu", tvMenu);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/TVMenu", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToGalleryPage(MovieGallery gallery)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("MovieGallery", gallery);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/MovieGallery", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToGalleryPage(TrailerGallery gallery)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("TrailerGallery", gallery);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/TrailerGallery", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToDetailsPage(MyMovie movie)
        {
            // Files are loaded on demand here so the details page has them on first display.
            if (movie.Files == null)
                movie.GetFiles();

            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("Application", this);
            additionalData.Add("Movie", movie);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/MovieDetailsPage", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToDetailsPage(Trailer movie)
        {
            if(movie.Files == null)
                movie.GetFiles();

            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("Application", this);
            additionalData.Add("Movie", movie);

            if(string.IsNullOrEmpty(movie.MovieTrailer.PosterLocation))
                movie.Image = new Microsoft.MediaCenter.UI.Image("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/NoImage");
            else
                movie.Image = new Microsoft.MediaCenter.UI.Image("file://" + movie.MovieTrailer.PosterLocation);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/TrailerDetailsPage", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToTrailerMenu(TrailerMenu trailerMenu)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("TrailerMenu", trailerMenu);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/TrailerMenu", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToGalleryPage(SeriesGallery gallery)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("SeriesGallery", gallery);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/SeriesGallery", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToGalleryPage(SeasonGallery gallery)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("SeasonGallery", gallery);

            // A series with exactly one season skips the season page and opens that season's
            // episode gallery directly.
            if (gallery.CurrentSeries.Seasons.Count == 1)
            {
                GoToGalleryPage(new EpisodeGallery(gallery.CurrentSeries.Seasons[0]));
            }
            else if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/SeasonGallery", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }

        }

        public void GoToGalleryPage(EpisodeGallery gallery)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("EpisodeGallery", gallery);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/EpisodeGallery", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        public void GoToGalleryPage(ActorsGallery gallery)
        {
            Dictionary<string, object> additionalData = new Dictionary<string, object>();
            additionalData.Add("ActorsGallery", gallery);

            if (session != null)
            {
                session.GoToPage("resx://MyVideoViewerMCPlugin/MyVideoViewerMCPlugin.Resources/ActorsGallery", additionalData);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("GoToMenu");
            }
        }

        /// <summary>
        /// Marks the movie's check box item and records the movie path as currentFile before
        /// playing, so resume lookup and saving follow the movie rather than a playlist.
        /// </summary>
        public void PlayMedia(MediaFile mediaFile, MyMovie movie)
        {
            movie.CheckBoxItem.Value = true;
            currentFile = mediaFile.Path;

            // With trailers enabled and a positive count, a playlist is built with the similar
            // trailers first and the movie last.
            if (movie.WatchTrailersCheckBoxItem.Value && movie.NumberOfTrailersToPlay > 0)
            {
                var trailers = MyVideoViewerBusiness.GetSimilarTrailers(movie.MovieTitle, movie.NumberOfTrailersToPlay);

                StringBuilder sb = new StringBuilder("<?wpl verion=\"1.0\"?><smil><body><seq>");

                foreach (var trailer in trailers)
                {
                    // SecurityElement.Escape replaces XML special characters such as &, <, > and
                    // quotes so a path cannot break the src attribute.
                    sb.AppendFormat("<media src=\"{0}\" />", System.Security.SecurityElement.Escape(trailer));
                }

                sb.AppendFormat("<media src=\"{0}\" />", System.Security.SecurityElement.Escape(mediaFile.Path));

                sb.Append("</seq></body></smil>");


                // The playlist goes to one fixed file in the data folder, overwritten on every
                // such play.
                string pl = Path.Combine(MyVideoViewerLibrary.Settings.DataFolder, "playlist.wpl");
                File.WriteAllText(pl, sb.ToString());

                // Here the argument differs from currentFile, so any resume seek is left to
                // Transport_PropertyChanged once the movie entry starts playing.
                PlayMedia(pl);
            }
            else
                PlayMedia(mediaFile.Path);
        }

        public void PlayMedia(MediaFile mediaFile, Trailer trailer)
        {
            trailer.CheckBoxItem.Value = true;
            currentFile = mediaFile.Path;
            PlayMedia(mediaFile.Path);
        }

        public void PlayMedia(MediaFile mediaFile)
        {
            currentFile = mediaFile.Path;
            PlayMedia(mediaFile.Path);
        }

        /// <summary>
        /// The argument is what gets played, but resume time and the played flag are keyed on
        /// currentFile, so callers set currentFile first; host must not be null.
        /// </summary>
        public void PlayMedia(string mediaFile)
        {
            transition = false;
            MediaCenterEnvironment env = host.MediaCenterEnvironment;
            tempPosition = TimeSpan.FromSeconds(MyVideoViewerBusiness.GetPlaybackTime(currentFile));

            // Saved times of 0 or 1 second do not prompt; a play that runs to the end resets the
            // time to 0.
            if (tempPosition.TotalSeconds > 1)
            {
                env.Dialog(String.Format("Resume playback at {0}?", FormatTimespan(tempPosition)), "Resume Playback?", new Object[] { Resources.Dialog_Resume, Resources.Dialog_Restart }, 0, true, null, 
                    delegate(DialogResult dialogResult)
                    {
                        // Only the Resume button (result 100) requests the seek; Restart leaves
                        // transition false and playback starts from the beginning.
                        transition = (dialogResult == ResumeButtonResult);
                    });
            }

            MyVideoViewerBusiness.SetPlayed(currentFile, true);

            // Paths starting with "DVD" are played as the Dvd media type, everything else as
            // Video.
            if (mediaFile.StartsWith("DVD"))
                env.PlayMedia(Microsoft.MediaCenter.MediaType.Dvd, mediaFile, false);
            else
                env.PlayMedia(Microsoft.MediaCenter.MediaType.Video, mediaFile, false);

            // The handler is moved only when the transport object changes, so repeated plays do
            // not attach it more than once.
            if (transport != env.MediaExperience.Transport)
            {
                if (transport != null)
                    transport.PropertyChanged -= Transport_PropertyChanged;

                transport = env.MediaExperience.Transport;
                transport.PropertyChanged += Transport_PropertyChanged;
            }

            env.MediaExperience.GoToFullScreen();

            // If the dialog callback has already set transition and the tracked file itself is
            // playing, the seek happens now; otherwise the handler performs it when the state
            // reaches Playing.
            if (transition && mediaFile == currentFile)
            {
                transition = false;
                TransitionToTime(tempPosition);
            }
        }

        /// <summary>
        /// Handles changes of the subscribed transport; any exception, for instance missing Title
        /// metadata, is swallowed so a failed update does not reach the media transport.
        /// </summary>
        void Transport_PropertyChanged(IPropertyObject sender, string property)
        {
            try
            {
                MediaExperience exp = host.MediaCenterEnvironment.MediaExperience;
                MediaTransport transport = sender as MediaTransport;
                // The title, with a " (playlist)" suffix removed, must be a prefix of
                // currentFile's name without extension: currentFile C:\Movies\Heat.avi gives Heat,
                // which matches a title of Heat but not a trailer's title.
                string orig = exp.MediaMetadata["Title"].ToString().Replace(" (playlist)", "");
                string file = Path.GetFileNameWithoutExtension(currentFile);

                if (property == "PlayState")
                {
                    if (transport.PlayState == PlayState.Finished)
                    {
                        // Playing to the end resets the saved time to 0, so the next play of this
                        // file skips the resume prompt. Stopping keeps it, to resume from there.
                        MyVideoViewerBusiness.SetPlaybackTime(this.currentFile, 0);
                    }
                    else if (transport.PlayState == PlayState.Playing && transition && file.StartsWith(orig))
                    {
                        System.Diagnostics.Debug.WriteLine("Transition: " + currentFile);
                        transition = false;
                        TransitionToTime(tempPosition);
                    }
                }

                // Each position change of the tracked file saves its playback time, truncated to
                // whole seconds; trailer positions fail the title check and are not saved.
                if (property == "Position" && file.StartsWith(orig))
                {
                    System.Diagnostics.Debug.WriteLine("SetPlayback: " + currentFile);
                    MyVideoViewerBusiness.SetPlaybackTime(this.currentFile, (int)transport.Position.TotalSeconds);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Formats as h:mm:ss with only minutes and seconds padded, e.g. 1 hour 5 minutes 7 seconds
        /// gives 1:05:07; whole days are not shown, since only the Hours component is used.
        /// </summary>
        private string FormatTimespan(TimeSpan span)
        {
            return string.Format("{0}:{1}:{2}", span.Hours, span.Minutes.ToString().PadLeft(2, '0'), span.Seconds.ToString().PadLeft(2, '0'));
        }

        /// <summary>
        /// Walks host environment, media experience and transport in turn, returning null when
        /// either of the first two is unavailable.
        /// </summary>
        private MediaTransport CurrentMediaTransport
        {
            get
            {
                MediaCenterEnvironment mediaEnv = host.MediaCenterEnvironment;
                if (mediaEnv != null)
                {
                    MediaExperience mediaExp = mediaEnv.MediaExperience;
                    if (mediaExp != null)
                        return mediaExp.Transport;
                }
                return null;
            }
        }

        /// <summary>
        /// Seeks the current transport to time and reports whether there was a transport to seek.
        /// </summary>
        private bool TransitionToTime(TimeSpan time)
        {
            MediaTransport mediaTransport = CurrentMediaTransport;
            if (mediaTransport != null)
            {
                mediaTransport.Position = time;
                return true;
            }
            return false;
        }
    }
}
