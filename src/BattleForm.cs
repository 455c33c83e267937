/*
 * Drives the end-of-round screen. On init it shows the best record and the score, stops firing and
 * starts a 10-second ring countdown that reveals the failure panel. Buttons then restart the
 * round, return to the main menu, open the ranking form or ask for a rewarded revive video. The
 * restart and menu paths replace BattleForm with MainForm through GameEntry.uIManager and reset
 * shared GameData flags.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BattleForm : UIFormLogic
{
    public UILabel goodPoint;
    public UILabel benci;
    public GameObject failure;
    public GameObject revive;
    public UISprite countDownSP;
    public MainMessageBox BattleNoAdsTips;
    
    /// <summary>
    /// This is looked up only on the first init. Its visibility matches rewarded-video availability
    /// at that moment and is not refreshed on later inits, because the field stays set.
    /// </summary>
    GameObject newReviveBtn;
    
    protected internal override void OnInit(object userData)
    {
        goodPoint.text = string.Format(TextManage.BestRecord + ":{0}", Singleton<GameData>.Instance.GoodPoints);
        benci.text = Singleton<GameData>.Instance.Score.ToString();
        // Shooting stays blocked while this screen is up; Angin and StartGame set it back to true.
        GunControl.CanFire = false;
        failure.SetActive(false);
        revive.SetActive(true);
        // The 10 is in seconds, and the sprite fill drops from 1 toward 0 as that time runs out.
        StartCoroutine(PlayCountDownAnim(10));
        if (newReviveBtn == null)
        {
            newReviveBtn=revive.transform.Find("NewReviveBtn").gameObject;
            newReviveBtn.SetActive(Advertisement.isRewardedVideoAvailable());
        }

    }

    /// <summary>
    /// Lets code without a BattleForm reference show the no-ads tip on the open BattleForm. Nothing
    /// happens if no form by that name is found.
    /// </summary>
    public static void ReLoadCurLv(string str1,string str2)
    {
        UIFormLogic uiForm = GameEntry.uIManager.GetUIByName("BattleForm");
        if (uiForm != null)
        {
            BattleForm battleForm = uiForm as BattleForm;
            battleForm.NoPlayAds(str1,str2);  
        }
    }
    public   void NoPlayAds(string str1, string str2)
    {
        BattleNoAdsTips.ShowTips(str1, str2);
    }
    /// <summary>
    /// Each frame subtracts Time.deltaTime and sets the fill to remaining time over start time, so
    /// 8.5 of 10 gives 0.85. The failure panel appears once 3 seconds have passed (time at or below
    /// 7), or on the first frame if no rewarded video is ready.
    /// </summary>
    private IEnumerator PlayCountDownAnim(float time)
    {
        float startNum = time;
        while (time >= 0)
        {
            time -= Time.deltaTime;
            countDownSP.fillAmount = time/startNum;
            yield return new WaitForEndOfFrame();
            // Once shown, failure stays up, so ShowFailure and its event log run once.
            if(!failure.activeSelf && (time <= 7||! Advertisement.isRewardedVideoAvailable()))
            ShowFailure();

        }
    }
    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
       
    }

    public void ReStart()
    {
        TalkingData.LogCustomEvent("32001", "游戏结算界面，点击再来1次次数", "1");
        if (Singleton<GameConfig>.Instance.cloudDict[4].isOpen == 1)
        {
            // && binds tighter than ||, so this reads (deaths >= argX and checkpoint >= level) or
            // isADShow. With argX 3 and level 5, a third death at checkpoint 5 shows the ad, and
            // isADShow alone also shows it.
            if (Singleton<GameData>.Instance.deadNum >= Singleton<GameConfig>.Instance.cloudDict[4].argX &&
                Singleton<GameData>.Instance.Checkpoints >= Singleton<GameConfig>.Instance.cloudDict[4].level || Singleton<GameData>.Instance.isADShow)
            {
                Singleton<GameData>.Instance.isADShow = false;
                // adType records which flow the interstitial belongs to; BackMainHome and
                // ShowAdvertisement set other values.
                GameEntry.gameEntry.adType = AdType.AT_Again;
                // Ticks / 10,000,000 gives seconds; the next ad time is 120 seconds from now.
                GameEntry.gameEntry.nextadtime = System.DateTime.Now.Ticks / 10000000.0 + 120.0;
                // Resetting the death counter starts the count toward the next interstitial over.
                Singleton<GameData>.Instance.deadNum = 0;
                Advertisement.ShowTableScreen();
                // This path returns without calling Angin, so this method does not itself restart
                // the round here.
                return;
            }
        }

        Angin();

    }

    /// <summary>
    /// The shared restart path: it swaps BattleForm for MainForm, starts its game, re-enables
    /// firing, has GameControl restart, and clears the reward count and the camera-move flag.
    /// </summary>
    public static void Angin()
    {
        GameEntry.uIManager.CloseUIForm("BattleForm");
        GameEntry.uIManager.OpenUIForm("MainForm");
        UIFormLogic uiForm = GameEntry.uIManager.GetUIByName("MainForm");
        if (uiForm != null)
        {
            MainForm mainForm = uiForm as MainForm;
            mainForm.StartGame();
        }
        GunControl.CanFire = true;
        GameControl.Instance.AnginStartGame();
        Singleton<GameData>.Instance.CurAchievement.mRewardNum = 0;
        Singleton<GameData>.Instance.isCameraMove = false;
    }

    /// <summary>
    /// Works like Angin but without the GameControl.Instance.AnginStartGame call, and it logs an
    /// analytics event.
    /// </summary>
    public static void StartGame()  
    {
        GameEntry.uIManager.CloseUIForm("BattleForm");
        GameEntry.uIManager.OpenUIForm("MainForm");
        UIFormLogic uiForm = GameEntry.uIManager.GetUIByName("MainForm");
        if (uiForm != null)
        {
            MainForm mainForm = uiForm as MainForm;
            mainForm.StartGame();
        }
        GunControl.CanFire = true;
        Singleton<GameData>.Instance.CurAchievement.mRewardNum = 0;
        Singleton<GameData>.Instance.isCameraMove = false;
        TalkingData.LogCustomEvent("2002", "A界面的商业化情景打点", "1");
    }

    public void BackMainHome()
    {
        GameEntry.gameEntry.adType = AdType.AT_Clearance;
        TalkingData.LogCustomEvent("32002", "游戏结算界面，点击主界面按钮次数", "1");
        LoadMainMenu();
    }

    /// <summary>
    /// MainForm.ReturnMain runs before the forms are swapped. Unlike the restart paths, this sets
    /// the camera-move flag to true.
    /// </summary>
    public static void LoadMainMenu()
    {
        UIFormLogic uiForm = GameEntry.uIManager.GetUIByName("MainForm");
        if (uiForm != null)
        {
            MainForm mainForm = uiForm as MainForm;
            mainForm.ReturnMain();
        }

        GameEntry.uIManager.CloseUIForm("BattleForm");
        GameEntry.uIManager.OpenUIForm("MainForm");
        Singleton<GameData>.Instance.isCameraMove = true;
    }

    public void ShowFailure()
    {
        TalkingData.LogCustomEvent("31003", "游戏失败界面，点击restare次数", "1");
        failure.SetActive(true);
    }

    /// <summary>
    /// When no rewarded video is ready, GameControl grants the extra reward directly, without a
    /// video.
    /// </summary>
    public void ShowAdvertisement()
    {
        GameEntry.gameEntry.adType = AdType.AT_Extra;
        Debug.Log("BattleForm   ShowAdvertisement");
        if (Advertisement.isRewardedVideoAvailable())
        {
            TalkingData.LogCustomEvent("31001", "游戏失败界面，获得3颗额外球奖励（revive）点击次数", "1");
            Advertisement.ShowExtraRewardVideo();
        }
        else
        {
            GameControl.Instance.OnExtraReward();
        }
    }

    public void OpenRankForm()
    {
        TalkingData.LogCustomEvent("32003", "游戏结算界面，点击排行榜按钮次数", "1");
        GameEntry.uIManager.OpenUIForm("RankForm");
    }
}
