using System.Collections.Generic;

/// <summary>
/// Instance wrapper whose methods match TalkingData's names. All bodies are empty except
/// LogQuestFailed, so the calls RewardAd makes through here for show, click, close and reward
/// record nothing.
/// </summary>
public class MachbirdLog : Singleton<MachbirdLog>{


    /// <summary>
    /// 当主界面（初始界面）将要展示时调用
    /// 请确保开始渲染游戏出现的第一个画面前调用
    /// </summary>
    public void LogMainPageShow()
    {
    }

    /// <summary>
    /// 当关卡开始时（调用关卡开始接口之前）调用
    /// </summary>
    public void LogQuestBegin(int questIndex, string questName, int progress, int times)
    {
    }

    /// <summary>
    /// 当关卡通过时调用
    /// </summary>
    public void LogQuestCompleted(int questIndex, string questName, int progress, int times)
    {
    }

    /// <summary>
    /// 当关卡失败时调用
    /// </summary>
    public void LogQuestFailed(int questIndex, string questName, int progress, int times)
    {
        // This is the only method here that forwards anything. It always passes QuestType.MAIN and
        // passes questName for both name arguments. progress and times go through unchanged.
        MachbirdSDK.LogQuestFailed(questIndex, QuestType.MAIN, questName, questName, progress, times);
    }

    /// <summary>
    /// 当用户购买虚拟物品时调用 
    /// </summary>
    public void LogBuy(string itemName)
    {
    }

    /// <summary>
    /// 当用户销售虚拟物品时调用 
    /// </summary>
    public void LogSell(string itemName, long itemNum, double itemTotalPrice)
    {
    }

    /// <summary>
    /// 当虚拟物品充值成功时调用 
    /// </summary> 
    public void LogPaySuccess(string transactionId, string paymentType, string currencyType, double realCoinNum, long virtualCoinNum, string iapName, long iapNum)
    {
    }

    /// <summary>
    /// 当用户订阅时调用 
    /// </summary>
    public void LogSubscribe(string subscriptionId, string paymentType, string currencyType, double realCoinNum)
    {
    }

    /// <summary>
    /// 在第三方广告是否可以播放状态回调时调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告） 
    /// 聚合广告需要在拉取数据成功时调用 
    /// </summary>
    public void LogAdvReady(string trigger, ADVType advType, bool isReady)
    {

    }

    /// <summary>
    /// 在开始第三方广告播放前调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告，
    /// 聚合广告请务必确保广告请求都经由聚合SDK封装好的接口进行，以确保聚合回调的准确性）
    /// </summary>
    public void LogAdvOpen(string trigger, ADVType advType)
    {

    }

    /// <summary>
    /// 在第三方广告播放成功后,或者第三方广告回调播放成功广告内容时调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告， 无法确定内容是否播放完成）
    /// </summary>
    public void LogAdvContentShow(string trigger, ADVType advType)
    {
    }

    /// <summary>
    /// 在第三方广告内容被点击时调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告）
    /// </summary>
    public void LogAdvContentClick(string trigger, ADVType advType)
    {

    }

    /// <summary>
    /// 激励视频观看完成时调用
    /// </summary>
    public void LogAdvRewarded(string trigger)
    {

    }

    /// <summary>
    /// 在第三方广告关闭时调用（目前支持以下广告类型：插屏广告、激励视频、Banner广告）
    /// </summary>
    public void LogAdvClose(string trigger, ADVType advType)
    {

    }

    /// <summary>
    /// 当账户注册成功时调用
    /// </summary>
    public void LogRegister(string accountId, string accountType, int age, Gender gender)
    {

    }

    /// <summary>
    /// 当账户登录成功时调用
    /// </summary>
    public void LogLogin(string accountId, string accountLevel)
    {
    }

    /// <summary>
    /// 记录自定义事件（包括自定义关卡事件）
    /// </summary>
    public void LogCustomEvent(string eventId, string paramKey, string paramValue)
    {

    }

    /// <summary>
    /// 获取Cloud的某个配置项
    /// </summary>
    /// <param name="fileName">键</param>
    /// <returns>对应的json字符串结果</returns>
    public string GetCloudFileContent(string fileName)
    {
        // Returns an empty string for any fileName, so a caller parsing it as JSON gets empty
        // input.
        return "";
    }

    /// <summary>
    /// 记录Flurry自定义事件
    /// </summary>
    public void LogFlurry(string eventId, Dictionary<string, string> parameters)
    {

    }

    /// <summary>
    /// 记录Branch事件
    /// </summary>
    public void LogBranch(BranchEvent e)
    {

    }

}
