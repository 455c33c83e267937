/// <summary>
/// Fills a new SavedData with first-run defaults: starting selections, an ad-point count, music and
/// vibration switched on, and a filled leaderboard. It also builds one video-count list and one
/// ownership list for each of the three item catalogs in GameConfig (cannon skins, scene skins and
/// super-fire entries). SavedDataController calls FillInitialData when no stored data can be
/// loaded, and again on reset. GameConfig's dictionaries must therefore be ready before the first
/// SavedData access.
/// </summary>
public class GameDataController : SavedDataController<SavedData> {
    protected override void FillInitialData(SavedData initialData) {
        // The cannon and scene selections of 1 match the id-1 entries that the skin loops below
        // mark as bought and installed.
        initialData.checkpoints = 1;
        initialData.SuperFireId = 1;
        initialData.paoSkinId = 1;
        initialData.mapSkinId = 1;
        initialData.adpoints = 5;
        initialData.skins = new System.Collections.Generic.List<Skinrate>();
        initialData.scenes = new System.Collections.Generic.List<Skinrate>();
        initialData.bullets = new System.Collections.Generic.List<Skinrate>();
        initialData.RankInfo = new System.Collections.Generic.List<UserRankInfo>();
        initialData.isMusicOn = true;
        initialData.isZhendong = true;
        // Adds 1000 generated rivals. rank_id is the loop index and user_id runs from "1" to
        // "1000". The integer Random.Range excludes its upper bound, so each time falls between
        // 10000 and 49999.
        for (var i = 0; i < 1000; i++) {
            var info = new UserRankInfo();
            info.user_name = RandomNameMgr.Instance.RandomName();
            info.country_id = RandomNameMgr.Instance.RandomCountry();
            info.rank_id = i;
            info.user_id = (i + 1).ToString();
            info.time = UnityEngine.Random.Range(10000, 50000);
            info.dataTime = System.DateTime.Now;
            initialData.RankInfo.Add(info);
        }

        // The player's own entry uses user_id "0" and time 0, which keeps it apart from the
        // generated ids. Its rank_id is not recalculated after the sort.
        var me = new UserRankInfo();
        me.user_name = "MY";
        me.country_id = "qizhi_01";
        me.rank_id = 1;
        me.user_id = "0";
        me.time = 0;
        me.dataTime = System.DateTime.Now;
        initialData.RankInfo.Add(me);

        // Negating CompareTo sorts the list by time in descending order: times of 30000, 12000 and
        // 0 end up in that order. Every generated time is at least 10000, so the player's entry
        // with time 0 always lands last of the 1001 entries.
        initialData.RankInfo.Sort((x, y) => -x.time.CompareTo(y.time));


        // The game counter starts at zero.
        initialData.gameCount = 0;

        // Records the ad-view count of each cannon skin from its mAdcout. The duplicate check
        // compares the dictionary key, while the stored id comes from the value's id field.
        initialData.cannonVideoDic = new System.Collections.Generic.List<VideoData>();
        foreach (var item in Singleton<GameConfig>.Instance.cannonSkinDict) {
            if (!initialData.cannonVideoDic.Exists(existing => existing.id == item.Key)) {
                var data = new VideoData();
                data.id = item.Value.id;
                data.playCount = item.Value.mAdcout;
                initialData.cannonVideoDic.Add(data);
            }
        }

        initialData.sceneVideoDic = new System.Collections.Generic.List<VideoData>();
        foreach (var item in Singleton<GameConfig>.Instance.sceneSkinDict) {
            if (!initialData.sceneVideoDic.Exists(existing => existing.id == item.Key)) {
                var data = new VideoData();
                data.id = item.Value.id;
                data.playCount = item.Value.mAdcout;
                initialData.sceneVideoDic.Add(data);
            }
        }

        // Super-fire entries take their id from Id and their count from UnlockAd, unlike the two
        // skin catalogs.
        initialData.bulletVideoDic = new System.Collections.Generic.List<VideoData>();
        foreach (var item in Singleton<GameConfig>.Instance.SuperFireInfoDict) {
            if (!initialData.bulletVideoDic.Exists(existing => existing.id == item.Key)) {
                var data = new VideoData();
                data.id = item.Value.Id;
                data.playCount = item.Value.UnlockAd;
                initialData.bulletVideoDic.Add(data);
            }
        }




        // Fills the skins list created empty above. Only the cannon with id 1 starts bought,
        // first-got and installed. Every other cannon starts as OpenButNotBuy, with videoCount set
        // to its ad count, so the video count equals mAdcout.
        foreach (var item in Singleton<GameConfig>.Instance.cannonSkinDict) {
            if (!initialData.skins.Exists(existing => existing.id == item.Key)) {
                var s = new Skinrate();
                s.id = item.Value.id;
                if (s.id == 1) {
                    s.isBuy = 1;
                    s.redPoint = 0;
                    s.firstGet = 1;
                    s.videoCount = 0;
                    s.cannonState = (int)CannonState.Install;
                }
                else {
                    s.isBuy = 0;
                    s.redPoint = 0;
                    s.firstGet = 0;
                    s.videoCount = item.Value.mAdcout;
                    s.cannonState = (int)CannonState.OpenButNotBuy;
                }

                initialData.skins.Add(s);
            }
        }

        // Replaces the scenes list, which is still empty at this point. The scene entries then
        // follow the same id-1 rule as the cannons.
        initialData.scenes = new System.Collections.Generic.List<Skinrate>();
        foreach (var item in Singleton<GameConfig>.Instance.sceneSkinDict) {
            if (!initialData.scenes.Exists(existing => existing.id == item.Key)) {
                var s = new Skinrate();
                if (item.Value.id == 1) {
                    s.id = item.Value.id;
                    s.isBuy = 1;
                    s.redPoint = 0;
                    s.firstGet = 1;
                    s.videoCount = 0;
                    s.cannonState = (int)CannonState.Install;
                }
                else {
                    s.id = item.Value.id;
                    s.isBuy = 0;
                    s.redPoint = 0;
                    s.firstGet = 0;
                    s.videoCount = item.Value.mAdcout;
                    s.cannonState = (int)CannonState.OpenButNotBuy;

                }

                initialData.scenes.Add(s);
            }
        }

        // Bullet ownership depends on UnlockType rather than id, so any number of super-fire
        // entries can start as bought and installed.
        foreach (var item in Singleton<GameConfig>.Instance.SuperFireInfoDict) {
            if (!initialData.bullets.Exists(existing => existing.id == item.Key)) {
                var s = new Skinrate();
                if (item.Value.UnlockType == UnlockType.Unlocked) {
                    s.id = item.Value.Id;
                    s.isBuy = 1;
                    s.redPoint = 0;
                    s.firstGet = 1;
                    s.videoCount = 0;
                    s.cannonState = (int)CannonState.Install;
                }
                else {
                    s.id = item.Value.Id;
                    s.isBuy = 0;
                    s.redPoint = 0;
                    s.firstGet = 0;
                    s.videoCount = item.Value.UnlockAd;
                    s.cannonState = (int)CannonState.OpenButNotBuy;
                }

                initialData.bullets.Add(s);
            }
        }
    }
}
