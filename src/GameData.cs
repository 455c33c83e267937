/*
 * Holds the live player state for one session and mirrors it to and from the persisted SavedData
 * reached through GameEntry.gameEntry.gameDataController. InitData must run first: it seeds the
 * saved lists with an entry for every configured cannon skin, scene skin and super-fire bullet
 * that lacks one, then copies saved values into fields and builds id-keyed dictionaries over the
 * same Skinrate and VideoData objects. Gameplay code edits the fields and dictionaries, and the
 * Modify methods update skin entries by id. SaveData rebuilds the saved lists from the
 * dictionaries and persists them, while ModifyRankInfo updates, re-sorts and persists the ranking
 * list.
 */
using System.Collections.Generic;
using System;

public class GameData : Singleton<GameData>
{


    public List<string> curLvNames = new List<string>();
    public List<string> LvNames = new List<string>();


    public bool isADShow = false;
    public bool isCurLvClear = false;
    public bool isNeedShowFailedAnim = true;

    int checkpoints;
    int selectpoint;
    int paoSkin;
    int sceneSkin;
    public float levelTimes;
    float playtimes;
    LevelConfig curLvConfig;
    //boss配置名称
    string bossLvName;
    public string curLevelName;
    int paodanNum;
    int score;
    int goodPoints;
    int killNum;
    public int startNum;
    achievement curAchievement;
    int money;
    public int deadNum;

    public bool isUnlockSpecial = false;
    public bool isGameing = false;
    public bool isMusicOn = true;
    public bool isZhendong = true;
    public bool isCameraMove = false;
    public int adpoints = 5; //负分点
    /// <summary>
    /// Keyed by Skinrate.id and filled in InitData; they stay null until then, so SaveData and the
    /// Modify methods need InitData to have run first. The values are the same objects held in the
    /// saved lists, so edits made here also show in SavedData before SaveData runs.
    /// </summary>
    public Dictionary<int, Skinrate> skins;
    public Dictionary<int, Skinrate> scenes;
    public Dictionary<int, Skinrate> bullets;

    public bool fightResult = false;        //输赢
    public int gameCount;
    public bool InterstitialAds = false;
    public int playLevelNum = 0; //每日播放关卡数
    public float playTime = 0f; // 每日总时长
    public int CurrentSuperFireId = 1;                   //炮弹科技ID

    public VideoType videoType; //视频播放类型
    /// <summary>
    /// Built in InitData from the saved lists and keyed by VideoData.id; a newly seeded id starts
    /// with playCount taken from the config's ad count (mAdcout or UnlockAd).
    /// </summary>
    public Dictionary<int, VideoData> cannonVideoDic; //记录普通炮台观看视频次数
    public Dictionary<int, VideoData> sceneVideoDic;  //记录场景观看视频次数
    public Dictionary<int, VideoData> bulletVideoDic; //记录炮弹观看次数
    public ItemType itemType;
    /// <summary>
    /// InitData replaces this with the saved list itself, so both names refer to one list until
    /// something assigns a new one.
    /// </summary>
    public List<UserRankInfo> RankInfo = new List<UserRankInfo>(); //机器人信息

    public int Checkpoints
    {
        get {
            // Reading the property repairs a saved checkpoint of 0 to 1 and persists it, but the
            // value returned is always the in-memory field, which InitData loads and SaveData
            // writes back.
            if( GameEntry.gameEntry.gameDataController.SavedData.checkpoints == 0 ) {
                GameEntry.gameEntry.gameDataController.SavedData.checkpoints = 1;
                GameEntry.gameEntry.gameDataController.SaveData();
            }
            return checkpoints; }
        set { checkpoints = value; }
    }

    public int Selectpoint
    {
        get { return selectpoint; }
        set { selectpoint = value; }
    }


    public int PaoSkin
    {
        get { return paoSkin; }
        set { paoSkin = value; }
    }

