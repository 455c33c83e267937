/*
 * One leaderboard row: SetData writes a UserRankInfo's name, time and country sprite into the row
 * and chooses between a medal icon and a plain rank number.
 */
using DG.Tweening;
using UnityEngine;
public class RankInfo : MonoBehaviour{
    public UILabel txtName;
    public UILabel txtRank;
    public UILabel txtScore;
    public UISprite txtCountry; // 国家ID

    public UISprite iSpriteRank;

    public void SetData(UserRankInfo userRankInfo)
    {
        // Ranks 1 to 3 clear the number text and show the medals icon_1 to icon_3. Any other rank
        // shows its number and fades the medal to alpha 0.
        if (userRankInfo.rank_id == 1)
        {
            txtRank.text = "";
            iSpriteRank.alpha = 1;
            iSpriteRank.spriteName = "icon_1";
        }
        else if (userRankInfo.rank_id == 2)
        {
            txtRank.text = "";
            iSpriteRank.alpha = 1;
            iSpriteRank.spriteName = "icon_2";
        }
        else if (userRankInfo.rank_id == 3)
        {
            txtRank.text = "";
            iSpriteRank.alpha = 1;
            iSpriteRank.spriteName = "icon_3";
        }
        else
        {
            txtRank.text = userRankInfo.rank_id.ToString();
            iSpriteRank.alpha = 0;
        }
        txtName.text = userRankInfo.user_name;
        txtScore.text = userRankInfo.time.ToString();

        //--------设置国家
        txtCountry.spriteName = userRankInfo.country_id;
    }
}
