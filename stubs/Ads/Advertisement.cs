// Stand-in for the ads SDK (UnityEngine.Advertisements). No ad network is contacted: a rewarded
// video plays at once and is reported watched to the callback the game hands in.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Plays a rewarded video; onFinished(true) when it was watched to the end.</summary>
        public static void ShowRewardedVideo(Action<bool> onFinished, Action<string> onFailed)
        {
            onFinished(true);
        }
    }
}
