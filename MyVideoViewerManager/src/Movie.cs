/*
 * Plain data holder for a movie: an identifier, a title, a short overview and four image URLs.
 */
namespace MyVideoViewerManager
{
    public class Movie
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string ShortOverview { get; set; }
        public string ThumbnailUrl { get; set; }
        public string ImageUrl { get; set; }
        public string BackgroundUrl { get; set; }
        public string PosterUrl { get; set; }
    }
}
