/*
 * Shows the special bullet given by GameEntry.SpecialId, with its icon and either a receive label
 * or unlock progress from ad views. When no ad views remain, OpenUI grants the bullet: it equips
 * it, marks its saved record bought and installed, saves, and refreshes the special icon on
 * MainForm if that form is open. Awake stores the latest instance in the static Instance.
 */
using UnityEngine;

public class SuperFirePlane : MonoBehaviour
{
    public UISprite superFireIcon;
    public UILabel superFireNum;
    public static SuperFirePlane Instance;
    public void Awake()
    {
        Instance = this;
    }
    public void OpenUI()
    {
        int specialIndex = GameEntry.gameEntry.SpecialId;
        superFireIcon.spriteName = Singleton<GameConfig>.Instance.SuperFireInfoDict[specialIndex].Icon;
        superFireIcon.MakePixelPerfect();
        // Progress counts views done out of UnlockAd. For example, UnlockAd 3 with playCount 1
        // reads "2/3" after the unlock text, and playCount 0 shows the receive text.
        superFireNum.text = Singleton<GameData>.Instance.bulletVideoDic[specialIndex].playCount == 0 ? TextManage.Receive : string.Format(TextManage.Unlock + " {0}/{1}", Singleton<GameConfig>.Instance.SuperFireInfoDict[specialIndex].UnlockAd - Singleton<GameData>.Instance.bulletVideoDic[specialIndex].playCount, Singleton<GameConfig>.Instance.SuperFireInfoDict[specialIndex].UnlockAd);
        if(Singleton<GameData>.Instance.bulletVideoDic[specialIndex].playCount == 0)
        {
            Singleton<GameData>.Instance.CurrentSuperFireId=specialIndex;
            // Without a saved record only CurrentSuperFireId changes before the save.
            if(Singleton<GameData>.Instance.bullets.ContainsKey(specialIndex))
            {	
                Singleton<GameData>.Instance.bullets[specialIndex].cannonState=(int)CannonState.Install;
                Singleton<GameData>.Instance.bullets[specialIndex].isBuy=1;
                Singleton<GameData>.Instance.bullets[specialIndex].redPoint = 0;
                Singleton<GameData>.Instance.ModifyBulletSkin(Singleton<GameData>.Instance.bullets[specialIndex]);
            }
            Singleton<GameData>.Instance.SaveData();

            UIFormLogic uiForm = GameEntry.uIManager.GetUIByName("MainForm");
            // GetUIByName returns null when MainForm is not open, so the icon is then left alone.
            if(uiForm!=null)
            {
                MainForm mainForm = uiForm as MainForm;
                if(Singleton<GameConfig>.Instance.SuperFireInfoDict.ContainsKey(Singleton<GameData>.Instance.CurrentSuperFireId))
                {
                    mainForm.specialicon.spriteName = Singleton<GameConfig>.Instance.SuperFireInfoDict[Singleton<GameData>.Instance.CurrentSuperFireId].Icon;
                }
                else
                {
                    // Falls back to the icon of config id 1 when the current id has no config
                    // entry.
                    mainForm.specialicon.spriteName = Singleton<GameConfig>.Instance.SuperFireInfoDict[1].Icon;
                }
                
            }
        }
    }
}
