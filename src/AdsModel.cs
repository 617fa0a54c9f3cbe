using System;
using Ads;
using UnityEngine;

/// <summary>
/// Shows the game's ads.
/// </summary>
public class AdsModel : MonoBehaviour
{
    public static AdsModel Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Calls onReward only when the video was watched to its end.
    /// </summary>
    public void ShowVideoForReward(Action onReward)
    {
        if (RewardedVideo.Show()) onReward();
    }
}
