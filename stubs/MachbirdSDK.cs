// Stand-in for the Machbird analytics SDK: the calls are printed and kept.
using System.Collections.Generic;
using UnityEngine;

public enum QuestType { MAIN }

public enum ADVType { REWARD, INTERSTITIAL, BANNER }

public enum Gender { }

public class BranchEvent { }

public static class MachbirdSDK
{
    public static readonly List<string> questsFailed = new List<string>();

    public static void LogQuestFailed(int questIndex, QuestType questType, string questName, string questDesc, int progress, int times)
    {
        questsFailed.Add(questIndex + " " + questName);
        Debug.Log("[Machbird] quest failed " + questIndex + " " + questType + " " + questName + " " + progress + " " + times);
    }
}
