/*
 * Static analytics facade: on Android, Init creates a handle to a Java class and then logs the
 * main-page show through it. Only LogMainPageShow and LogCustomEvent forward to Java, each behind
 * an Android platform check; the other log methods do nothing when called, and GetCloudFileContent
 * returns an empty string. Init must run first on Android, because both forwarding methods call
 * through javaClass.
 */
using System.Collections.Generic;
using UnityEngine;


//重命名，为兼容聚合SDK
public class TalkingData
{

    /// <summary>
    /// Set only by Init on Android; stays null on other platforms, where no method reads it.
    /// </summary>
    private static AndroidJavaClass javaClass;

    public static void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            javaClass = new AndroidJavaClass("talkingData.TalkingDataJSB");
        } 
        // Runs after the handle is created, so Init on Android both sets up the bridge and reports
        // the main page; calling LogMainPageShow again afterwards logs a second show.
        LogMainPageShow();
    }

    /// <summary>
    /// 当主界面（初始界面）将要展示时调用
    /// 请确保开始渲染游戏出现的第一个画面前调用
    /// </summary> 
    public static void LogMainPageShow()
    {

        // The guard keeps non-Android builds from calling through the null handle.
        if (Application.platform == RuntimePlatform.Android)
        {
            javaClass.CallStatic("LogMainPageShow");
        } 
    }

    /// <summary>
    /// 当关卡开始时（调用关卡开始接口之前）调用
    /// </summary>
    public static void LogQuestBegin(int questIndex, string questName, int progress, int times)
    {
    }

    /// <summary>
    /// 记录自定义事件（包括自定义关卡事件）
    /// </summary> 
    public static void LogCustomEvent(string eventId, string paramKey, string paramValue)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The three strings pass through unchanged; callers such as RewardAd and
            // InterstitialAd send an event id, a description key and the value "1".
            javaClass.CallStatic("LogCustomEvent",eventId, paramKey, paramValue);
        } 
    }

    /// <summary>
    /// 当关卡通过时调用
    /// </summary>
    public static void LogQuestCompleted(int questIndex, string questName, int progress, int times)
    {
    }

    /// <summary>
    /// 当关卡失败时调用
    /// </summary>
    public static void LogQuestFailed(int questIndex, string questName, int progress, int times)
    {
    }

    /// <summary>
    /// 当用户购买虚拟物品时调用
    /// </summary>
    /// <param name="itemName">物品名称</param>
    public static void LogBuy(string itemName)
    {
    }

    /// <summary>
    /// 当用户销售虚拟物品时调用
    /// </summary>
    public static void LogSell(string itemName, long itemNum, double itemTotalPrice)
    {
    }

    /// <summary>
    /// 当虚拟物品充值成功时调用
    /// </summary>
    public static void LogPaySuccess(string transactionId, string paymentType, string currencyType, double realCoinNum,
        long virtualCoinNum, string iapName, long iapNum)
    {
    }

    /// <summary>
    /// 当用户订阅时调用
    /// </summary>
    public static void LogSubscribe(string subscriptionId, string paymentType, string currencyType, double realCoinNum)
    {
    }

    /// <summary>
    /// 在第三方广告是否可以播放状态回调时调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告）
    /// 聚合广告需要在拉取数据成功时调用
    /// </summary>  
    public static void LogAdvReady(string trigger,ADVType advType, bool isReady)
    {

    }

    /// <summary>
    /// 在开始第三方广告播放前调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告，
    /// 聚合广告请务必确保广告请求都经由聚合SDK封装好的接口进行，以确保聚合回调的准确性）
    /// </summary>
    public static void LogAdvOpen(string trigger, ADVType advType)
    {
    }

    /// <summary>
    /// 在第三方广告播放成功后,或者第三方广告回调播放成功广告内容时调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告， 无法确定内容是否播放完成）
    /// </summary>   
    public static void LogAdvContentShow(string trigger, ADVType advType)
    {
    }
    /// <summary>
    /// 在第三方广告内容被点击时调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告）
    /// </summary>  
    public static void LogAdvContentClick(string trigger, ADVType advType)
    {
    }

    /// <summary>
    /// 激励视频观看完成时调用
    /// </summary>
    public static void LogAdvRewarded(string trigger)
    {
    }

    /// <summary>
    /// 在第三方广告关闭时调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告）
    /// </summary> 
    public static void LogAdvClose(string trigger, ADVType advType)
    {
    }

    /// <summary>
    /// 当账户注册成功时调用
    /// </summary>
    public static void LogRegister(string accountId, string accountType, int age, Gender gender)
    {
    }
    /// <summary>
    /// The body is empty, so the account details passed here are dropped.
    /// </summary>
    public static void LogLogin(string accountId, string accountLevel)
    {
    }

    /// <summary>
    /// 获取Cloud的某个配置项
    /// </summary>
    /// <param name="fileName">键</param>
    /// <returns>对应的json字符串结果</returns>
    public static string GetCloudFileContent(string fileName)
    {
        // Every file name gets the same empty result.
        return "";
    }

    /// <summary>
    /// 记录Flurry自定义事件
    /// </summary>
    public static void LogFlurry(string eventId, Dictionary<string, string> parameters)
    {
    }

    /// <summary>
    /// 记录Branch事件
    /// </summary>
    public static void LogBranch(BranchEvent e)
    {
    }

}
