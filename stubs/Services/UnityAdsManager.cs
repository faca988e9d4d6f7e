// Stand-in for the game's wrapper of the Unity Ads SDK. There is no ad network here: videoReady says
// whether a rewarded video is loaded, and showing one completes it at once.
using System;
using UnityEngine;

public enum VideoLocation
{
    FreeCoinAtGameOver,
    Revive
}

public class UnityAdsManager : Singleton<UnityAdsManager>
{
    public static event Action<bool> onWatchVideoCompleted;

    public bool videoReady = true;

    public bool IsRewardedReady()
    {
        return videoReady;
    }

    public bool IsReviveReady()
    {
        return videoReady;
    }

    public void ShowRewardedVideo(VideoLocation location)
    {
        Debug.Log("Rewarded video at " + location + (videoReady ? " watched" : ": none loaded"));
        if (onWatchVideoCompleted != null)
        {
            onWatchVideoCompleted(videoReady);
        }
    }

    /// <summary>
    /// The ad session ends with the scene, so handlers left by its screens go with it.
    /// </summary>
    void OnDestroy()
    {
        onWatchVideoCompleted = null;
    }
}