    public int SceneSkin
    {
        get { return sceneSkin; }
        set { sceneSkin = value; }
    }

    public float Playtimes
    {
        get { return playtimes; }
        set { playtimes = value; }
    }

    public LevelConfig CurLvConfig
    {
        get { return curLvConfig; }
        set { curLvConfig = value; }
    }

    public string BossLvName
    {
        get { return bossLvName; }
        set { bossLvName = value; }
    }

    public int PaodanNum
    {
        get { return paodanNum; }
        set { paodanNum = value; }
    }

    public int Score
    {
        get { return score; }
        set { score = value; }
    }

    public int GoodPoints
    {
        get { return goodPoints; }
        set { goodPoints = value; }
    }

    public int KillNum
    {
        get { return killNum; }
        set { killNum = value; }
    }

    public achievement CurAchievement
    {
        get
        {
            // Lazily created so callers never get null, though InitData also replaces it with a
            // fresh instance.
            if (curAchievement == null)
                curAchievement = new achievement();
            return curAchievement;
        }
        set { curAchievement = value; }
    }

    public int Money
    {
        get { return money; }
        set {
            // The logged value is the new total, not the change: a positive total is reported as
            // accumulated diamonds, while a total of zero or below is reported under the
            // consumption event. The field is assigned after logging in both cases.
            if (value>0)
            {
                TalkingData.LogCustomEvent("diamonds accumulative total", "钻石总量", value.ToString());
            }
            else
            {
                TalkingData.LogCustomEvent("diamonds consume total", "钻石消耗量", value.ToString());
            }
             money = value; }
    }

