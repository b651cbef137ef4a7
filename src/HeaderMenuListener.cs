using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Header bar of the menus, showing the player's coins.
/// </summary>
public class HeaderMenuListener : MonoBehaviour
{
    public Text coinsLabel;

    public void updateCoins()
    {
        coinsLabel.text = GameConstants.getCoins().ToString();
    }
}
