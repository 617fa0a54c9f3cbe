using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PlayFab;
using UnityEngine;

/// <summary>
/// The player's achievement state on PlayFab: points in the statistics, flags in the player data.
/// </summary>
public class PlayFabStats : MonoBehaviour
{
    private const string AchievementsKey = "achievements";

    public static PlayFabStats instance;

    internal List<AchievementInfo> achievements;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Saves the flags of each achievement; the watch flags are the open video rewards.
    /// </summary>
    public void SetUserAchievementData()
    {
        List<AchievementStatus> statuses = achievements.Select(a => new AchievementStatus
        {
            achievementIndex = a.index,
            t1got = a.t1got, t2got = a.t2got, t3got = a.t3got,
            t1claim = a.t1claimed, t2claim = a.t2claimed, t3claim = a.t3claimed,
            t1watch = a.t1more, t2watch = a.t2more, t3watch = a.t3more
        }).ToList();
        PlayFabClientAPI.userData[AchievementsKey] = JsonConvert.SerializeObject(statuses);
    }

    /// <summary>
    /// Gives each achievement its statistic's points and its saved flags; a tier is got once the
    /// points reach it.
    /// </summary>
    public void GetUserAchievementData(List<AchievementInfo> infos)
    {
        achievements = infos;
        List<AchievementStatus> statuses = JsonConvert.DeserializeObject<List<AchievementStatus>>(
            PlayFabClientAPI.userData.GetValueOrDefault(AchievementsKey, "[]"));
        foreach (AchievementInfo info in infos)
        {
            PlayFabClientAPI.statistics.TryGetValue(info.statisticName.ToString(), out info.currentPoints);
            AchievementStatus status = statuses.Find(s => s.achievementIndex == info.index) ?? new AchievementStatus();
            info.t1got = status.t1got || info.currentPoints >= info.t1Pts;
            info.t2got = status.t2got || info.currentPoints >= info.t2Pts;
            info.t3got = status.t3got || info.currentPoints >= info.t3Pts;
            info.t1claimed = status.t1claim;
            info.t2claimed = status.t2claim;
            info.t3claimed = status.t3claim;
            info.t1more = status.t1watch;
            info.t2more = status.t2watch;
            info.t3more = status.t3watch;
        }
    }
}
