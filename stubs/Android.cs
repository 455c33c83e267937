// Stand-ins for the game's Java classes reached through AndroidJavaClass: the ad plug-in
// (ad.AdvertisementJSB) and the TalkingData analytics bridge (talkingData.TalkingDataJSB).
using System.Collections.Generic;
using UnityEngine;

namespace ad
{
    public static class AdvertisementJSB
    {
        /// <summary>A rewarded video is ready unless a test or the start's `video off` clears this.</summary>
        public static bool videoAvailable = true;
        public static readonly List<string> requests = new List<string>();

        public static bool isRewardedVideoAvailable() => videoAvailable;

        public static void OpenAdvert(int type)
        {
            requests.Add(type.ToString());
            Debug.Log("[Ad] open " + type);
        }

        /// <summary>A video that can play is reported watched on the next frame, by the named method of the named object.</summary>
        public static void OpenAdvert(int type, string objectName, string method)
        {
            requests.Add(type + " " + method);
            Debug.Log("[Ad] open " + type + " -> " + objectName + "." + method);
            if (videoAvailable)
                PlayerLoop.Post(() => GameObject.Find(objectName).SendMessage(method));
        }
    }
}

namespace talkingData
{
    public static class TalkingDataJSB
    {
        public static readonly List<string> events = new List<string>();

        public static void LogMainPageShow()
        {
            events.Add("MainPageShow");
            Debug.Log("[TalkingData] MainPageShow");
        }

        public static void LogCustomEvent(string eventId, string paramKey, string paramValue)
        {
            events.Add(eventId);
            Debug.Log("[TalkingData] " + eventId + " " + paramKey + " " + paramValue);
        }
    }
}
