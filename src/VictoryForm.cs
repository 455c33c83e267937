/*
 * Level-clear screen. OpenUI fills the level, score and best-record labels and picks the first
 * special bullet that still has ad plays left. It then alternates between offering a random reward
 * button and a special bullet chest, and shows either one only when a rewarded video is ready. The
 * button handlers pass the call on to GameControl. BulletReward first logs an analytics event for
 * the bullet chosen in the last OpenUI call. Awake stores the component in the static Instance.
 */
using UnityEngine;

/// <summary>
/// Description:通关UI
/// </summary>
public class VictoryForm : MonoBehaviour {

    public static VictoryForm Instance;

    //通关数目
    public UILabel clearScore;
    //通关前数目
    public UILabel clearScoreL;
    //通关后数目
    public UILabel clearScoreR;
    //最好记录
    public UILabel clearBestPoint;
    //通关子弹数目
    public UILabel clearCheckPoint;
    //按钮组
    public UIGrid Vgrid;
    //金币数目
    public UILabel randomGold;
    //随机按钮
    public GameObject RandomBtn;
    //特殊子弹按钮（宝箱）
    public GameObject SpecialShellBtn;
    //特殊子弹图标
    public UISprite SpecialShellIcon;
    //特殊子弹所需视频次数
    public UILabel SpecialShellNum;

    //特殊子弹Id
    private int SpecialId;
    //是否都解锁标记
    private bool allUnlock;
    //解锁信息
    private SuperFireInfo UnlockInfo;

    //初始化
    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 打开通关界面
    /// </summary>
    /// <param name="random">随机到的数值</param>
    public void OpenUI(int random)
    {
        clearScore.text = Singleton<GameData>.Instance.Checkpoints.ToString();
        // Shows the neighbouring levels: Checkpoints 7 gives 6, 7 and 8.
        clearScoreL.text = (Singleton<GameData>.Instance.Checkpoints - 1).ToString();
        clearScoreR.text = (Singleton<GameData>.Instance.Checkpoints + 1).ToString();
        clearCheckPoint.text = Singleton<GameData>.Instance.Score.ToString();
        // The best record shown is GoodPoints plus this run's Score.
        clearBestPoint.text = string.Format(TextManage.BestRecord+": {0}", Singleton<GameData>.Instance.GoodPoints + Singleton<GameData>.Instance.Score);

        allUnlock = true;

        // The first bullet whose playCount is not 0 becomes the chest bullet and sets allUnlock to
        // false. If every count is 0, no chest is offered.
        foreach (var item in Singleton<GameData>.Instance.bulletVideoDic.Values)
        { 
            if (item.playCount != 0)
            {
                GameEntry.gameEntry.SpecialId =  item.id;
                allUnlock = false;
                break;
            }
        }

        // Flips the counter between 0 and 1 on each call. From 0 it becomes 1 and the random
        // button shows; from 1 it resets to 0 and the chest shows instead.
        if (GameEntry.gameEntry.specialAwardsNum < 1)
        {
            GameEntry.gameEntry.specialAwardsNum++;
        }
        else
        {
            GameEntry.gameEntry.specialAwardsNum = 0;
        }

        bool can =  Advertisement.isRewardedVideoAvailable();
        //随机按钮判断
        RandomBtn.SetActive(GameEntry.gameEntry.specialAwardsNum > 0 & can); 

        //特殊子弹按钮（宝箱）判断
        SpecialShellBtn.SetActive(GameEntry.gameEntry.specialAwardsNum <= 0 & allUnlock==false & can);

        if (!allUnlock)
        {
            //加载宝箱
            SpecialId = GameEntry.gameEntry.SpecialId;
            SpecialShellIcon.spriteName = Singleton<GameConfig>.Instance.SuperFireInfoDict[SpecialId].Icon;
            // Shows ad progress as (UnlockAd - playCount)/UnlockAd, so UnlockAd 5 with playCount 3
            // shows 2/5. Both dictionaries are read by SpecialId and must hold that key.
            SpecialShellNum.text = string.Format("{0}/{1}", Singleton<GameConfig>.Instance.SuperFireInfoDict[SpecialId].UnlockAd - Singleton<GameData>.Instance.bulletVideoDic[SpecialId].playCount, Singleton<GameConfig>.Instance.SuperFireInfoDict[SpecialId].UnlockAd);
        }

        //宝箱打点
        if (GameEntry.gameEntry.specialAwardsNum <= 0 && allUnlock==false)
        {
            // Logged whenever it is the chest's turn and a bullet is still locked, whether or not
            // a video is ready. SpecialId 4 gives the event id 35203.
            TalkingData.LogCustomEvent("3520"+(SpecialId-1).ToString(), string.Format("特殊子弹{0}的通关界面展示次数", SpecialId), "1");
        }

        randomGold.text = random.ToString();

        // Repositions after the buttons are shown or hidden so the grid lays them out again.
        Vgrid.Reposition();

        Debuger.Log("特殊奖励数字：{0}", GameEntry.gameEntry.specialAwardsNum);
    }

    /// <summary>
    /// 宝箱按钮
    /// </summary>
    public void BoxBtn()
    {
        GameControl.Instance.BoxBtn();
    }

    /// <summary>
    /// 双倍奖励
    /// </summary>
    public void DoubleReward()
    {
        GameControl.Instance.DoubleReward();
    }

    /// <summary>
    /// 子弹奖励
    /// </summary>
    public void BulletReward()
    {
        TalkingData.LogCustomEvent("3530" + (SpecialId - 1).ToString(), string.Format("特殊子弹{0}的通关界面，点击视频次数", SpecialId), "1");
        GameControl.Instance.BulletReward();
    }
}
