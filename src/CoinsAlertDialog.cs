using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Tells the player how many coins a purchase lacks. requiredCoins is set right after the dialog is
/// instantiated, so it is read in Start.
/// </summary>
public class CoinsAlertDialog : MonoBehaviour
{
    public static int requiredCoins;
    public Text descriptionLabel;

    void Start()
    {
        descriptionLabel.text = "You need " + requiredCoins + " more coins";
    }

    public void closeButtonClicked()
    {
        Destroy(transform.root.gameObject);
    }
}
