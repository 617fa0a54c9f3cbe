/*
 * Editor-created asset holding sprite sets keyed by achievement index, made from the
 * Achievements/Images menu.
 */
using System;
using UnityEngine;

[Serializable]
public class ImageData
{
    public int index;
    
    public Sprite lockedImage;
    public Sprite tier1Image;
    public Sprite tier2Image;
    public Sprite tier3Image;
}

[CreateAssetMenu(fileName = "AchievementImages", menuName = "Achievements/Images")]
public class AchievementImages : ScriptableObject
{
    public ImageData[] data;
}
