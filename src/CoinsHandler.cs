using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's coins and their counter on screen.
/// </summary>
public class CoinsHandler : MonoBehaviour
{
    public int coins;
    public Text counter;

    public void AddCoinsAnimation(int amount, bool updateCounter)
    {
        coins += amount;
        if (updateCounter) counter.text = coins.ToString();
    }
}