    // Use this for initialization
    public void InitData()
    {
         //添加炮弹
        foreach (KeyValuePair<int, SuperFireInfo> item in Singleton<GameConfig>.Instance.SuperFireInfoDict)
        {
            //判断是否存在
            if (!GameEntry.gameEntry.gameDataController.SavedData.bullets.Exists((Skinrate skin) => skin.id == item.Key))
            {
                // Only ids missing from the saved list get an entry, so repeated calls keep
                // existing progress. A bullet whose config says UnlockType.Unlocked starts bought
                // and installed with no videos left; any other starts unbought, in OpenButNotBuy,
                // with videoCount set to the config's UnlockAd.
                Skinrate skin_n = new Skinrate();

                if (item.Value.UnlockType == UnlockType.Unlocked)
                {
                    skin_n.id = item.Value.Id;
                    skin_n.isBuy = 1f;
                    skin_n.redPoint = 0;
                    skin_n.firstGet = 1;
                    skin_n.videoCount = 0;
                    skin_n.cannonState = (int)CannonState.Install;
                }
                else
                {
                    skin_n.id = item.Value.Id;
                    skin_n.isBuy = 0f;
                    skin_n.redPoint = 0;
                    skin_n.firstGet = 0;
                    skin_n.videoCount = item.Value.UnlockAd;
                    skin_n.cannonState = (int)CannonState.OpenButNotBuy;
                }
                GameEntry.gameEntry.gameDataController.SavedData.bullets.Add(skin_n);
            }
        }

        // Video counters for cannon skins, scene skins and bullets are seeded the same way: a
        // missing id gets playCount from the config's ad count, and ids already saved are left
        // untouched.
        foreach (KeyValuePair<int, cannonSkin> item in Singleton<GameConfig>.Instance.cannonSkinDict)
        {
            //获取广告计数
            if (!GameEntry.gameEntry.gameDataController.SavedData.cannonVideoDic.Exists((VideoData skin) => skin.id == item.Key))
            {
                VideoData skin_n = new VideoData();
                skin_n.id = item.Value.id;
                skin_n.playCount = item.Value.mAdcout;
                GameEntry.gameEntry.gameDataController.SavedData.cannonVideoDic.Add(skin_n);
            }
        }

        foreach (KeyValuePair<int, sceneSkin> item in Singleton<GameConfig>.Instance.sceneSkinDict)
        {
            //获取广告计数
            if (!GameEntry.gameEntry.gameDataController.SavedData.sceneVideoDic.Exists((VideoData skin) => skin.id == item.Key))
            {
                VideoData skin_n = new VideoData();
                skin_n.id = item.Value.id;
                skin_n.playCount = item.Value.mAdcout;
                GameEntry.gameEntry.gameDataController.SavedData.sceneVideoDic.Add(skin_n);
            }
        }

        foreach (KeyValuePair<int, SuperFireInfo> item in Singleton<GameConfig>.Instance.SuperFireInfoDict)
        {
            //获取广告计数
            if (!GameEntry.gameEntry.gameDataController.SavedData.bulletVideoDic.Exists((VideoData skin) => skin.id == item.Key))
            {
                VideoData skin_n = new VideoData();
                skin_n.id = item.Value.Id;
                skin_n.playCount = item.Value.UnlockAd;
                GameEntry.gameEntry.gameDataController.SavedData.bulletVideoDic.Add(skin_n);
            }
        }

        //添加炮数据
        foreach (KeyValuePair<int, cannonSkin> item in Singleton<GameConfig>.Instance.cannonSkinDict)
        {
            //判断是否存在
            if (!GameEntry.gameEntry.gameDataController.SavedData.skins.Exists((Skinrate skin) => skin.id == item.Key))
            {
                Skinrate skin_n = new Skinrate();
                skin_n.id = item.Value.id;
                // Cannon skin id 1 is the starting skin, owned and installed; every other id
                // starts unbought with videoCount from mAdcout.
                if (skin_n.id == 1)
                {
                    skin_n.isBuy = 1f;
                    skin_n.redPoint = 0;
                    skin_n.firstGet = 1;
                    skin_n.videoCount = 0;
                    skin_n.cannonState = (int)CannonState.Install;
                }
                else
                {
                    skin_n.isBuy = 0f;
                    skin_n.redPoint = 0;
                    skin_n.firstGet = 0;
                    skin_n.videoCount = item.Value.mAdcout;
                    skin_n.cannonState = (int)CannonState.OpenButNotBuy;
                }
                GameEntry.gameEntry.gameDataController.SavedData.skins.Add(skin_n);
            }
        }
        //添加场景数据
        foreach (KeyValuePair<int, sceneSkin> item in Singleton<GameConfig>.Instance.sceneSkinDict)
        {
            //判断是否存在
            if (!GameEntry.gameEntry.gameDataController.SavedData.scenes.Exists((Skinrate skin) => skin.id == item.Key))
            {
                Skinrate skin_n = new Skinrate();
                // Scene id 1 likewise starts owned and installed; other scenes start unbought with
                // videoCount from mAdcout.
                if (item.Value.id == 1)
                {
                    skin_n.id = item.Value.id;
                    skin_n.isBuy = 1f;
                    skin_n.redPoint = 0;
                    skin_n.firstGet = 1;
                    skin_n.videoCount = 0;
                    skin_n.cannonState = (int)CannonState.Install;
                }
                else
                {
                    skin_n.id = item.Value.id;
                    skin_n.isBuy = 0f;
                    skin_n.redPoint = 0;
                    skin_n.firstGet = 0;
                    skin_n.videoCount = item.Value.mAdcout;
                    skin_n.cannonState = (int)CannonState.OpenButNotBuy;
                }
                GameEntry.gameEntry.gameDataController.SavedData.scenes.Add(skin_n);
            }
        }
        // Session fields are loaded only after seeding, so the dictionaries built below also
        // include the entries just added.
        checkpoints = GameEntry.gameEntry.gameDataController.SavedData.checkpoints;
        CurrentSuperFireId = GameEntry.gameEntry.gameDataController.SavedData.SuperFireId;
        paoSkin = GameEntry.gameEntry.gameDataController.SavedData.paoSkinId;
        SceneSkin = GameEntry.gameEntry.gameDataController.SavedData.mapSkinId;
        playtimes = GameEntry.gameEntry.gameDataController.SavedData.playtimes;
        curAchievement = new achievement();
        goodPoints = GameEntry.gameEntry.gameDataController.SavedData.goodPoints;
        money = GameEntry.gameEntry.gameDataController.SavedData.money;
        skins = new Dictionary<int, Skinrate>();
        scenes = new Dictionary<int, Skinrate>();
        bullets = new Dictionary<int, Skinrate>();

        videoType = VideoType.None;

        itemType = ItemType.SkinItem;

        fightResult = true;
        // Duplicate ids in a saved list are skipped, so the first entry for an id wins.
        foreach (Skinrate skin in GameEntry.gameEntry.gameDataController.SavedData.skins)
        {
            if (!skins.ContainsKey(skin.id))
            {
                skins.Add(skin.id, skin);
            }
        }
        foreach (Skinrate skin in GameEntry.gameEntry.gameDataController.SavedData.scenes)
        {
            if (!scenes.ContainsKey(skin.id))
            {
                scenes.Add(skin.id, skin);
            }
        }
        foreach (Skinrate skin in GameEntry.gameEntry.gameDataController.SavedData.bullets)
        {
            if (!bullets.ContainsKey(skin.id))
            {
                bullets.Add(skin.id, skin);
            }
        }


        RankInfo = GameEntry.gameEntry.gameDataController.SavedData.RankInfo;


        isMusicOn = GameEntry.gameEntry.gameDataController.SavedData.isMusicOn;
        MusicManager.Instance.isPlayMusic = isMusicOn;
        isZhendong = GameEntry.gameEntry.gameDataController.SavedData.isZhendong;
        isUnlockSpecial = GameEntry.gameEntry.gameDataController.SavedData.isUnlockSpecial;

        gameCount = GameEntry.gameEntry.gameDataController.SavedData.gameCount;

        adpoints = GameEntry.gameEntry.gameDataController.SavedData.adpoints;

        // Unlike the skin maps, these use Add without a check, so a repeated id in a saved video
        // list throws ArgumentException.
        cannonVideoDic = new Dictionary<int, VideoData>();
        foreach (VideoData item in GameEntry.gameEntry.gameDataController.SavedData.cannonVideoDic)
        {
            cannonVideoDic.Add(item.id, item);
        }

        sceneVideoDic = new Dictionary<int, VideoData>();
        foreach (VideoData item in GameEntry.gameEntry.gameDataController.SavedData.sceneVideoDic)
        {
            sceneVideoDic.Add(item.id, item);
        }

        bulletVideoDic = new Dictionary<int, VideoData>();
        foreach (VideoData item in GameEntry.gameEntry.gameDataController.SavedData.bulletVideoDic)
        {
            bulletVideoDic.Add(item.id, item);
        }

        isCameraMove = true;
        // Both background and effect volume follow the single music flag: 1 when on, 0 when off.
        if (Singleton<GameData>.Instance.isMusicOn)
        {
            MusicManager.Instance.BgVolume = 1.0f;
            MusicManager.Instance.EffectVolume = 1.0f;
        }
        else
        {
            MusicManager.Instance.BgVolume = 0f;
            MusicManager.Instance.EffectVolume = 0f;
        }
        // ModifyRankInfo persists the rank list on its own; SaveData then writes every other field
        // back, including the entries seeded above.
        ModifyRankInfo();
        deadNum = 0;
        SaveData();

    }

