/*
 * Fills one achievement panel with three reward tiers from an AchievementInfo and handles the
 * claim and watch-video reward clicks. A caller sets currentInfo, coinsHandler and soulsHandler,
 * then calls UpdatePanel. UpdatePanel writes the name, icons, overlays, prizes, per-tier progress
 * and button states, and computes the completion percent last. A claim click pays the tier's coins
 * and souls, marks the tier claimed, saves through PlayFabStats and reveals the claim-more
 * control. A claim-more click runs a rewarded video whose callback pays the prize again, clears
 * the tier's more flag and rebuilds the whole panel.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

public class AchievementConstruct : MonoBehaviour
{
    /// <summary>
    /// The click handlers identify their tier by comparing the panel passed to them with these
    /// three fields.
    /// </summary>
    public AchievementTierPanel tier1;
    public AchievementTierPanel tier2;
    public AchievementTierPanel tier3;

    public Image icon;
    public Text achName;
    public Text description;

    /// <summary>
    /// Optional; both reward paths null-check it before playing.
    /// </summary>
    public ParticleSystem claim;

    /// <summary>
    /// Assigned from outside before UpdatePanel; every Set method and the click lambdas read it.
    /// </summary>
    internal AchievementInfo currentInfo;

    internal CoinsHandler coinsHandler;
    internal SoulsHandler soulsHandler;

    private void Start()
    {
        GGManager.Log("AchievementConstruct Start");
        // Scans every active scene GameObject, including inactive children, and replaces any label
        // whose text is exactly "achievements" with a fixed string. A label is visited once per
        // active ancestor, but after the first pass it no longer matches.
        foreach (GameObject obj in FindObjectsOfType(typeof(GameObject)) as GameObject[])
        {
            Text[] texts = obj.GetComponentsInChildren<Text>(true);
            for (int i = 0; i < texts.Length; i++)
            {
                if (texts[i].text == "achievements")
                {
                    texts[i].text = "成就";
                }
            }
        }
    }

    private void SetImages()
    {
        SetMainImage();
        tier1.tierIcon.sprite = currentInfo.tier1Image;
        tier2.tierIcon.sprite = currentInfo.tier2Image;
        tier3.tierIcon.sprite = currentInfo.tier3Image;
    }

    private void SetMainImage()
    {
        // The big icon stays locked until tier 1 is claimed, then shows the image of the highest
        // claimed tier; a tier 2 or 3 claim without tier 1 still shows the locked image.
        if (!currentInfo.t1claimed)
        {
            icon.sprite = currentInfo.lockedImage;
            return;
        }

        if (currentInfo.t1claimed && !currentInfo.t2claimed)
        {
            icon.sprite = currentInfo.tier1Image;
            return;
        }

        if (currentInfo.t2claimed && !currentInfo.t3claimed)
        {
            icon.sprite = currentInfo.tier2Image;
            return;
        }

        if (currentInfo.t3claimed) icon.sprite = currentInfo.tier3Image;
    }

    private void SetDisabled()
    {
        // Tier 1 is never covered; tiers 2 and 3 keep their overlay until their got flag is set.
        tier1.disabledBlock.enabled = false;
        if (!currentInfo.t2got) tier2.disabledBlock.enabled = true;
        else tier2.disabledBlock.enabled = false;

        if (!currentInfo.t3got) tier3.disabledBlock.enabled = true;
        else tier3.disabledBlock.enabled = false;
        
    }

    private void SetPrizes()
    {
        tier1.coinPrize.text = currentInfo.t1coins.ToString();
        tier2.coinPrize.text = currentInfo.t2coins.ToString();
        tier3.coinPrize.text = currentInfo.t3coins.ToString();

        tier1.soulsPrize.text = currentInfo.t1souls.ToString();
        tier2.soulsPrize.text = currentInfo.t2souls.ToString();
        tier3.soulsPrize.text = currentInfo.t3souls.ToString();
    }

    /// <summary>
    /// Thresholds are cumulative, so tiers 2 and 3 show only the span since the previous threshold,
    /// clamped to 0..span. Example: t1Pts 10, t2Pts 30, t3Pts 60 and 25 points give tier 1 "10/10"
    /// full, tier 2 "15/20" at 0.75 and tier 3 "0/30" empty.
    /// </summary>
    private void SetProgress()
    {
        // Tier 1
        if (currentInfo.currentPoints > currentInfo.t1Pts)
        {
            // Points above the threshold are capped so the label never reads past full.
            tier1.totalPts.text = currentInfo.t1Pts + "/" + currentInfo.t1Pts;
            tier1.progress.fillAmount = 1;
        }
        else
        {
            tier1.totalPts.text = currentInfo.currentPoints + "/" + currentInfo.t1Pts;
            tier1.progress.fillAmount = (float) currentInfo.currentPoints / currentInfo.t1Pts;
        }

        // Tier2
        float currentTier = currentInfo.currentPoints - currentInfo.t1Pts;
        // Floats, so the ratio is not integer-truncated; whole values still print without
        // decimals, e.g. "15/20".
        float tierStep = currentInfo.t2Pts - currentInfo.t1Pts;
        if (currentTier < 0) currentTier = 0;
        if (currentTier > tierStep) currentTier = tierStep;

        tier2.totalPts.text = currentTier + "/" + tierStep;
        tier2.progress.fillAmount = currentTier / tierStep;

        // Tier3
        currentTier = currentInfo.currentPoints - currentInfo.t2Pts;
        tierStep = currentInfo.t3Pts - currentInfo.t2Pts;
        if (currentTier < 0) currentTier = 0;
        if (currentTier > tierStep) currentTier = tierStep;

        tier3.totalPts.text = currentTier + "/" + tierStep;
        tier3.progress.fillAmount = currentTier / tierStep;
    }

    private void SetTier1Buttons()
    {
        // UpdatePanel runs again after every claim-more reward, so old listeners are dropped
        // first; otherwise one click would fire once per refresh.
        tier1.claimButton.onClick.RemoveAllListeners();
        tier1.claimMoreBut.onClick.RemoveAllListeners();
        
        // The lambda reads currentInfo when clicked, not when added, so the prize follows
        // whichever info is current at that time.
        tier1.claimMoreBut.onClick.AddListener(() =>
        {
            SetClaimMore(tier1, currentInfo.t1coins, currentInfo.t1souls);
        });

        tier1.claimButton.onClick.AddListener(() => { SetClaimButton(tier1, currentInfo.t1coins, currentInfo.t1souls); });

        // closed tier1
        tier1.SetClaimGO();
        // SetClaimGO resets the row first. The button is live only when the tier is reached but
        // unclaimed, and a claimed tier whose more flag is still set shows the claim-more control.
        if (!currentInfo.t1got) tier1.claimButton.interactable = false;
        // opened and not claimed tier1
        else if (!currentInfo.t1claimed) tier1.claimButton.interactable = true;

        else
        {
            tier1.claimButton.interactable = false;
            if (currentInfo.t1more) tier1.SetClaimMoreGO();
        }
    }

    private void SetTier2Buttons()
    {
        tier2.claimButton.onClick.RemoveAllListeners();
        tier2.claimMoreBut.onClick.RemoveAllListeners();
        tier2.claimMoreBut.onClick.AddListener(() =>
        {
            SetClaimMore(tier2, currentInfo.t2coins, currentInfo.t2souls);
        });

       
        tier2.claimButton.onClick.AddListener(() => { SetClaimButton(tier2, currentInfo.t2coins, currentInfo.t2souls); });

        // closed tier2
        tier2.SetClaimGO();
        if (!currentInfo.t2got) tier2.claimButton.interactable = false;
        // opened and not claimed tier2
        else if (!currentInfo.t2claimed) tier2.claimButton.interactable = true;

        else
        {
            tier2.claimButton.interactable = false;
            if (currentInfo.t2more) tier2.SetClaimMoreGO();
        }
    }

    private void SetTier3Buttons()
    {
        tier3.claimButton.onClick.RemoveAllListeners();
        
        tier3.claimMoreBut.onClick.RemoveAllListeners();
        tier3.claimMoreBut.onClick.AddListener(() =>
        {
            SetClaimMore(tier3, currentInfo.t3coins, currentInfo.t3souls);
        });

        tier3.claimButton.onClick.AddListener(() => { SetClaimButton(tier3, currentInfo.t3coins, currentInfo.t3souls);
        });

        // closed tier3
        tier3.SetClaimGO();
        if (!currentInfo.t3got) tier3.claimButton.interactable = false;
        // opened and not claimed tier3
        else if (!currentInfo.t3claimed) tier3.claimButton.interactable = true;

        else
        {
            tier3.claimButton.interactable = false;
            if (currentInfo.t3more) tier3.SetClaimMoreGO();
        }
    }

    /// <summary>
    /// SetPercent comes last and only updates the value that GetPercent returns.
    /// </summary>
    internal void UpdatePanel()
    {
        achName.text = currentInfo.nameToDisplay;
        description.text = currentInfo.description;
        
        SetImages();
        SetDisabled();
        
        SetPrizes();
        SetProgress();

        SetTier1Buttons();
        SetTier2Buttons();
        SetTier3Buttons();

        SetPercent();
    }

    /// <summary>
    /// Zero until the first UpdatePanel.
    /// </summary>
    private float percent;

    /// <summary>
    /// Measures points against the full threshold of the first unclaimed tier, without clamping:
    /// with tier 1 claimed, t2Pts 30 and 25 points it is about 0.83, and 40 points would give 1.33.
    /// If no branch matches, the previous value stays.
    /// </summary>
    private void SetPercent()
    {
        if (!currentInfo.t1claimed)
        {
            percent = currentInfo.currentPoints / (float)currentInfo.t1Pts;
        }
        if(currentInfo.t1claimed && !currentInfo.t2claimed)
        {
            percent = currentInfo.currentPoints / (float)currentInfo.t2Pts;
        }
        if(currentInfo.t1claimed && currentInfo.t2claimed && !currentInfo.t3claimed)
        {
            percent = currentInfo.currentPoints / (float)currentInfo.t3Pts;
        }

        if(currentInfo.t1claimed && currentInfo.t2claimed && currentInfo.t3claimed)
        {
            percent = 1;
        }
    }

    private void SetClaimButton(AchievementTierPanel tier, int coins, int souls)
    {
        GGManager.Log("AchievementConstruct SetClaimButton");
        GGManager.showAD(3);
        
        AudioManager.instance.PlayOneShotUiMixer(AudioManager.instance.audioFiles.addRewardForAchievement);

        coinsHandler.AddCoinsAnimation(coins, true);
        soulsHandler.AddSoulsAnimation(souls, true);

        
        if(claim != null) claim.Play();

        // The rewards above are paid on every call. The flags and the analytics tier number (1 to
        // 3) are set only for a tier not yet claimed. Setting the more flag unlocks the one extra
        // video reward.
        if (tier.Equals(tier1) && !currentInfo.t1claimed)
        {
            var analytics = AnalyticsModuleManager.instance;
            if(analytics != null)
              analytics.devToDev.LogGetAchievement(currentInfo.index, 1);
            currentInfo.t1got = true;
            currentInfo.t1claimed = true;
            currentInfo.t1more = true;
        }
        if (tier.Equals(tier2) && !currentInfo.t2claimed)
        {
            var analytics = AnalyticsModuleManager.instance;
            if(analytics != null)
              analytics.devToDev.LogGetAchievement(currentInfo.index, 2);
            currentInfo.t2got = true;
            currentInfo.t2claimed = true;
            currentInfo.t2more = true;
        }
        if (tier.Equals(tier3) && !currentInfo.t3claimed)
        {
            var analytics = AnalyticsModuleManager.instance;
            if(analytics != null)
              analytics.devToDev.LogGetAchievement(currentInfo.index, 3);
            currentInfo.t3got = true;
            currentInfo.t3claimed = true;
            currentInfo.t3more = true;
        }

        // Persists the updated flags; afterwards only the main icon and this row's claim-more
        // control are refreshed, not the whole panel.
        PlayFabStats.instance.SetUserAchievementData();
       
        SetMainImage();
        tier.SetClaimMoreGO();
    }

    private void SetClaimMore(AchievementTierPanel tier, int coins, int souls)
    {
        // The prize is granted only inside the callback handed to ShowVideoForReward, flagged as a
        // claim-more reward.
        AdsModel.Instance.ShowVideoForReward(() => { AddPrize(tier, coins, souls, true); });
    }

    private void AddPrize(AchievementTierPanel tier, int coins, int souls, bool fromClaimMore = false)
    {
        // Clearing the more flag before UpdatePanel means the rebuilt row no longer offers
        // claim-more, which limits the extra reward to one per tier.
        if (tier.Equals(tier1)) currentInfo.t1more = false;
        if (tier.Equals(tier2)) currentInfo.t2more = false;
        if (tier.Equals(tier3)) currentInfo.t3more = false;
        PlayFabStats.instance.SetUserAchievementData();
        
        AudioManager.instance.PlayOneShotUiMixer(AudioManager.instance.audioFiles.addRewardForAchievement);

        coinsHandler.AddCoinsAnimation(coins, true);
        soulsHandler.AddSoulsAnimation(souls, true);

        if(claim != null) claim.Play();
        UpdatePanel();

        if (fromClaimMore)
        {
            var analytics = AnalyticsModuleManager.instance;
            if(analytics != null)
              analytics.devToDev.IncrementDPAchievements();
        }
    }

    public float GetPercent()
    {
        return percent;
    }
}
