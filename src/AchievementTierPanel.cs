using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tier of an achievement panel: icon, block, prizes, progress, and the claim and video
/// buttons, one of whose objects is shown at a time.
/// </summary>
public class AchievementTierPanel : MonoBehaviour
{
    public Image tierIcon;
    public Image disabledBlock;
    public Image progress;
    public Text totalPts;
    public Text coinPrize;
    public Text soulsPrize;

    public Button claimButton;
    public Button claimMoreBut;
    public GameObject claimGO;
    public GameObject claimMoreGO;

    public void SetClaimGO()
    {
        claimGO.SetActive(true);
        claimMoreGO.SetActive(false);
    }

    public void SetClaimMoreGO()
    {
        claimGO.SetActive(false);
        claimMoreGO.SetActive(true);
    }
}
