/*
 * Forwards ad requests from the game to a Java class on Android through AndroidJavaClass, and does
 * nothing on other platforms. Init must run before the other calls on Android, because it creates
 * the javaClass handle that OpenAd and isRewardedVideoAvailable call through; until then the
 * handle is null. Every show method funnels into one of the two OpenAd overloads with an
 * AdvertType. The two-argument overload also sends a scene object name and a method name on it.
 */
using UnityEngine;

public  class Advertisement
{
    /// <summary>
    /// Null until Init runs on Android; every use sits behind the same Android check, so other
    /// platforms never touch it.
    /// </summary>
    private static AndroidJavaClass javaClass;
    /// <summary>
    /// Sent with a callback method name in the two-argument OpenAd to name the receiving scene
    /// object.
    /// </summary>
    private static string CallBackObjectName = "GameControl";

    /// <summary>
    /// Method names sent as callFunc by the show methods below; these fields are not read-only, so
    /// code elsewhere can change what is sent.
    /// </summary>
    public static string CallBackFuncOnExtraReward = "OnExtraReward";
    public static string CallBackFuncDoubleReward = "DoubleRewardCallBack";
    public static string CallBackFuncBulletReward = "BulletRewardCallBack";
    public static string CallBackOnHardReward = "OnHardReward";
    public static string CallBackOnAdReward = "OnAdRewardCallBack";


    public static void Init()
    {
        if (Application.platform == RuntimePlatform.Android){
            
             javaClass = new AndroidJavaClass("ad.AdvertisementJSB");
        }
        // Runs after the handle is set, so on Android the opening-screen request goes through the
        // newly created handle.
        ShowOpenScreen();
    }
    public static void ShowOpenScreen()
    {
        OpenAd(AdvertType.OpenScreen);
    }
    public static void LoadRewardAd()
    {
    }

    public static void ShowRewardedVideo()
    {
        OpenAd(AdvertType.ExcitationVideo);
    }
    public static void ShowRewardedVideo(string callFunc)
    {
        OpenAd(AdvertType.ExcitationVideo,callFunc);
    }

    public static void ShowBulletRewardVideo()
    {
        OpenAd(AdvertType.ExcitationVideo, CallBackFuncBulletReward );
    }


	/**
		* Checks whether the rewarded video is ready to be shown.
		*
		* @return {@code true} if the video is ready to be shown, {@code false} otherwise.
		*/
	public static bool isRewardedVideoAvailable()
    {
        bool temp = false;
        if (Application.platform == RuntimePlatform.Android)
        {

            temp = javaClass.CallStatic<bool>("isRewardedVideoAvailable");
        }
        return temp;
    }

    /// <summary>
    /// 展示额外奖励的激励视频
    /// 额外奖励指，成功完成关卡并且获胜之后的额外奖励
    /// CallBackFuncOnExtraReward 为额外奖励触发的事件
    /// </summary>
    public static void ShowExtraRewardVideo()
    {
        OpenAd(AdvertType.ExcitationVideo, CallBackFuncOnExtraReward);
    }

    /// <summary> /
    /// 展示插页式广告 
    /// </summary> /
    public static void ShowTableScreen()
    {
        OpenAd(AdvertType.TableScreen);
    }

    public static void LoadInterstitialAd()
    {
    }
    /// <summary>
    /// 插屏广告是否被预加载到本地
    /// </summary>
    /// <returns></returns>
    public static bool isInterstitialReady()
    {
        return true;
    }

    /// <summary> 
    /// 预加载banner广告 
    /// </summary> 
    public static void LoadBannerAd()
    {
    }

    /// <summary>
    /// 隐藏 banner 
    /// </summary>  
    public static void HideBannerAd()
    {
    }

    /// <summary> 
    /// banner 广告是否被预加载到本地
    /// </summary>
    public static bool IsBannerAdReady()
    {
        return false;
    }

    /// <summary>
    /// 显示预加载的 banner 广告
    /// </summary>
    public static void ShowBannerAd()
    {
        OpenAd(AdvertType.Banner);
    }

    /// <summary>
    /// 设置展示 banner 广告加载成功的监听事件
    /// </summary>
    public static void SetShowBannerAdListener()
    {
    }


    private static void OpenAd(AdvertType type)
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            // Sends the enum's integer value, so the Java side only sees numbers; renumbering or
            // reordering AdvertType changes which ad it is asked to open.
            javaClass.CallStatic("OpenAdvert", (int)type);
        }
    }

    private static void OpenAd(AdvertType type,string callFunc)
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            javaClass.CallStatic("OpenAdvert", (int)type, CallBackObjectName, callFunc);
        }
    }

}
