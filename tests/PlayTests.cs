/*
 * Drives the game through a Player, whose Run takes named actions such as "tap", "knock" or
 * "Form.Method" and whose Wait advances time, then checks shared state in TestGame.Data,
 * GameEntry.gameEntry and the statics of GunControl. Each test begins with TestGame.Start, which
 * clears singletons and recorded service calls, so no test sees another's leftovers. The tests
 * cover firing and its guards, loading and unloading levels on tuopan, failure and revive through
 * BattleForm, restart, and the victory rewards and unlock panels. Pooled tells a live pooled
 * object from one that has gone back to the pool.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Looks only at the direct children of objects and returns the first whose name matches and
    /// whose own GameObject is active, else null. An inactive child counts as returned to the pool,
    /// so a null result after a wait means the ball was recycled.
    /// </summary>
    private static Transform Pooled(string name) =>
        Enumerable.Range(0, GameEntry.gameEntry.objects.childCount).Select(GameEntry.gameEntry.objects.GetChild).FirstOrDefault(t => t.name == name && t.gameObject.activeSelf);

    [Fact]
    public void ATapFiresABallOnlyWhileFiringIsOnAndBallsAreLeft()
    {
        // With no folder Start uses a fresh temp folder, so the save begins from defaults.
        Player player = TestGame.Start();
        player.Run("MainForm.StartGame");
        int balls = TestGame.Data.PaodanNum;
        player.Run("tap");
        Assert.Equal(balls - 1, TestGame.Data.PaodanNum);
        // One tap spends one ball, and the label shows the new count as text.
        Assert.Equal((balls - 1).ToString(), GameEntry.gameEntry.paodanNum.text);
        Assert.NotNull(Pooled("ball"));
        // After 3.5 seconds the fired ball is inactive again, so Pooled finds nothing.
        player.Wait(3.5f);
        Assert.Null(Pooled("ball"));

        // Three guards each block a tap: CanFire off, tuopan inactive, and zero balls. Each guard
        // is restored before the next, so only one is off at a time, and an unchanged PaodanNum
        // shows the tap did nothing.
        GunControl.CanFire = false;
        player.Run("tap");
        Assert.Equal(balls - 1, TestGame.Data.PaodanNum);
        GunControl.CanFire = true;
        GameEntry.gameEntry.tuopan.SetActive(false);
        player.Run("tap");
        Assert.Equal(balls - 1, TestGame.Data.PaodanNum);
        GameEntry.gameEntry.tuopan.SetActive(true);
        TestGame.Data.PaodanNum = 0;
        player.Run("tap");
        Assert.Equal(0, TestGame.Data.PaodanNum);
        // A tap with zero balls does not fail the level; BattleForm opens only after the last ball
        // is fired and its time runs out.
        Assert.Null(TestGame.Form<BattleForm>("BattleForm"));
    }

    [Fact]
    public void SpecialFireUsesNoBallAndASkinChangeSwitchesTheGun()
    {
        Player player = TestGame.Start();
        player.Run("MainForm.StartGame");
        int balls = TestGame.Data.PaodanNum;
        // The armed special shot spends no ball, clears isFireSpecial after one shot and leaves a
        // HuoJianBullet in the pool.
        player.Run("MainForm.OnSpecialClick");
        player.Run("tap");
        Assert.Equal(balls, TestGame.Data.PaodanNum);
        Assert.False(GunControl.isFireSpecial);
        Assert.NotNull(Pooled("HuoJianBullet"));

        // Skin 3 has paoIndex 2 in cannonSkinDict, so the skin event selects guns[2] and turns the
        // first gun off.
        TestGame.Data.PaoSkin = 3;
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ChangePaoSkin);
        Assert.Same(GameEntry.gameEntry.guns[2], GameEntry.gameEntry.gunControl);
        Assert.False(GameEntry.gameEntry.guns[0].gameObject.activeSelf);
        // SetGun(9) must leave gunControl on guns[2].
        GameEntry.gameEntry.SetGun(9);
        Assert.Same(GameEntry.gameEntry.guns[2], GameEntry.gameEntry.gunControl);
    }

    [Fact]
    public void StartGameLoadsALevelOntoTheTrayAndReturnMainTakesItOff()
    {
        Player player = TestGame.Start();
        player.Run("MainForm.StartGame");
        string name = TestGame.Data.curLevelName;
        // The ball count comes from bulletConsumptionDict under the level name, and the level is
        // added to tuopan as its first child under that same name.
        Assert.Equal(GameConfig.Instance.bulletConsumptionDict[name].mNum, TestGame.Data.PaodanNum);
        Assert.Contains(name, TestGame.Data.LvNames);
        Assert.Equal(name, GameEntry.gameEntry.tuopan.transform.GetChild(0).name);
        Assert.False(TestGame.Main.menu.activeSelf);
        player.Wait(2);
        // Two seconds after starting, the camera sits at y ≈ 1; after ReturnMain it rises above
        // 1.1 and the tray is emptied and hidden.
        Assert.InRange(Camera.main.transform.localPosition.y, 0.99f, 1.01f);

        player.Run("MainForm.ReturnMain");
        player.Wait(2);
        Assert.True(Camera.main.transform.localPosition.y > 1.1f);
        Assert.Equal(0, GameEntry.gameEntry.tuopan.transform.childCount);
        Assert.False(GameEntry.gameEntry.tuopan.activeSelf);
        Assert.False(TestGame.Data.isGameing);

        player.Run("DemoFrom.OpenSevenLevel");
        // PlayerLoop.Components returns the live components of a type; the test takes the first
        // DemoFrom.
        DemoFrom demo = (DemoFrom)PlayerLoop.Components(typeof(DemoFrom)).First();
        Assert.True(demo.returnBtn.activeSelf && !demo.levelBtn.activeSelf);
        int balls = TestGame.Data.PaodanNum;
        player.Run("tap");
        Assert.Equal(balls - 1, TestGame.Data.PaodanNum);
        player.Run("DemoFrom.ReturnMain");
        // DemoFrom.ReturnMain turns off firing, the game flag and the tray together.
        Assert.False(GunControl.CanFire || TestGame.Data.isGameing || GameEntry.gameEntry.tuopan.activeSelf);
    }

    [Fact]
    public void LevelRowsAndNamesFollowTheCheckpoint()
    {
        Player player = TestGame.Start();
        // Checkpoint 9 loads the config row with id 5.
        TestGame.Data.Checkpoints = 9;
        GameControl.Instance.LoadLV();
        Assert.Equal(5, TestGame.Data.CurLvConfig.id);

        TestGame.Data.Checkpoints = 3;
        GameControl.Instance.LoadLV();
        // Checkpoint 3 uses the mid-level names of its row, which the config test shows as mid_1
        // and mid_2.
        Assert.StartsWith("mid_", TestGame.Data.curLevelName);

        TestGame.Data.Checkpoints = 1;
        TestGame.Data.LvNames.AddRange(new[] { "lv_1", "lv_2", "lv_3" });
        GameControl.Instance.LoadLV();
        // Names already in LvNames are dropped on load; afterwards the list holds only the level
        // just loaded.
        Assert.Equal(new[] { TestGame.Data.curLevelName }, TestGame.Data.LvNames);
    }

    [Fact]
    public void TheLastBallWithoutTheGoalOpensBattleFormAndReviveGivesThreeBalls()
    {
        Player player = TestGame.Start();
        player.Run("MainForm.StartGame");
        TestGame.Data.PaodanNum = 1;
        player.Run("tap");
        // The last ball's knock counts; the level fails when the ball has had its time.
        player.Run("knock");
        // The failure waits for the last ball's time, so BattleForm is not open right after the
        // knock.
        Assert.Null(TestGame.Form<BattleForm>("BattleForm"));
        player.Wait(3);
        Assert.NotNull(TestGame.Form<BattleForm>("BattleForm"));
        Assert.False(GunControl.CanFire);
        // The failure turns firing off, counts one death and records exactly one failed quest.
        Assert.Equal(1, TestGame.Data.deadNum);
        Assert.Single(MachbirdSDK.questsFailed);
        player.Run("knock");
        player.Run("knock");
        // Knocks after the failure add nothing: KillNum stays at the one counted before it.
        Assert.Equal(1, TestGame.Data.KillNum);
        // The countdown shows the failure panel once.
        player.Wait(10);
        Assert.Single(talkingData.TalkingDataJSB.events, e => e == "31003");

        player.Run("BattleForm.ShowAdvertisement");
        // Revive sets the balls to 3, closes BattleForm and turns firing back on, so the next
        // knock counts again (KillNum 2).
        Assert.Equal(3, TestGame.Data.PaodanNum);
        Assert.Null(TestGame.Form<BattleForm>("BattleForm"));
        Assert.True(GunControl.CanFire);
        player.Run("knock");
        Assert.Equal(2, TestGame.Data.KillNum);

        player.Run("video off");
        TestGame.Data.PaodanNum = 1;
        player.Run("tap");
        player.Wait(3);
        // Even with video turned off, calling ShowAdvertisement directly on the open form still
        // restores 3 balls.
        TestGame.Form<BattleForm>("BattleForm").ShowAdvertisement();
        Assert.Equal(3, TestGame.Data.PaodanNum);
    }

    [Fact]
    public void RestartShowsTheInterstitialWhenTheCloudGateIsOpenElsePlaysAgain()
    {
        Player player = TestGame.Start();
        player.Run("MainForm.StartGame");
        // deadNum starts at 1, so this failure is not the first.
        TestGame.Data.deadNum = 1;
        TestGame.Data.PaodanNum = 1;
        player.Run("tap");
        player.Wait(3);
        player.Run("BattleForm.ReStart");
        // The first ReStart requests a TableScreen interstitial, resets deadNum and keeps
        // BattleForm open.
        Assert.Contains(((int)AdvertType.TableScreen).ToString(), ad.AdvertisementJSB.requests);
        // Ticks are 100-nanosecond units, so dividing by 1e7 gives seconds; the 115–120.1 range
        // means nextadtime sits about 120 seconds ahead, with slack for time spent in the test.
        Assert.InRange(GameEntry.gameEntry.nextadtime - System.DateTime.Now.Ticks / 1e7, 115, 120.1);
        Assert.Equal(0, TestGame.Data.deadNum);
        Assert.NotNull(TestGame.Form<BattleForm>("BattleForm"));

        // 再来一次 replays the failed level, loaded once.
        string level = TestGame.Data.curLevelName;
        player.Run("BattleForm.ReStart");
        Assert.Null(TestGame.Form<BattleForm>("BattleForm"));
        Assert.True(GunControl.CanFire && TestGame.Data.isGameing);
        Assert.Equal(new[] { level }, TestGame.Data.LvNames);
        // The replayed level is loaded once: one name in LvNames and one child on tuopan.
        Assert.Equal(1, GameEntry.gameEntry.tuopan.transform.childCount);

        TestGame.Data.PaodanNum = 1;
        player.Run("tap");
        player.Wait(3);
        // ReLoadCurLv opens BattleForm with its first argument as the tips1 text.
        BattleForm.ReLoadCurLv("a", "0");
        Assert.Equal("a", TestGame.Form<BattleForm>("BattleForm").BattleNoAdsTips.tips1.text);
        player.Run("BattleForm.OpenRankForm");
        Assert.NotNull(TestGame.Form<RankForm>("RankForm"));
        player.Run("BattleForm.BackMainHome");
        Assert.Null(TestGame.Form<BattleForm>("BattleForm"));
        // BackMainHome closes BattleForm and hides the tray.
        Assert.False(GameEntry.gameEntry.tuopan.activeSelf);
    }

    [Fact]
    public void KnocksUpToTheGoalClearTheLevelAndTheRewardsPay()
    {
        Player player = TestGame.Start();
        player.Run("MainForm.StartGame");
        for (int i = 0; i < 3; i++)
            player.Run("knock");
        // Three knocks reach the goal of the first level: victory opens, Checkpoints moves to 2
        // and GoodPoints counts the 3 knocks.
        Assert.True(VictoryForm.Instance.gameObject.activeSelf);
        Assert.Equal(2, TestGame.Data.Checkpoints);
        Assert.Equal(3, TestGame.Data.GoodPoints);
        int gold = int.Parse(VictoryForm.Instance.randomGold.text);
        player.Run("VictoryForm.BoxBtn");
        // BoxBtn pays randomGold once, closes the victory form and keeps the game running for the
        // next level.
        Assert.Equal(gold, TestGame.Data.Money);
        Assert.False(VictoryForm.Instance.gameObject.activeSelf);
        Assert.True(TestGame.Data.isGameing);

        for (int i = 0; i < 3; i++)
            player.Run("knock");
        int gold2 = int.Parse(VictoryForm.Instance.randomGold.text);
        player.Run("VictoryForm.DoubleReward");
        // DoubleReward pays twice the shown gold; with gold = g and gold2 = h, Money ends at g +
        // 2h.
        Assert.Equal(gold + 2 * gold2, TestGame.Data.Money);
        // Level 2 passed: the cannon of that level is offered.
        Assert.True(NewGetPanel.Instance.gameObject.activeSelf);
        // A "Receive" sprite means the cannon is granted without videos; a skin that needs videos
        // shows "unlock" instead.
        Assert.Equal("Receive", NewGetPanel.Instance.UnlockBtn.spriteName);
    }

    [Fact]
    public void BulletRewardCountsTheOfferedBulletDownAndGrantsItAtZero()
    {
        Player player = TestGame.Start();
        player.Run("MainForm.StartGame");
        for (int i = 0; i < 3; i++)
            player.Run("knock");
        // Clearing the first level offers the special bullet with id 2.
        Assert.Equal(2, GameEntry.gameEntry.SpecialId);
        player.Run("VictoryForm.BulletReward");
        Assert.Equal(2, TestGame.Data.bulletVideoDic[2].playCount);
        // After the first BulletReward, playCount is 2 while the label reads 1/3.
        Assert.Equal(TextManage.Unlock + " 1/3", SuperFirePlane.Instance.superFireNum.text);
        player.Run("VictoryForm.BulletReward");
        player.Run("VictoryForm.BulletReward");
        Assert.Equal(TextManage.Receive, SuperFirePlane.Instance.superFireNum.text);
        // After three rewards the bullet is bought, equipped and shown as zidan_2 on the special
        // button.
        Assert.Equal(2, TestGame.Data.CurrentSuperFireId);
        Assert.Equal(1, TestGame.Data.bullets[2].isBuy);
        Assert.Equal("zidan_2", TestGame.Main.specialicon.spriteName);
        player.Run("VictoryForm.BulletReward");
        // A fourth reward leaves playCount at 0.
        Assert.Equal(0, TestGame.Data.bulletVideoDic[2].playCount);
        player.Run("VictoryForm.BoxBtn");
        Assert.False(SuperFirePlane.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void NewSkinIsReceivedAtOnceOrAfterItsVideos()
    {
        Player player = TestGame.Start();
        // Starting at checkpoint 2 makes the cleared level offer skin 2.
        TestGame.Data.Checkpoints = 2;
        player.Run("MainForm.StartGame");
        for (int i = 0; i < 3; i++)
            player.Run("knock");
        player.Run("VictoryForm.BoxBtn");
        player.Run("NewGetPanel.GetNewItem");
        Assert.Equal(2, TestGame.Data.PaoSkin);
        Assert.Equal(1, TestGame.Data.skins[2].isBuy);
        // Skin 2 maps to guns[1]; receiving it equips it and closes the panel while play goes on.
        Assert.Same(GameEntry.gameEntry.guns[1], GameEntry.gameEntry.gunControl);
        Assert.False(NewGetPanel.Instance.gameObject.activeSelf);
        Assert.True(TestGame.Data.isGameing);

        for (int i = 0; i < 3; i++)
            player.Run("knock");
        player.Run("VictoryForm.BoxBtn");
        Assert.Equal("unlock", NewGetPanel.Instance.UnlockBtn.spriteName);
        player.Run("NewGetPanel.GetNewItem");
        // The next offer, skin 4, needs videos: the first GetNewItem plays one, playCount becomes
        // 1 and the panel stays open.
        Assert.Equal(1, TestGame.Data.cannonVideoDic[4].playCount);
        Assert.True(NewGetPanel.Instance.gameObject.activeSelf);
        player.Run("NewGetPanel.GetNewItem");
        Assert.Equal(4, TestGame.Data.PaoSkin);
        Assert.Equal(1, TestGame.Data.skins[4].isBuy);
        Assert.False(NewGetPanel.Instance.gameObject.activeSelf);
    }
}
