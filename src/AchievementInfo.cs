/*
 * Holds one achievement's definition, live points, tier flags and sprites; Newtonsoft
 * serialization keeps only the definition, because progress, flags and images are JsonIgnore.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class AchievementInfo
{
    public string nameToDisplay;
    public int index;
    public StatName statisticName;
    [JsonIgnore]
    public int currentPoints; // current achievement statistic points
    public string description;

    [Header("Points")]
    public int t1Pts;
    public int t2Pts;
    public int t3Pts;

    [Header("Prize")] 
    public int t1souls;
    public int t1coins;
    
    public int t2souls;
    public int t2coins;
    
    public int t3souls;
    public int t3coins;

    [Header("Status")] 
    [JsonIgnore]
    public bool t1got;
    [JsonIgnore]
    public bool t2got;
    [JsonIgnore]
    public bool t3got;
    
    [JsonIgnore]
    public bool t1claimed;
    [JsonIgnore]
    public bool t2claimed;
    [JsonIgnore]
    public bool t3claimed;

    [JsonIgnore]
    public bool t1watch;
    [JsonIgnore]
    public bool t2watch;
    [JsonIgnore]
    public bool t3watch;

    [Header("Images")] 
    [JsonIgnore]
    public Sprite lockedImage;
    [JsonIgnore]
    public Sprite tier1Image;
    [JsonIgnore]
    public Sprite tier2Image;
    [JsonIgnore]
    public Sprite tier3Image;

    [JsonIgnore] 
    public bool t1more, t2more, t3more;
    [JsonIgnore] 
    internal bool hasTiers = true;
}
