/*
 * Leaderboard form that shows the rank list held in GameData through an NGUI wrap content of eight
 * reused rows, and shows the player's own name, rank and time. OnInit reads the list and builds
 * the rows once. OnOpen resets the scroll and then hooks the callback that fills each row as it
 * wraps into view. Recycling destroys the form instead of keeping it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RankForm : UIFormLogic
{
    public UIButton CloseBtn;
    public RankInfo temp;

    public UIWrapContent grids;
    public UIScrollView iScrollView;
    public UILabel txtMyName;
    public UILabel txtMyRank;
    public UILabel txtMyScore;
    public UISprite txtMyCountry;

    List<RankInfo> mItemList = new List<RankInfo>();

    List<UserRankInfo> RankInfos;
    // 数量
    private int amount;

    protected internal override void OnInit(object userData)
    {
        RankInfos = Singleton<GameData>.Instance.RankInfo;
        amount = RankInfos == null ? 0 : RankInfos.Count;    
        // Eight rows on screen are reused for the whole list; rows past amount stay hidden.
        for (int i = 0; i < 8; i++)
            mItemList.Add(Instantiate(temp, grids.transform));
        // Wrap indices run from 0 down to 1 - amount. With 5 entries, realIndex takes 0, -1, ...,
        // -4, and OnInitializeItem turns these back into list positions 0 to 4 with Mathf.Abs.
        grids.minIndex = 1 - amount;
        grids.maxIndex = 0;
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);

        ActiveRankList();

        grids.onInitializeItem = OnInitializeItem;
    }

    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        Debuger.Log(realIndex + " realIndex");
        int _realIndex = Mathf.Abs(realIndex);

        RankInfo Info = go.GetComponent<RankInfo>();
        Info.SetData(RankInfos[_realIndex]);


    }

    void ActiveRankList()
    {
        iScrollView.MoveAbsolute(Vector3.zero);
        ActiveMyRankInfo();
    }

    void ActiveMyRankInfo()
    {
        txtMyName.text = Singleton<GameData>.Instance.getSelfInfo("0").user_name;
        txtMyRank.text = Singleton<GameData>.Instance.getSelfInfo("0").rank_id.ToString();
        txtMyScore.text = Singleton<GameData>.Instance.getSelfInfo("0").time.ToString();
    }

    protected internal override void OnRecycle()
    {
        Destroy(gameObject);
    }
}
