/*
 * Serializable shape of the server's JSON: main banner details, button and prompt texts, a
 * base64-encoded icon, and the list of apps to promote.
 */
using UnityEngine;

[System.Serializable]
public class MoreAppsInfo
{
    public string ImageUrl;
    public string MainBannerImageUrl;

    public string MainBannerIconUrl;
    public string MainBannerClickUrl;
    public string MainBannerAppName;
    public string MainBannerAppDescription;
    public string MainBannerVideoUrl;
    public string ButtonText;
    public string IconBinary;
    public string FeaturedText;

    public string NewsLetterText;
    public string RateText;
    public string RateUrl;

    public ClickBanner[] AppList;
}
