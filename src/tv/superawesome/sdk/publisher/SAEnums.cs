/*
 * Declares banner position, configuration and orientation enums with explicit values starting at
 * zero.
 */
namespace tv.superawesome.sdk.publisher
{
    public enum SABannerPosition
    {
        TOP = 0,
        BOTTOM = 1,
    }

    public enum SAConfiguration
    {
        PRODUCTION = 0,
        STAGING = 1,
    }

    public enum SAOrientation
    {
        ANY = 0,
        PORTRAIT = 1,
        LANDSCAPE = 2,
    }
}
