/// <summary>
/// Values are implicit from 0, so inserting or reordering entries renumbers every later one.
/// </summary>
public enum AdType
{
    AT_Extra,   //额外奖励
    AT_Again,   //再来一次
    AT_Clearance,
    AT_Shop,    //到商店
    AT_NewGet,  //获得新皮肤
    AT_DoubleReward,//获得双倍金钱
    AT_UnlockShell,//解锁炮管
    AT_BulletReward,//获得子弹奖励
    AT_NextLV,//下一关
    AT_HardLV,//下一难度
    AT_PlanA,
    AT_PlanB,
}
