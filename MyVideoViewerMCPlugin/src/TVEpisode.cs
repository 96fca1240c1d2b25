/*
 * Wraps an Episode as a model item and shows its optional number and rating as display strings.
 */
using MyVideoViewerLibrary;
using Microsoft.MediaCenter.UI;

namespace MyVideoViewerMCPlugin
{
    public class TVEpisode : ModelItem
    {
        #region Variables

        public Episode Episode { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Both string properties need Episode to be set, which the parameterless constructor
        /// leaves null. An EpisodeNumber of 3 gives "3", and a missing value gives an empty string.
        /// </summary>
        public string EpisodeNumberToString
        {
            get
            {
                if (Episode.EpisodeNumber.HasValue)
                    return Episode.EpisodeNumber.Value.ToString();
                else
                    return "";
            }
        }

        public string RatingToString
        {
            get
            {
                if (Episode.Rating.HasValue)
                    return Episode.Rating.Value.ToString();
                else
                    return "";
            }
        }

        public TVEpisode()
        {
        }

        public TVEpisode(Episode episode)
        {
            Episode = episode;
        }

        #endregion
    }
}