    /// <summary>
    /// Copies session state into SavedData, then calls the controller's SaveData to persist it.
    /// Each saved list is cleared and rebuilt from its dictionary, so an entry removed from a
    /// dictionary disappears from storage.
    /// </summary>
    public void SaveData()
    {
        GameEntry.gameEntry.gameDataController.SavedData.checkpoints = checkpoints;
        GameEntry.gameEntry.gameDataController.SavedData.paoSkinId = paoSkin;
        GameEntry.gameEntry.gameDataController.SavedData.SuperFireId = CurrentSuperFireId;
        GameEntry.gameEntry.gameDataController.SavedData.mapSkinId = SceneSkin;
        GameEntry.gameEntry.gameDataController.SavedData.playtimes = playtimes;
        GameEntry.gameEntry.gameDataController.SavedData.goodPoints = goodPoints;
        GameEntry.gameEntry.gameDataController.SavedData.money = money;
        GameEntry.gameEntry.gameDataController.SavedData.skins.Clear();
        foreach (KeyValuePair<int, Skinrate> item in skins)
        {
            // Cannon and scene id 1 are forced to owned on every save; bullets get no such rule.
            if (item.Value.id == 1)
                item.Value.isBuy = 1;

            GameEntry.gameEntry.gameDataController.SavedData.skins.Add(item.Value);
        }
        GameEntry.gameEntry.gameDataController.SavedData.scenes.Clear();
        foreach (KeyValuePair<int, Skinrate> item in scenes)
        {
            if (item.Value.id == 1)
                item.Value.isBuy = 1;
            GameEntry.gameEntry.gameDataController.SavedData.scenes.Add(item.Value);
        }
        GameEntry.gameEntry.gameDataController.SavedData.bullets.Clear();
        foreach (KeyValuePair<int, Skinrate> item in bullets)
        {
            GameEntry.gameEntry.gameDataController.SavedData.bullets.Add(item.Value);
        }


        // Stores the list reference itself, not a copy.
        GameEntry.gameEntry.gameDataController.SavedData.RankInfo = RankInfo;


        GameEntry.gameEntry.gameDataController.SavedData.isMusicOn = isMusicOn;
        GameEntry.gameEntry.gameDataController.SavedData.isZhendong = isZhendong;

        GameEntry.gameEntry.gameDataController.SavedData.gameCount = gameCount;

        GameEntry.gameEntry.gameDataController.SavedData.isUnlockSpecial = isUnlockSpecial;

        GameEntry.gameEntry.gameDataController.SavedData.adpoints = adpoints;

        GameEntry.gameEntry.gameDataController.SavedData.cannonVideoDic.Clear();
        foreach (KeyValuePair<int, VideoData> item in cannonVideoDic)
        {
            GameEntry.gameEntry.gameDataController.SavedData.cannonVideoDic.Add(item.Value);
        }

        GameEntry.gameEntry.gameDataController.SavedData.sceneVideoDic.Clear();
        foreach (KeyValuePair<int, VideoData> item in sceneVideoDic)
        {
            GameEntry.gameEntry.gameDataController.SavedData.sceneVideoDic.Add(item.Value);
        }

        GameEntry.gameEntry.gameDataController.SavedData.bulletVideoDic.Clear();
        foreach (KeyValuePair<int, VideoData> item in bulletVideoDic)
        {
            GameEntry.gameEntry.gameDataController.SavedData.bulletVideoDic.Add(item.Value);
        }

        GameEntry.gameEntry.gameDataController.SaveData();
    }

