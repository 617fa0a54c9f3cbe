/*
 * Runs the achievements scene as a console program. Statistics come from the arguments as
 * name=value. Build then assembles the objects the scene holds, and Scene.Load runs every Awake
 * and then every Start. The state is printed, then each stdin line "claim P T" or "more P T"
 * becomes a click on a 1-based panel's tier, followed by another print. Build must run before
 * Load, because Load only sees the objects in Scene.objects when it is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds, loads and prints the achievements scene, with the PlayFab
/// statistics from the arguments (name=value), then the clicks from standard input ("claim P T" or
/// "more P T").
/// </summary>
public class Example
{
    /// <summary>
    /// The Text under Canvas whose text heads each printed state.
    /// </summary>
    public Text caption;
    public AchievementsWindow window;

    public static void Main(string[] args)
    {
        // Each argument splits on '=', and its second part must parse as an int, so
        // "EnemiesKilled=30" sets that statistic to 30. An argument without '=' or with a
        // non-integer value throws, and a repeated name keeps the last value. This must come
        // before Load, since the window's Start reads the statistics.
        foreach (string[] pair in args.Select(a => a.Split('=')))
        {
            PlayFabClientAPI.statistics[pair[0]] = int.Parse(pair[1]);
        }

        Example scene = Build();
        // Every Awake runs before any Start, so PlayFabStats.instance and the other static
        // instances are set by the time AchievementsWindow.Start uses them.
        Scene.Load();
        scene.Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Malformed commands are skipped silently, but the numbers are not checked: a
            // non-numeric or out-of-range panel or tier throws.
            if (words.Length != 3 || (words[0] != "claim" && words[0] != "more")) continue;
            // Both numbers are 1-based, so "claim 1 2" picks panels[0].tier2.
            AchievementTierPanel tier = Tiers(scene.window.panels[int.Parse(words[1]) - 1])[int.Parse(words[2]) - 1];
            // The command is echoed first, so the sound, analytics and video lines the click
            // prints appear under it.
            Console.WriteLine("> " + line);
            // Scene.Click ignores a button that is not interactable, disabled or hidden, yet the
            // state is still reprinted.
            Scene.Click(words[0] == "claim" ? tier.claimButton : tier.claimMoreBut);
            scene.Print();
        }
    }

    public static Example Build()
    {
        // Clearing lets a second Build, as the tests do, start a fresh scene so Load does not run
        // Awake and Start on the earlier objects again.
        Scene.objects.Clear();
        // The same JSON feeds both the image list here and window.definitions, which Start
        // deserializes again, so sprites and panels match the definitions.
        string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "achievements.json"));
        List<AchievementInfo> infos = JsonConvert.DeserializeObject<List<AchievementInfo>>(json);

        // These objects have no parent, so they are active and Load reaches their Awake, which
        // sets their static instances.
        Add<PlayFabStats>("PlayFabStats");
        AudioManager audio = Add<AudioManager>("AudioManager");
        audio.uiMixer = audio.gameObject.AddComponent<AudioSource>();
        audio.audioFiles = new AudioFiles { addRewardForAchievement = new AudioClip { name = "addRewardForAchievement" } };
        Add<AnalyticsModuleManager>("AnalyticsModuleManager");
        Add<AdsModel>("AdsModel");

        GameObject canvas = new GameObject("Canvas");
        Example scene = new Example { caption = Add<Text>("Caption", canvas) };
        scene.caption.text = "achievements";
        AchievementsWindow window = scene.window = Add<AchievementsWindow>("AchievementsWindow", canvas);
        window.definitions = new TextAsset { text = json };
        window.coinsHandler = Add<CoinsHandler>("Coins", canvas);
        window.coinsHandler.counter = Add<Text>("CoinsCounter", canvas);
        window.soulsHandler = Add<SoulsHandler>("Souls", canvas);
        window.soulsHandler.counter = Add<Text>("SoulsCounter", canvas);
        // The counters start at "0", matching the handlers' counts, which start at zero.
        window.coinsHandler.counter.text = window.soulsHandler.counter.text = "0";
        // Sprites are named after the display name plus a suffix, such as "Hunter locked" or
        // "Hunter tier 1", which is how the print and the tests identify them.
        window.images = new AchievementImages { data = infos.Select(i => new ImageData
        {
            index = i.index, lockedImage = Blank(i, " locked"), tier1Image = Blank(i, " tier 1"),
            tier2Image = Blank(i, " tier 2"), tier3Image = Blank(i, " tier 3")
        }).ToArray() };
        // One panel is built per definition in JSON order, named from the 1-based index: index 0
        // gives "Panel1". Start pairs panels with definitions by position.
        window.panels = infos.Select(i => BuildPanel(window.gameObject, "Panel" + (i.index + 1))).ToArray();
        return scene;
    }

    /// <summary>
    /// The tiers are returned in order 1 to 3, which Main's lookup and Print both rely on.
    /// </summary>
    public static AchievementTierPanel[] Tiers(AchievementConstruct panel)
    {
        return new[] { panel.tier1, panel.tier2, panel.tier3 };
    }

    private static Sprite Blank(AchievementInfo info, string what)
    {
        return new Sprite { name = info.nameToDisplay + what };
    }

    /// <summary>
    /// The new GameObject registers itself in Scene.objects and under its parent, and the component
    /// takes the object's name.
    /// </summary>
    private static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return new GameObject(name, parent).AddComponent<T>();
    }

    private static AchievementConstruct BuildPanel(GameObject parent, string name)
    {
        AchievementConstruct panel = Add<AchievementConstruct>(name, parent);
        GameObject go = panel.gameObject;
        panel.icon = Add<Image>("Icon", go);
        panel.achName = Add<Text>("Name", go);
        panel.description = Add<Text>("Description", go);
        panel.claim = Add<ParticleSystem>("ClaimEffect", go);
        panel.tier1 = BuildTier(go, "Tier1");
        panel.tier2 = BuildTier(go, "Tier2");
        panel.tier3 = BuildTier(go, "Tier3");
        return panel;
    }

    /// <summary>
    /// claimGO and claimMoreGO are the buttons' own objects, so SetClaimGO and SetClaimMoreGO show
    /// one button and hide the other, and Shown omits the hidden one.
    /// </summary>
    private static AchievementTierPanel BuildTier(GameObject parent, string name)
    {
        AchievementTierPanel tier = Add<AchievementTierPanel>(name, parent);
        GameObject go = tier.gameObject;
        tier.tierIcon = Add<Image>("Icon", go);
        tier.disabledBlock = Add<Image>("Block", go);
        tier.progress = Add<Image>("Progress", go);
        tier.totalPts = Add<Text>("Points", go);
        tier.coinPrize = Add<Text>("CoinPrize", go);
        tier.soulsPrize = Add<Text>("SoulsPrize", go);
        tier.claimButton = Add<Button>("Claim", go);
        tier.claimGO = tier.claimButton.gameObject;
        tier.claimMoreBut = Add<Button>("ClaimMore", go);
        tier.claimMoreGO = tier.claimMoreBut.gameObject;
        return tier;
    }

    /// <summary>
    /// Prints the texts, sprites, fills, blocks and the buttons shown, "(off)" where not clickable.
    /// </summary>
    private void Print()
    {
        Console.WriteLine(caption.text + " | coins " + window.coinsHandler.counter.text + " | souls " + window.soulsHandler.counter.text);
        foreach (AchievementConstruct panel in window.panels)
        {
            Console.WriteLine(panel.name + ": " + panel.achName.text + " - " + panel.description.text
                + " | icon " + panel.icon.sprite.name + " | percent " + panel.GetPercent().ToString("0.##"));
            foreach (AchievementTierPanel tier in Tiers(panel))
            {
                Console.WriteLine("  " + tier.tierIcon.sprite.name + (tier.disabledBlock.enabled ? " BLOCKED" : "")
                    + " | " + tier.totalPts.text + " fill " + tier.progress.fillAmount.ToString("0.##")
                    + " | prize " + tier.coinPrize.text + " coins " + tier.soulsPrize.text + " souls |"
                    + Shown(tier.claimButton, " claim") + Shown(tier.claimMoreBut, " more"));
            }
        }
    }

    private static string Shown(Button button, string label)
    {
        // activeInHierarchy also checks the parents, so a button under a hidden tier prints
        // nothing.
        if (!button.gameObject.activeInHierarchy) return "";
        return button.interactable ? label : label + " (off)";
    }
}
