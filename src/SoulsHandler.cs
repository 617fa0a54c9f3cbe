using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's souls and their counter on screen.
/// </summary>
public class SoulsHandler : MonoBehaviour
{
    public int souls;
    public Text counter;

    public void AddSoulsAnimation(int amount, bool updateCounter)
    {
        souls += amount;
        if (updateCounter) counter.text = souls.ToString();
    }
}
