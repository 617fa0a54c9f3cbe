using System.Linq;
using Ads;
using AssemblyCSharp;
using DevToDev;
using Newtonsoft.Json;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests through the example's scene; Hunter counts EnemiesKilled to 10, 50 and 200, prize 100/1.
/// </summary>
public class AchievementTests
{
    /// <summary>
    /// xUnit constructs the class anew for each test, so this clears the static stores that would
    /// otherwise carry data from one test into the next.
    /// </summary>
    public AchievementTests()
    {
        PlayFabClientAPI.userData.Clear();
        PlayFabClientAPI.statistics.Clear();
        Analytics.events.Clear();
    }

    /// <summary>
    /// userData is not cleared here, so a second Open in one test loads the flags saved by the
    /// first.
    /// </summary>
    private static Example Open(int enemiesKilled)
    {
        PlayFabClientAPI.statistics["EnemiesKilled"] = enemiesKilled;
        Example scene = Example.Build();
        Scene.Load();
        return scene;
    }

    private static string Totals(Example scene)
    {
        return scene.window.coinsHandler.counter.text + " " + scene.window.soulsHandler.counter.text;
    }

    [Fact]
    public void ClaimGivesThePrizeOnceReachedAndSaves()
    {
        Example scene = Open(30);
        AchievementConstruct panel = scene.window.panels[0];
        // Tier 2 needs 50 points, so with 30 points this click gives nothing. Only tier 1 pays 100
        // coins and 1 soul.
        Scene.Click(panel.tier2.claimButton);
        Scene.Click(panel.tier1.claimButton);
        Assert.Equal("100 1", Totals(scene));
        Assert.Equal("Hunter tier 1", panel.icon.sprite.name);
        Assert.True(panel.tier1.claimMoreGO.activeSelf && !panel.tier1.claimGO.activeSelf);
        Assert.Equal("achievement 0 tier 1", Analytics.events.Single());
        // After a claim, both the claim flag and the watch flag are saved, marking the video
        // reward as open.
        var saved = JsonConvert.DeserializeObject<AchievementStatus[]>(PlayFabClientAPI.userData.Values.Single())[0];
        Assert.True(saved.t1claim && saved.t1watch && !saved.t2claim);
    }

    [Fact]
    public void VideoGivesThePrizeOnceWhenWatchedToItsEnd()
    {
        Example scene = Open(30);
        AchievementTierPanel tier1 = scene.window.panels[0].tier1;
        Scene.Click(tier1.claimButton);
        // The early-ended video gives nothing, so the totals stay 100 1.
        RewardedVideo.EndNextEarly();
        Scene.Click(tier1.claimMoreBut);
        Assert.Equal("100 1", Totals(scene));
        Scene.Click(tier1.claimMoreBut);
        // This click adds nothing: after the paid video, claimMoreGO is hidden and Scene.Click
        // ignores hidden buttons.
        Scene.Click(tier1.claimMoreBut);
        Assert.Equal("200 2", Totals(scene));
        Assert.False(tier1.claimMoreGO.activeSelf);
        Assert.Single(Analytics.events, e => e.StartsWith("DPAchievements"));
    }

    [Fact]
    public void StartLocalizesTheCaptionOnInactiveChildren()
    {
        Example scene = Example.Build();
        GameObject hidden = new GameObject("Hidden", new GameObject("Menu"));
        hidden.SetActive(false);
        Text text = hidden.AddComponent<Text>();
        text.text = "achievements";
        Scene.Load();
        // Load is expected to replace the text of the Text under an inactive object with the same
        // string it puts on the caption.
        Assert.Equal("成就 成就", text.text + " " + scene.caption.text);
    }

    [Fact]
    public void GetPercentMeasuresAgainstTheNextUnclaimedTier()
    {
        AchievementConstruct panel = Open(15).window.panels[0];
        // 15 points against tier 1's 10 gives 1.5, which is not capped at 1.
        Assert.Equal(1.5f, panel.GetPercent());
        Scene.Click(panel.tier1.claimButton);
        panel.UpdatePanel();
        // Once tier 1 is claimed, the percent is measured against tier 2's 50: 15/50 = 0.3.
        Assert.Equal(0.3f, panel.GetPercent());
        panel.currentInfo.t2claimed = panel.currentInfo.t3claimed = true;
        panel.UpdatePanel();
        // With every tier claimed, the percent is expected to be 1.
        Assert.Equal(1f, panel.GetPercent());
    }

    [Fact]
    public void AchievementIconSetsEveryImageAndTheCaption()
    {
        GameObject go = new GameObject("Icon");
        AchievementIcon icon = go.AddComponent<AchievementIcon>();
        icon.images = new[] { go.AddComponent<Image>(), go.AddComponent<Image>() };
        icon.text = go.AddComponent<Text>();
        icon.SetImage(new Sprite { name = "s" }, "Hunter");
        Assert.Equal("s s Hunter", icon.images[0].sprite.name + " " + icon.images[1].sprite.name + " " + icon.text.text);
    }

    [Fact]
    public void WindowStartShowsEachPanelFromTheDefinitionsAndStatistics()
    {
        PlayFabClientAPI.statistics["LevelsCompleted"] = 40;
        AchievementConstruct[] panels = Open(30).window.panels;
        var tiers = Example.Tiers(panels[0]);
        Assert.Equal("Hunter Treasure seeker Explorer", string.Join(" ", panels.Select(p => p.achName.text)));
        Assert.Equal("Hunter locked Treasure seeker tier 2", panels[0].icon.sprite.name + " " + panels[1].tier2.tierIcon.sprite.name);
        // With 30 points, each tier counts from the one before it: 10/10, then (30-10)/(50-10) =
        // 20/40, then 0/150. Tier 2's prize is 300 coins and 3 souls.
        Assert.Equal("10/10 20/40 0/150 300 3", string.Join(" ", tiers.Select(t => t.totalPts.text)) + " " + tiers[1].coinPrize.text + " " + tiers[1].soulsPrize.text);
        Assert.Equal(new[] { 1f, 0.5f, 0f }, tiers.Select(t => t.progress.fillAmount));
        Assert.Equal(new[] { false, true, true }, tiers.Select(t => t.disabledBlock.enabled));
        // ChestsOpened is unset, so the second panel's tier 1 is not reached, while
        // LevelsCompleted 40 reaches the third panel's tier 1.
        Assert.Equal(new[] { true, false, true }, panels.Select(p => p.tier1.claimButton.interactable));
    }

    [Fact]
    public void SavedClaimsAndVideosLoadBack()
    {
        // The save goes to userData, and the next Open reads it back.
        Scene.Click(Open(30).window.panels[0].tier1.claimButton);
        AchievementConstruct panel = Open(30).window.panels[0];
        Assert.Equal("Hunter tier 1", panel.icon.sprite.name);
        Assert.True(panel.tier1.claimMoreGO.activeSelf);
        Scene.Click(panel.tier1.claimMoreBut);
        Assert.False(Open(30).window.panels[0].tier1.claimMoreGO.activeSelf);
    }

    [Fact]
    public void TierIsGotOnceThePointsReachIt()
    {
        // 9 falls short, while 10 and 11 reach tier 1, so the check is points >= 10.
        foreach (int points in new[] { 9, 10, 11 })
        {
            Assert.Equal(points >= 10, Open(points).window.panels[0].currentInfo.t1got);
        }
    }
}
