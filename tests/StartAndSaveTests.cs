/*
 * Starting from an empty folder writes Save/player.json with default data, and starting again in
 * that folder reads it back. Loading survives an unreadable file by falling back to defaults, and
 * ResetData puts defaults on disk. Play time adds up in real seconds and is saved. The leaderboard
 * shows whole minutes, lets bots advance once per day and keeps its ranks in sorted order;
 * RankForm draws the player row and medal rows from that list.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartAndSaveTests
{
    [Fact]
    public void FirstStartWritesDefaultsAndOpensMainSecondStartReadsTheSave()
    {
        string folder = TestGame.NewFolder();
        TestGame.Start(folder);
        SavedData saved = JsonUtility.FromJson<SavedData>(File.ReadAllText(Path.Combine(folder, "Save/player.json")));
        // A new save holds 1001 rank entries; RankForm later shows the new player at rank 1001.
        Assert.Equal(1001, saved.RankInfo.Count);
        Assert.Equal(1, saved.checkpoints);
        Assert.Equal(1, saved.skins.Single(s => s.id == 1).isBuy);
        Assert.Equal(1, GameConfig.Instance.cloudDict[4].isOpen);
        Assert.NotNull(TestGame.Main);
        Assert.Contains("10001", talkingData.TalkingDataJSB.events);
        // At first start the next interstitial is set about 180 seconds ahead.
        Assert.InRange(GameEntry.gameEntry.nextadtime - DateTime.Now.Ticks / 1e7, 175, 180.1);

        TestGame.Data.Money = 42;
        TestGame.Data.Checkpoints = 3;
        TestGame.Data.PaoSkin = 3;
        TestGame.Data.SaveData();
        TestGame.Start(folder);
        Assert.Equal(42, TestGame.Data.Money);
        Assert.Equal(3, TestGame.Data.Checkpoints);
        // The saved PaoSkin 3 is applied again on load, so the second start equips guns[2].
        Assert.Same(GameEntry.gameEntry.guns[2], GameEntry.gameEntry.gunControl);
    }

    [Fact]
    public void SavedDataRoundTripsAndAnUnreadableSaveGivesDefaults()
    {
        string folder = TestGame.NewFolder();
        TestGame.Start(folder);
        GameDataController first = GameEntry.gameEntry.gameDataController;
        first.SavedData.money = 5;
        first.SavedData.RankInfo[0].dataTime = new DateTime(2020, 1, 2, 3, 4, 5);
        first.SaveData();

        SavedData second = TestGame.Controller("Save/player.json").SavedData;
        Assert.Equal(5, second.money);
        // The DateTime in a rank entry survives the JSON round trip.
        Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), second.RankInfo[0].dataTime);
        Assert.Equal(first.SavedData.bulletVideoDic.Count, second.bulletVideoDic.Count);

        File.WriteAllText(Path.Combine(folder, "Save/player.json"), "{ not json");
        SavedData third = TestGame.Controller("Save/player.json").SavedData;
        // An unparsable file gives default data, not an exception.
        Assert.Equal(0, third.money);
        Assert.Equal(1001, third.RankInfo.Count);

        first.ResetData();
        // ResetData writes to disk: a new controller reads money 0.
        Assert.Equal(0, TestGame.Controller("Save/player.json").SavedData.money);
    }

    [Fact]
    public void PlayTimeIsAddedAndSavedAndTheLeaderboardShowsWholeMinutes()
    {
        string folder = TestGame.NewFolder();
        Player player = TestGame.Start(folder);
        player.Wait(3);
        // Three seconds of play add 2 to 3.5 seconds, and the value is already on disk.
        Assert.InRange(TestGame.Data.Playtimes, 2f, 3.5f);
        Assert.InRange(TestGame.Controller("Save/player.json").SavedData.playtimes, 2f, 3.5f);

        TestGame.Data.Playtimes = 605;
        TestGame.Data.ModifyRankInfo();
        // 605 seconds show as 10 minutes: 605 / 60 = 10.08, cut to whole minutes.
        Assert.Equal(10, TestGame.Data.getSelfInfo("0").time);
    }

    [Fact]
    public void BotsAdvanceOnceADayAndRanksFollowTheSortedOrder()
    {
        TestGame.Start();
        UserRankInfo stale = TestGame.Data.RankInfo.First(r => r.user_id != "0");
        UserRankInfo fresh = TestGame.Data.RankInfo.Last(r => r.user_id != "0");
        stale.dataTime = DateTime.Now.AddDays(-3);
        int staleTime = stale.time, freshTime = fresh.time;

        TestGame.Data.ModifyRankInfo();
        // An entry three days old gains between 160 and 238; an entry touched today gains nothing,
        // and a second call on the same day adds no more.
        Assert.InRange(stale.time - staleTime, 160, 238);
        Assert.Equal(freshTime, fresh.time);
        TestGame.Data.ModifyRankInfo();
        Assert.InRange(stale.time - staleTime, 160, 238);
        for (int i = 0; i < TestGame.Data.RankInfo.Count; i++)
        {
            Assert.Equal(i + 1, TestGame.Data.RankInfo[i].rank_id);
            // Ranks run 1 to n in order of falling time.
            Assert.True(i == 0 || TestGame.Data.RankInfo[i - 1].time >= TestGame.Data.RankInfo[i].time);
        }
    }

    [Fact]
    public void RankFormShowsThePlayerAndFillsItsRowsWithMedalsForTheTopThree()
    {
        Player player = TestGame.Start();
        player.Run("open RankForm");
        player.Run("wait 0.1");
        RankForm form = TestGame.Form<RankForm>("RankForm");
        Assert.Equal("MY", form.txtMyName.text);
        // The new player shows as "MY" at rank 1001.
        Assert.Equal("1001", form.txtMyRank.text);
        Assert.Equal(8, form.grids.transform.childCount);
        RankInfo first = form.grids.transform.GetChild(0).GetComponent<RankInfo>();
        RankInfo fourth = form.grids.transform.GetChild(3).GetComponent<RankInfo>();
        Assert.Equal("icon_1", first.iSpriteRank.spriteName);
        // The top three rows use medal sprites and leave the rank text empty; from the fourth row
        // on, the number is shown and the sprite is hidden with alpha 0.
        Assert.Equal("", first.txtRank.text);
        Assert.Equal(TestGame.Data.RankInfo[0].user_name, first.txtName.text);
        Assert.Equal("4", fourth.txtRank.text);
        Assert.Equal(0, fourth.iSpriteRank.alpha);

        player.Run("close RankForm");
        TestGame.Data.RankInfo = TestGame.Data.RankInfo.Where(r => r.rank_id <= 2 || r.user_id == "0").ToList();
        player.Run("open RankForm");
        player.Run("wait 0.1");
        form = TestGame.Form<RankForm>("RankForm");
        Assert.True(form.grids.transform.GetChild(2).gameObject.activeSelf);
        // With three entries left, only three rows are active and the rest are hidden.
        Assert.False(form.grids.transform.GetChild(3).gameObject.activeSelf);
    }
}
