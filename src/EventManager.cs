using System;

/// <summary>
/// Callers that pass no extra arguments give handlers an empty args array, not null.
/// </summary>
public delegate void GameEventHandler(GameEventType evt, params System.Object[] args);

public enum ItemType
{
    /// <summary>
    /// Starts at 1, so a default ItemType (0) matches no member.
    /// </summary>
    SkinItem = 1,
    SceneItem = 2,
    BulletItem = 3
}
/// <summary>
/// 枚举游戏事件
/// </summary>
public enum GameEventType
{
    /// <summary>
    /// Begin is 0 and End is declared last, so End's value equals the number of entries before it.
    /// </summary>
    Begin = 0,

    EnemyDie,//敌人死亡

    Fire,//发射子弹

    ChangePaoSkin,//切换炮台皮肤
    ChangeMapSkin,//切换地图皮肤

    GoldUpdate,//更新金币

    ShowTips,   //提示信息

    #region Ad
    //IronSourceRewardedVideo
    onRewardedVideoAdOpenedEvent, //激励视频显示
    onRewardedVideoAdClosedEvent, //激励视频消失
    onRewardedVideoAvailabilityChangedEvent, //激励视频可用状态变化
    onRewardedVideoAdStartedEvent,//激励视频开始
    onRewardedVideoAdEndedEvent,  //激励视频结束
    onRewardedVideoAdRewardedEvent, //关闭激励视频后回调
    onRewardedVideoAdClickedEvent,//玩家点击激励视频上的某个位置时回调
    onRewardedVideoAdShowFailedEvent,//激励视频显示失败时回调

    #endregion
    //SelectItem
    SelectPaoSkin,//检测一遍选中炮台
    SelectMapSkin,//检测一遍选中地图


    #region Ad
    //IronSourceInterstitial
    onInterstialVideoAdOpenedEvent,//插页式视频广告展示时的回调
    onInterstialVideoAdClosedEvent, //关闭插页式视频广告时的回调
    isInterstitialReadyFailedEvent,//视频广告状态返回
    InterstitialAdShowFailedEvent, //视频广告播放失败时的回调
    #endregion

    End,
}

#region 事件管理者
/// <summary>
/// DelHandler takes the event before the handler, the reverse of AddHandler's argument order.
/// </summary>
public interface IGameEventManager
{
    /// <summary>
    /// 添加处理函数
    /// </summary>
    /// <param name="handler"></param>
    void AddHandler(GameEventHandler handler, params GameEventType[] events);

    /// <summary>
    /// 删除处理函数
    /// </summary>
    /// <param name="handler"></param>
    /// <param name="e"></param>
    void DelHandler(GameEventType e, GameEventHandler handler);
    /// <summary>
    /// 清理某类事件的所有事件处理函数
    /// </summary>
    /// <param name="e"></param>
    void ClearHandler(GameEventType e);
    /// <summary>
    /// 清理所有事件处理函数
    /// </summary>
    void ClearAllHandler();
    void SendEvent(GameEventType e, params System.Object[] args);
}
#endregion