    public void ModifySceneSkin(Skinrate scene)
    {
        bool flag = false;
        // Looks up entries by key 1 through Count, so it relies on scene ids running contiguously
        // from 1; a gap makes scenes[i] throw KeyNotFoundException. On a match, isBuy,
        // cannonState, firstGet and redPoint are copied onto the stored entry, but videoCount is
        // not. With keys 1 to 3 and incoming id 4, no match is found and a new entry holding only
        // id and isBuy is added under key 4.
        for (int i = 1; i <= scenes.Count; i++)
        {
            if (scenes[i].id == scene.id)
            {
                scenes[i].isBuy = scene.isBuy;
                scenes[i].cannonState = scene.cannonState;
                scenes[i].firstGet = scene.firstGet;
                scenes[i].redPoint = scene.redPoint;
                flag = true;
            }
        }
        if (!flag)
        {
            Skinrate t_skin = new Skinrate();
            t_skin.id = scene.id;
            t_skin.isBuy = scene.isBuy;
            scenes.Add(scene.id, t_skin);
        }
    }
    public void ModifyPaoSkin(Skinrate skin)
    {
        bool flag = false;
        // Same lookup, update and add rule as ModifySceneSkin, applied to cannon skins.
        for (int i = 1; i <= skins.Count; i++)
        {
            if (skins[i].id == skin.id)
            {
                skins[i].isBuy = skin.isBuy;
                skins[i].cannonState = skin.cannonState;
                skins[i].firstGet = skin.firstGet;
                skins[i].redPoint = skin.redPoint;
                flag = true;
            }
        }
        if (!flag)
        {
            Skinrate t_skin = new Skinrate();
            t_skin.id = skin.id;
            t_skin.isBuy = skin.isBuy;
            skins.Add(skin.id, t_skin);
        }
    }

