// Stand-in for the game's wrapper of Facebook analytics: logs each event with its values.
using UnityEngine;

public class FBAnalytics : Singleton<FBAnalytics>
{
    public void TrackScreen(string screenName, string screenClass)
    {
        Debug.Log("Analytics: screen " + screenName + " (" + screenClass + ")");
    }

    public void TrackPlay(int skin)
    {
        Debug.Log("Analytics: play with skin " + skin);
    }

    public void TrackWatchVideoAds(string location)
    {
        Debug.Log("Analytics: watch video at " + location);
    }
}
