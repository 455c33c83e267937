/*
 * Checks the service glue and the data layers that run beside play: rewarded-video callbacks by
 * method name, ad close and reward events, interstitial closing by adType, quest failure logging,
 * config tables and cloud JSON, level name picking, and the handler lifecycle of GameEventManager.
 * The fake SDKs keep their requests and events in static lists that TestGame.Start clears, which
 * is what the assertions read.
 */
using System.Collections.Generic;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void ARewardedVideoCallsBackTheNamedMethodAndAdCallbacksLogAndSendEvents()
    {
        Player player = TestGame.Start();
        player.Run("MainForm.StartGame");
        TestGame.Data.PaodanNum = 0;
        Advertisement.ShowExtraRewardVideo();
        // The request string pairs a number with the name of the method the reward calls back;
        // "wait 0" lets that callback run before the balls are checked.
        Assert.Contains("1 OnExtraReward", ad.AdvertisementJSB.requests);
        player.Run("wait 0");
        Assert.Equal(3, TestGame.Data.PaodanNum);

        List<GameEventType> sent = new List<GameEventType>();
        // The handler records only the two rewarded-video events it is registered for.
        GameEntry.gameEntry.gameEvent.AddHandler((e, args) => sent.Add(e), GameEventType.onRewardedVideoAdClosedEvent, GameEventType.onRewardedVideoAdRewardedEvent);
        player.Run("RewardAd.OnAdClosed");
        Assert.Equal(new[] { GameEventType.onRewardedVideoAdClosedEvent }, sent);
        GameEntry.gameEntry.adType = AdType.AT_Again;
        player.Run("RewardAd.OnAdReward");
        player.Run("RewardAd.OnAdClosed");
        // Reward then close adds only onRewardedVideoAdRewardedEvent to the list.
        Assert.Equal(new[] { GameEventType.onRewardedVideoAdClosedEvent, GameEventType.onRewardedVideoAdRewardedEvent }, sent);
        Assert.Contains("21002", talkingData.TalkingDataJSB.events);

        TestGame.Data.playTime = 50;
        GameEntry.gameEntry.adType = AdType.AT_PlanA;
        InterstitialAd.Instance.OnAdClosed();
        // Closing an interstitial under AT_PlanA leaves playTime alone; under AT_PlanB it resets
        // playTime to 0 and logs an event.
        Assert.Equal(50, TestGame.Data.playTime);
        GameEntry.gameEntry.adType = AdType.AT_PlanB;
        InterstitialAd.Instance.OnAdClosed();
        Assert.Equal(0, TestGame.Data.playTime);
        Assert.Contains("24004", talkingData.TalkingDataJSB.events);

        MachbirdLog.Instance.LogQuestFailed(7, "lv_x", 1, 2);
        // The failure is recorded as the id and the level name joined by a space.
        Assert.Contains("7 lv_x", MachbirdSDK.questsFailed);
    }

    [Fact]
    public void ConfigTablesAndCloudJsonFillTheirDictionaries()
    {
        TestGame.Start();
        GameConfig config = GameConfig.Instance;
        // Skin 3 costs 200 and uses gun index 2, which is why skin 3 equips guns[2] elsewhere.
        Assert.Equal(2, config.cannonSkinDict[3].paoIndex);
        Assert.Equal(200, config.cannonSkinDict[3].mMoney);
        Assert.Equal(UnlockType.LevelDiamondAndAd, config.SuperFireInfoDict[4].UnlockType);
        Assert.Equal(SuperFireType.Hole, config.SuperFireInfoDict[4].SuperFireType);
        Assert.Equal(new[] { "mid_1", "mid_2" }, config.LevelConfigDict[3].midlevelName);
        Assert.Equal(new[] { 3 }, config.LevelConfigDict[3].midlevelNum);
        // Level 3 lists mid_1 and mid_2 for checkpoint 3; level 1 has no mid levels.
        Assert.Empty(config.LevelConfigDict[1].midlevelNum);
        Assert.Equal(8, config.bulletConsumptionDict["mid_1"].mNum);

        config.AnalyzeCloudConfig("{\"configs\":[{\"id\":7,\"level\":2,\"type\":\"x\",\"isOpen\":0,\"argX\":9}]}");
        Assert.Equal(9, config.cloudDict[7].argX);
        // Parsing replaces the whole dictionary: id 4, present after start, is gone.
        Assert.False(config.cloudDict.ContainsKey(4));

        TestGame.Data.LvNames.Add("lv_1");
        for (int i = 0; i < 20; i++)
            Assert.Contains(LevelConfig.GetUsableLV(1), new[] { "lv_2", "lv_3", "" });
        Assert.Equal("", LevelConfig.GetUsableLV(99));
        // An unknown level id gives an empty name and a null config.
        Assert.Null(LevelConfig.LoadLVConfigByID(99));
    }

    [Fact]
    public void EventHandlersGetTheirEventsUntilRemoved()
    {
        GameEventManager events = new GameEventManager();
        List<string> got = new List<string>();
        GameEventHandler handler = (e, args) => got.Add(e + ":" + args.Length);
        events.AddHandler(handler, GameEventType.Fire, GameEventType.GoldUpdate);
        events.SendEvent(GameEventType.Fire, 1, 2);
        events.SendEvent(GameEventType.GoldUpdate);
        events.SendEvent(GameEventType.EnemyDie);
        // A handler gets only the types it was added for, along with the arguments sent; EnemyDie
        // had no handler yet.
        Assert.Equal(new[] { "Fire:2", "GoldUpdate:0" }, got);

        events.DelHandler(GameEventType.Fire, handler);
        events.SendEvent(GameEventType.Fire);
        events.ClearHandler(GameEventType.GoldUpdate);
        events.SendEvent(GameEventType.GoldUpdate);
        events.AddHandler(handler, GameEventType.EnemyDie);
        events.ClearAllHandler();
        events.SendEvent(GameEventType.EnemyDie);
        // DelHandler removes one type, ClearHandler clears one type and ClearAllHandler clears all
        // of them, including the EnemyDie handler added just before it, so the count stays at 2.
        Assert.Equal(2, got.Count);
    }
}
