using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Shows rewarded videos through the ad network and hands out the reward once one is watched.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    RewardedVideo _rewardedVideo;
    Action _onRewarded;

    void Awake()
    {
        Instance = this;
        _rewardedVideo = new RewardedVideo();
        _rewardedVideo.OnRewarded += OnRewarded;
    }

    public void ShowRewardedVideo(Action onRewarded)
    {
        _onRewarded = onRewarded;
        _rewardedVideo.Show();
    }

    void OnRewarded()
    {
        var onRewarded = _onRewarded;
        _onRewarded = null;
        if (onRewarded != null)
            onRewarded();
    }
}
