using System;
using UnityEngine;

/// <summary>
/// The clips the game plays.
/// </summary>
[Serializable]
public class AudioFiles
{
    public AudioClip addRewardForAchievement;
}

/// <summary>
/// Plays the game's sounds.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioFiles audioFiles;
    public AudioSource uiMixer;

    private void Awake()
    {
        instance = this;
    }

    public void PlayOneShotUiMixer(AudioClip clip)
    {
        uiMixer.PlayOneShot(clip);
    }
}
