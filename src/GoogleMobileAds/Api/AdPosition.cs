/*
 * Names the seven screen anchor positions an ad view can be placed at.
 */
namespace GoogleMobileAds.Api
{

    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
