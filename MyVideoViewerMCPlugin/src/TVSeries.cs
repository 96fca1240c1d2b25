/*
 * View-model wrapper around a library Series record that exposes rating, runtime, genres and
 * network as display strings. Missing values become empty strings. Series must be set before any
 * getter is read, since the parameterless constructor leaves it null.
 */
using System.Linq;
using MyVideoViewerLibrary;
using Microsoft.MediaCenter.UI;

namespace MyVideoViewerMCPlugin
{
    public class TVSeries : ModelItem
    {
        private MyVideoViewerLibrary.Series seriesData;

        public TVSeries()
        {
        }

        public TVSeries(MyVideoViewerLibrary.Series series)
        {
            Series = series;
        }

        public MyVideoViewerLibrary.Series Series
        {
            get
            {
                return seriesData;
            }
            set
            {
                seriesData = value;
            }
        }
	
        public string RatingToString
        {
            get
            {
                // Rating is nullable; a missing rating yields an empty string instead of "0".
                if (Series.Rating != null)
                    return Series.Rating.Value.ToString();

                return "";
            }
        }

        public string RuntimeToString
        {
            get
            {
                if (Series.Runtime != null)
                    return Series.Runtime.Value.ToString();
                return "";
            }
        }

        public string GenresToString
        {
            get
            {
                // Joins genre descriptions through the Series_Genres link records, so two genres
                // "Drama" and "Comedy" give "Drama, Comedy", and no genres give an empty string.
                return string.Join(", ", 
                    (from sg in Series.Series_Genres
                    select sg.Genre.GenreDesc).ToArray());
            }
        }

        public string NetworkToString
        {
            get
            {
                if (Series.Network != null)
                    return Series.Network.Name;
                else
                    return "";
            }
        }
    }
} // MyVideoViewerMCPlugin
