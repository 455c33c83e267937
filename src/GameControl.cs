/*
 * Plays out a level on the tray: LoadLV picks the level and StartLevel puts it on the tray and
 * refills the ball count. OnGameEvent counts knocks toward a clear and, after the last ball, waits
 * to see whether the level is lost. Clear, failure and the ad callbacks all change the shared
 * GameData singleton and save it. After a clear, gold is paid through AddGold, then NextLevel
 * offers a newly earned skin or loads the next level. The video-reward path counts down an item's
 * required plays before it unlocks the item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a level: loads it onto the tray, counts knocks and balls, and settles clear, failure and
/// the ad rewards. Advertisement sends its callbacks to this object by name.
/// </summary>
public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the object that woke last is the one MainForm and the other callers reach.
    /// </summary>
    public static GameControl Instance;

    //关卡物体
    private GameObject level;
    //通关随机金币
    private int rewardGold;
    //新皮肤面板的物品id
    private int newGetId;
    //发射的球数
    private int shots;

    /// <summary>
    /// False as soon as PaoTuiHui runs, even though Destroy itself happens later.
    /// </summary>
    public bool HasLevel { get { return level != null; } }

    public void Awake()
    {
        Instance = this;
    }

    public void InitEvent()
    {
        // Each call adds the handler once more, and a handler added twice runs twice for every
        // event.
        GameEntry.gameEntry.gameEvent.AddHandler(OnGameEvent, GameEventType.EnemyDie, GameEventType.Fire, GameEventType.ChangePaoSkin);
    }

    private void OnGameEvent(GameEventType evt, params object[] args)
    {
        GameData data = Singleton<GameData>.Instance;
        switch (evt)
        {
            case GameEventType.EnemyDie:
                // Knocks after a clear or a failure are ignored, so Score and KillNum stop at the
                // moment play ended.
                if (!data.isGameing)
                    return;
                data.KillNum++;
                data.Score++;
                // With a goal of 3, the third counted knock clears the level.
                if (data.KillNum >= GameEntry.gameEntry.mMaxStarNum)
                    LevelClear();
                break;
            case GameEventType.Fire:
                shots++;
                // GunControl has already taken the ball by this point, so PaodanNum 0 means the
                // last ball is in flight; the current shot count is handed over so later shots can
                // be told apart.
                if (data.PaodanNum <= 0)
                    StartCoroutine(FailAfterLastBall(shots));
                break;
            case GameEventType.ChangePaoSkin:
                GameEntry.gameEntry.SetGun(Singleton<GameConfig>.Instance.cannonSkinDict[data.PaoSkin].paoIndex);
                break;
        }
    }

    private void LevelClear()
    {
        GameData data = Singleton<GameData>.Instance;
        GunControl.CanFire = false;
        data.isGameing = false;
        data.isCurLvClear = true;
        // Random.Range with ints excludes its maximum, so a reward of 5 draws 1 to 5.
        rewardGold = Random.Range(1, data.CurLvConfig.reward + 1);
        VictoryForm.Instance.gameObject.SetActive(true);
        VictoryForm.Instance.OpenUI(rewardGold);
        data.GoodPoints += data.Score;
        // The checkpoint moves on before saving, so the quest log gives Checkpoints - 1, which is
        // the level just cleared.
        data.Checkpoints++;
        data.SaveData();
        TalkingData.LogQuestCompleted(data.Checkpoints - 1, data.curLevelName, 100, data.deadNum);
    }

    /// <summary>
    /// The level fails when the last ball has had its time, unless the goal was reached or more balls were fired.
    /// </summary>
    private IEnumerator FailAfterLastBall(int shot)
    {
        // Waits as long as GunControl waits before it hands the ball back.
        yield return new WaitForSeconds(GameEntry.gameEntry.gunControl.ballLifeTime);
        GameData data = Singleton<GameData>.Instance;
        // A shot fired after a revive raises shots, and a clear sets isGameing false; either one
        // cancels this failure.
        if (shot == shots && data.isGameing && data.PaodanNum <= 0)
            LevelFailed();
    }

    private void LevelFailed()
    {
        GameData data = Singleton<GameData>.Instance;
        data.isGameing = false;
        data.deadNum++;
        // BattleForm is the form that OnExtraReward closes again.
        GameEntry.uIManager.OpenUIForm("BattleForm");
        TalkingData.LogQuestFailed(data.Checkpoints, data.curLevelName, data.KillNum, data.deadNum);
        Singleton<MachbirdLog>.Instance.LogQuestFailed(data.Checkpoints, data.curLevelName, data.KillNum, data.deadNum);
    }

    /// <summary>
    /// Loads the level of the current checkpoint; past the table, its last row is played again.
    /// </summary>
    public void LoadLV()
    {
        GameData data = Singleton<GameData>.Instance;
        Dictionary<int, LevelConfig> levels = Singleton<GameConfig>.Instance.LevelConfigDict;
        // If the checkpoint is past the table, the row keyed by the row count is used; with ten
        // rows, checkpoint 12 plays row 10.
        data.CurLvConfig = LevelConfig.LoadLVConfigByID(data.Checkpoints) ?? levels[levels.Count];
        string lvName = PickLevelName(data.CurLvConfig);
        // An empty name counts as no level left to pick: the played names are cleared and the pick
        // is made once more.
        if (lvName == string.Empty)
        {
            data.LvNames.Clear();
            lvName = PickLevelName(data.CurLvConfig);
        }
        data.curLevelName = lvName;
        data.LvNames.Add(lvName);
        StartLevel();
        TalkingData.LogQuestBegin(data.Checkpoints, lvName, 0, data.deadNum);
    }

    private string PickLevelName(LevelConfig config)
    {
        // Checkpoints listed in midlevelNum draw from the mid-level pool.
        if (config.midlevelNum.Contains(Singleton<GameData>.Instance.Checkpoints))
            return LevelConfig.GetMidUsableLV(config.id);
        return LevelConfig.GetUsableLV(config.id);
    }

    /// <summary>
    /// 再来一次: the same level from its start.
    /// </summary>
    public void AnginStartGame()
    {
        StartLevel();
    }

    private void StartLevel()
    {
        GameData data = Singleton<GameData>.Instance;
        PaoTuiHui();
        // The level model is loaded by name and placed under the tray.
        level = Instantiate(Resources.Load(AssetUtility.GetModelAsset(data.curLevelName)), GameEntry.gameEntry.tuopan.transform) as GameObject;
        data.Score = 0;
        data.KillNum = 0;
        // The ball count is keyed by the level's name, not by its checkpoint.
        data.PaodanNum = Singleton<GameConfig>.Instance.bulletConsumptionDict[data.curLevelName].mNum;
        GameEntry.gameEntry.paodanNum.text = data.PaodanNum.ToString();
        data.isGameing = true;
        data.isCurLvClear = false;
        GunControl.CanFire = true;
        Debuger.Log("level {0}: {1}, {2} balls", data.Checkpoints, data.curLevelName, data.PaodanNum);
    }

    /// <summary>
    /// 复活: three more balls.
    /// </summary>
    public void OnExtraReward()
    {
        // The player gets three more balls and play resumes; the next shot raises shots, so a
        // pending failure check from before lets the level go on.
        Singleton<GameData>.Instance.PaodanNum += 3;
        Singleton<GameData>.Instance.isGameing = true;
        GameEntry.gameEntry.paodanNum.text = Singleton<GameData>.Instance.PaodanNum.ToString();
        GameEntry.uIManager.CloseUIForm("BattleForm");
        GunControl.CanFire = true;
    }

    /// <summary>
    /// 炮台退回: the level leaves the tray and play stops.
    /// </summary>
    public void PaoTuiHui()
    {
        // The level reference is cleared right away, so HasLevel is false within the same frame.
        if (level != null)
            Destroy(level);
        level = null;
        Singleton<GameData>.Instance.isGameing = false;
        GunControl.CanFire = false;
    }

    public void DoubleReward()
    {
        // adType is set before the video starts, so the callback knows which reward was asked for.
        GameEntry.gameEntry.adType = AdType.AT_DoubleReward;
        Advertisement.ShowRewardedVideo(Advertisement.CallBackFuncDoubleReward);
    }

    public void DoubleRewardCallBack()
    {
        AddGold(rewardGold * 2);
    }

    public void BoxBtn()
    {
        AddGold(rewardGold);
    }

    private void AddGold(int gold)
    {
        Singleton<GameData>.Instance.Money += gold;
        Singleton<GameData>.Instance.SaveData();
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.GoldUpdate);
        // Both the box and the double reward move on to the next step after the gold is added.
        NextLevel();
    }

    public void BulletReward()
    {
        GameEntry.gameEntry.adType = AdType.AT_BulletReward;
        Advertisement.ShowBulletRewardVideo();
    }

    public void BulletRewardCallBack()
    {
        VideoData video = Singleton<GameData>.Instance.bulletVideoDic[GameEntry.gameEntry.SpecialId];
        // The play count stays at zero or above.
        if (video.playCount > 0)
            video.playCount--;
        Singleton<GameData>.Instance.SaveData();
        SuperFirePlane.Instance.gameObject.SetActive(true);
        SuperFirePlane.Instance.OpenUI();
    }

    /// <summary>
    /// A skin whose level has just been passed is offered first; then the next level loads.
    /// </summary>
    private void NextLevel()
    {
        VictoryForm.Instance.gameObject.SetActive(false);
        SuperFirePlane.Instance.gameObject.SetActive(false);
        // LevelClear has already moved the checkpoint on, so clearing checkpoint 4 leaves 5 here
        // and offers the skins whose mPoint is 4.
        int passed = Singleton<GameData>.Instance.Checkpoints - 1;
        foreach (cannonSkin cannon in Singleton<GameConfig>.Instance.cannonSkinDict.Values)
        {
            // Only the first match is offered, cannon skins before scene skins, so one panel is
            // shown per clear.
            if (cannon.mPoint == passed)
            {
                OpenNewGetPanel("cannon", cannon.id);
                return;
            }
        }
        foreach (sceneSkin scene in Singleton<GameConfig>.Instance.sceneSkinDict.Values)
        {
            if (scene.mPoint == passed)
            {
                OpenNewGetPanel("scene", scene.id);
                return;
            }
        }
        LoadLV();
    }

    private void OpenNewGetPanel(string type, int id)
    {
        newGetId = id;
        NewGetPanel.Instance.gameObject.SetActive(true);
        NewGetPanel.Instance.OpenUI(type, id);
    }

    public void PassNewPanel()
    {
        NewGetPanel.Instance.gameObject.SetActive(false);
        LoadLV();
    }

    /// <summary>
    /// A watched video counts down the item it was asked for; at 0 the item is owned and equipped.
    /// </summary>
    public void OnAdRewardCallBack()
    {
        GameData data = Singleton<GameData>.Instance;
        MainForm mainForm = GameEntry.uIManager.GetUIByName("MainForm") as MainForm;
        // A video asked for from the new-skin panel rewards that panel's item; any other video
        // rewards the item selected in the shop.
        bool newGet = GameEntry.gameEntry.adType == AdType.AT_NewGet;
        bool unlocked = false;
        switch (data.itemType)
        {
            case ItemType.SkinItem:
                int skinId = newGet ? newGetId : mainForm.selectSkin.cannonSkin.id;
                unlocked = CountDown(data.cannonVideoDic[skinId], data.skins[skinId]);
                if (unlocked)
                {
                    data.PaoSkin = skinId;
                    GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ChangePaoSkin, gameObject);
                }
                break;
            case ItemType.SceneItem:
                int sceneId = newGet ? newGetId : mainForm.selectScene.sceneSkin.id;
                unlocked = CountDown(data.sceneVideoDic[sceneId], data.scenes[sceneId]);
                if (unlocked)
                {
                    data.SceneSkin = sceneId;
                    GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ChangeMapSkin, gameObject);
                }
                break;
            case ItemType.BulletItem:
                int bulletId = mainForm.superFireMenu.selectItem.SuperFireId;
                unlocked = CountDown(data.bulletVideoDic[bulletId], data.bullets[bulletId]);
                if (unlocked)
                    data.CurrentSuperFireId = bulletId;
                break;
        }
        data.SaveData();
        mainForm.ShowShop();
        // Unlocking from the new-skin panel closes the panel and loads the next level.
        if (newGet && unlocked)
            PassNewPanel();
    }

    private bool CountDown(VideoData video, Skinrate item)
    {
        // The count is lowered before it is checked: an item needing 3 plays unlocks on the third
        // video, and one already at 0 unlocks on the next.
        video.playCount--;
        if (video.playCount > 0)
            return false;
        item.cannonState = (int)CannonState.Install;
        item.isBuy = 1;
        item.redPoint = 0;
        return true;
    }
}
