using UnityEngine;
/// <summary>
/// 广告类型
/// </summary>
public enum AdSdkType
{
    NONE,            //无

    OPPO,            //Oppo
    VIVO,            //Viv
    MI,              //小米
    HUAWEI,          //华为
    PANGOLIN,        //字节
    MOMOYU,          //陌陌鱼
    ERSANSAN,        //二三三
    MGC,             //MGC触宝
    HEYGAME,         //苹果AppLovin
}
public enum AdType
{
    None,
    Interstitial,    //插屏
    FullScreenVideo, //全屏视频
    RewardVideo,     //激励
    Native,          //原生
}
