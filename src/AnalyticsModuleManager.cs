using DevToDev;
using UnityEngine;

/// <summary>
/// Reports the achievements' events to DevToDev; DPAchievements counts prizes taken through a video.
/// </summary>
public class DevToDevModule
{
    public void LogGetAchievement(int index, int tier)
    {
        Analytics.CustomEvent("achievement " + index + " tier " + tier);
    }

    public void IncrementDPAchievements()
    {
        Analytics.Increment("DPAchievements", 1);
    }
}

/// <summary>
/// Holds the analytics modules.
/// </summary>
public class AnalyticsModuleManager : MonoBehaviour
{
    public static AnalyticsModuleManager instance;

    public DevToDevModule devToDev = new DevToDevModule();

    private void Awake()
    {
        instance = this;
    }
}
