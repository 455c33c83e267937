/*
 * Serializable snapshot that GameData reads and fills; skin and video records are kept here as
 * lists and turned into id-keyed dictionaries by GameData.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedData
{

    /// <summary>
    /// Defaults to 1; the Checkpoints getter also repairs a saved 0 to 1.
    /// </summary>
    public int checkpoints = 1;

    public int paoSkinId;

    public int mapSkinId;

    public int shellSkinId;


    public float playtimes;

    public int goodPoints;

    public int money;

    public List<Skinrate> skins;

    public List<Skinrate> scenes;

    public List<Skinrate> bullets;

    public List<UserRankInfo> RankInfo;

    public bool isMusicOn;
    public bool isZhendong;
    public int gameCount;    //登录游戏次数

    public int adpoints;
    public List<VideoData> cannonVideoDic;

    public List<VideoData> sceneVideoDic;
    public List<VideoData> bulletVideoDic;
    public bool isUnlockSpecial; //是否解锁秋水图

    public int SuperFireId = 1;

}

/// <summary>
/// One ownership record per skin, scene or bullet, matched by id.
/// </summary>
[Serializable]
public class Skinrate
{
    public int id;
    public float isBuy;
    public int videoCount;
    public int cannonState;
    public int firstGet;
    public int redPoint;
}