    public void ModifyBulletSkin(Skinrate skin)
    {
        bool flag = false;
        // Same lookup, update and add rule as ModifySceneSkin, applied to bullets.
        for (int i = 1; i <= bullets.Count; i++)
        {
            if (bullets[i].id == skin.id)
            {
                bullets[i].isBuy = skin.isBuy;
                bullets[i].cannonState = skin.cannonState;
                bullets[i].firstGet = skin.firstGet;
                bullets[i].redPoint = skin.redPoint;

                flag = true;
            }
        }
        if (!flag)
        {
            Skinrate t_skin = new Skinrate();
            t_skin.id = skin.id;
            t_skin.isBuy = skin.isBuy;
            bullets.Add(skin.id, t_skin);
        }
    }

    /// <summary>
    /// 获取玩家信息
    /// </summary>
    /// <returns></returns>
    public UserRankInfo getSelfInfo(string id)
    {
        // Linear search by user_id; returns the first match, or null when none matches, including
        // when RankInfo is empty.
        for (int i = 0; i < RankInfo.Count; i++)
        {
            if (RankInfo[i].user_id == id)
            {
                return RankInfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 修改排行榜信息
    /// </summary>
    public void ModifyRankInfo()
    {
        for (int i = 0; i < RankInfo.Count; i++)
        {
            // The entry with user_id "0" is the player: its time is Playtimes divided by 60 and
            // truncated, so 750 gives 12, and it is stamped with the current time on every call.
            if (RankInfo[i].user_id == "0")
            {
                RankInfo[i].time = (int)(Playtimes / 60f);
                RankInfo[i].dataTime = DateTime.Now;
            }
            else
            {
                // Every other entry grows at most once per call, and only if it was last stamped
                // on an earlier calendar day. The integer Random.Range(80, 120) returns 80 to 119,
                // so time rises by an even amount from 160 to 238, however many days have passed.
                if (RankInfo[i].dataTime.Date < DateTime.Now.Date)
                {
                    RankInfo[i].time += 2 * UnityEngine.Random.Range(80, 120);
                    RankInfo[i].dataTime = DateTime.Now;
                }
            }
        }


        // Sorts by time, highest first, by negating the comparison; List.Sort is not stable, so
        // entries with equal times may swap order between calls.
        RankInfo.Sort((UserRankInfo x, UserRankInfo y) => {
            return -x.time.CompareTo(y.time);
        });
        for (int i = 0; i < RankInfo.Count; i++)
        {
            // Ranks are 1-based positions after sorting.
            RankInfo[i].rank_id = i + 1;
        }  
        // Persists right away, separately from SaveData.
        GameEntry.gameEntry.gameDataController.SavedData.RankInfo = RankInfo;
        GameEntry.gameEntry.gameDataController.SaveData();


    }

}
