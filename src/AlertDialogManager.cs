/*
 * Shows a modal alert whose text and close-button visibility come from static fields, so these
 * must be set before the dialog is instantiated because Awake reads them. The static confirm event
 * is run and cleared by the OK button, and cleared without running by the close button; both
 * buttons then destroy the dialog's root object.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
public class AlertDialogManager : MonoBehaviour
{
    public static string descriptionText = null,coinText;
    public static bool enableCloseButton,shouldShowCoinWidget;
    public Text descriptionLabel;
    public GameObject closeButton, alertBoxBody;
    public delegate void OnClickEvent();
    public static event OnClickEvent AlertDialogConfirmButtonClicked;
    public static AlertDialogManager share;

    private void Awake()
    {
        share = this;
        if (!enableCloseButton)
            Destroy(closeButton);
        descriptionLabel.text = descriptionText;
        // ScaleFrom grows the box from zero to its current scale, and ignoretimescale keeps the
        // pop-in running while the game is paused.
        iTween.ScaleFrom(alertBoxBody, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
    }

    public void closeButtonClicked()
    {
        AlertDialogConfirmButtonClicked = null;
        Destroy(transform.root.gameObject);
    }

    public void okButtonClicked()
    {
        Debug.Log("ok button taped on alertbox");
        GameConstants.isUnlockLevelDialog = false;
        if (AlertDialogConfirmButtonClicked != null)
        {
            // Cleared before the call, as closing does, so the action never fires on a later
            // dialog; one that the action itself attaches stays.
            OnClickEvent confirm = AlertDialogConfirmButtonClicked;
            AlertDialogConfirmButtonClicked = null;
            confirm();
        }
        Destroy(transform.root.gameObject);
    }
}
