/*
 * Chooses one movie-data backend from the configured movie source and shares it through a static
 * property that any caller can also reassign; it also turns rating enum values into display text.
 */
using System;

namespace MyVideoViewerLibrary
{
    public class MoviesBusiness
    {
        private static IMoviesBusiness movieBl;
        public static IMoviesBusiness MoviesBL
        {
            get
            {
                return movieBl;
            }
            set
            {
                movieBl = value;
            }
        }

        /// <summary>
        /// Runs once, before the class is first used, so MoviesBL is set before any caller reads
        /// it. An unrecognised source throws here, and that surfaces as a
        /// TypeInitializationException on that first use.
        /// </summary>
        static MoviesBusiness()
        {
            switch (Settings.Default.MovieSource)
            {
                case MovieSource.MyMovies:
                    MoviesBL = new MyVideoViewerLibrary.MyMovies.MyMoviesBusiness();
                    break;
                case MovieSource.EAX:
                    MoviesBL = new MyVideoViewerLibrary.EAXMovies.EAXBusiness();
                    break;
                case MovieSource.MyMoviesXML:
                    MoviesBL = new MyVideoViewerLibrary.MyMoviesXML.MyMoviesXMLBusiness();
                    break;
                default:
                    throw new Exception("Invalid movie source");
            }
        }

        public static string GetMPAARatingText(MPAARating rating)
        {
            // None and any value without a case both give an empty string, so callers cannot tell
            // them apart.
            switch (rating)
            {
                case MPAARating.None:
                    return "";
                case MPAARating.NotRated:
                    return "Not Rated";
                case MPAARating.G:
                    return "G";
                case MPAARating.PG:
                    return "PG";
                case MPAARating.PG13:
                    return "PG-13";
                case MPAARating.NC17:
                    return "NC-17";
                case MPAARating.R:
                    return "R";
                default:
                    return "";
            }
        }
    }
}
