/*
 * Slides a menu panel in and out, pausing the game while it is open by setting the time scale to
 * zero and resuming it on close. Every tween ignores the time scale, so the animations still play
 * during the pause. In the Football_Match scene, the joystick found in Awake is hidden while the
 * menu is open and shown again on close or destroy. The two extra buttons appear only after the
 * open slide finishes, through the tween's oncomplete callback.
 */
using UnityEngine;

public class MoreGamesSlidingMenuManager : MonoBehaviour
{
    public GameObject slidingBackground;
    public GameObject transparentBackgroudImage;
    public GameObject facebookButton;
    public GameObject rateUsButton;

    private bool isMenuOpen;
    private GameObject joystick;

    // Use this for initialization
    void Awake()
    {
        Debug.Log("--->>> " + Application.loadedLevelName);
        if(Application.loadedLevelName.Equals("Football_Match")){
            // Looked up only in the match scene; every later use of joystick sits behind the same
            // scene check.
            joystick = GameObject.FindGameObjectWithTag("MobileJoystick");
        }
        facebookButton.SetActive(false);
        rateUsButton.SetActive(false);
        // Starting closed also resets the time scale to 1 and parks the panel at its off-screen x.
        closeSlidingMenu(true);
    }

    void Start()
    {

    }

    public void knobArrowButtonClicked()
    {
        if (isMenuOpen){
            closeSlidingMenu(true);
        } else{
            openSlidingMenu(true);
        }
    }

    public void facebookButtonClicked()
    {
        
    }

    public void rateusButtonClicked()
    {
        ControllerScript.hasUserRatedApp();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.cyvetor.play.real.basketball.games.league");
    }

    void openSlidingMenu(bool animated)
    {
        Time.timeScale = 0;
        isMenuOpen = true;
        transparentBackgroudImage.SetActive(true);
        float timeInSeconds = 0.7f;
        if (!animated)
        {
            timeInSeconds = 0f;
        }
        //open menu
        iTween.MoveTo(slidingBackground, iTween.Hash("x", 28.18f, "y", 0, "z", 0, "Time", timeInSeconds, "isLocal", true, "EaseType", "easeOutBounce", "oncomplete", "displayOtherButtons", "oncompletetarget", this.gameObject, "ignoretimescale", true));
        if (Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(false);
        }
    }

    void closeSlidingMenu(bool animated)
    {
        Time.timeScale = 1;
        isMenuOpen = false;
        transparentBackgroudImage.SetActive(false);
        // Hidden at the start of closing so the buttons don't stay visible while the panel slides
        // away.
        facebookButton.SetActive(false);
        rateUsButton.SetActive(false);

        float timeInSeconds = 0.7f;
        if (!animated)
        {
            timeInSeconds = 0f;
        }
        //close menu
        iTween.MoveTo(slidingBackground, iTween.Hash("x", -334.9f, "y", 0, "z", 0, "Time", timeInSeconds, "isLocal", true, "EaseType", "easeOutBounce", "ignoretimescale", true));
        if (Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(true);
        }
    }

    void displayOtherButtons()
    {
        facebookButton.SetActive(true);
        rateUsButton.SetActive(true);
        // Each button pops in from zero scale after it is re-enabled.
        iTween.ScaleFrom(facebookButton, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "isLocal", true, "ignoretimescale", true));
        iTween.ScaleFrom(rateUsButton, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "isLocal", true, "ignoretimescale", true));
    }

    void OnDestroy()
    {
        if (Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(true);
        }
    }
}
