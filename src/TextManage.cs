/*
 * Holds static display strings that UI code reads, such as BattleForm's best-record label.
 */
using UnityEngine;

public class TextManage
{
    public TextManage()
    {
    }

    public static string BestRecord = "最佳记录";
    public static string Unlock = "未解锁";
    public static string Receive = "Receive";
    public static string NotConnected = "您没有连网";
    public static string VideoFail = "激励视频播放失效";
}
