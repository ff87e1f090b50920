// Stand-in for the rewarded-ad service (Unity Ads): ShowAd only reports that an ad was shown.
using UnityEngine;

public class PlayRewardedAd : MonoBehaviour
{
    public void ShowAd()
    {
        Engine.heard.Add("ad shown");
    }
}
