/*
 * Serializable record of one achievement's got, claim and watch flags, keyed by index.
 */
using System;

[Serializable]
public class AchievementStatus
{
    public int achievementIndex;
    public bool t1got, t2got, t3got;
    public bool t1claim, t2claim, t3claim;
    public bool t1watch, t2watch, t3watch;
}
