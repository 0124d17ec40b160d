/*
 * Records the current ad network and whether ads are off, converting to and from a dictionary
 * whose values are strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class SdkInfo
{
    public AdSdkType sdkType;
    public bool noAd;

    public SdkInfo() {

    }

    public SdkInfo(AdSdkType currentSdk, bool noAd)
    {
        sdkType = currentSdk;
        this.noAd = noAd;
    }

    public Dictionary<string,object> toDict()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("sdkType", sdkType.ToString());
        dict.Add("noAd", noAd.ToString());

        return dict;
    }

    public static SdkInfo toSdkInfo(Dictionary<string, object> dict)
    {
        // Throws if a key is missing or a value fails to parse; {sdkType:"MGC", noAd:"True"}
        // round-trips.
        return new SdkInfo((AdSdkType) System.Enum.Parse(typeof(AdSdkType), dict["sdkType"].ToString()),
        bool.Parse(dict["noAd"].ToString()));
    }
}
