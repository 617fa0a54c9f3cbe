/*
 * Builds the window's panels at Start. It deserializes the definitions, attaches each one's
 * sprites by index, and then fills in points and flags through PlayFabStats, which keeps that same
 * list so later claims can be saved from it. Each panel then gets the definition at its position
 * plus the shared coin and soul handlers, and is refreshed.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The achievements window: the definitions with their sprites and the player's state, a panel each.
/// </summary>
public class AchievementsWindow : MonoBehaviour
{
    public AchievementConstruct[] panels;
    public AchievementImages images;
    public TextAsset definitions;
    public CoinsHandler coinsHandler;
    public SoulsHandler soulsHandler;

    private void Start()
    {
        List<AchievementInfo> infos = JsonConvert.DeserializeObject<List<AchievementInfo>>(definitions.text);
        foreach (AchievementInfo info in infos)
        {
            // Sprites are matched by index, not by position. If no ImageData has the index, Find
            // returns null and the next line throws.
            ImageData data = Array.Find(images.data, d => d.index == info.index);
            info.lockedImage = data.lockedImage;
            info.tier1Image = data.tier1Image;
            info.tier2Image = data.tier2Image;
            info.tier3Image = data.tier3Image;
        }

        PlayFabStats.instance.GetUserAchievementData(infos);
        // Pairing is by position: extra definitions get no panel, while extra panels make infos[i]
        // throw.
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].currentInfo = infos[i];
            panels[i].coinsHandler = coinsHandler;
            panels[i].soulsHandler = soulsHandler;
            panels[i].UpdatePanel();
        }
    }
}
