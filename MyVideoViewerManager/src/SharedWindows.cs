/*
 * Delegate signatures and the ImageType enum used by the manager's windows; SeriesSelectedEvent
 * carries 0 for no choice and the SeriesId otherwise, as ChooseSeriesWindow raises it.
 */
using System.Collections.Generic;
using MyVideoViewerLibrary;

namespace MyVideoViewerManager
{
    public delegate void SeriesEvent(Series series);
    public delegate void SeriesListEvent(List<Series> seriesList);

    public delegate void UpdateEvent(string updateText);

    public delegate void ImageSelectedEvent(object sender, string imageUrl, ImageType imageType);

    public enum ImageType
    {
        poster,
        background,
        banner
    }

    public delegate void BannerSelectedEvent(object sender, string bannerUrl, string bannerType);

    public delegate void StatusUpdatedEvent(string statusText, bool showControl, bool isIndeterminate, int percent);

    public delegate void SeriesSelectedEvent(object sender, int seriesId);
}
