/*
 * Runs the pre-fight warm-up cutscene as a chain of timed steps. Start spawns a random stage and
 * starts Delay, which walks in and warms up player 1. WarmupPlayer2 then does the same for player
 * 2, mainCameraAngle sets up a wide shot with two camera moves, turnBack turns player 1, and
 * StartGame launches the fight and destroys the cutscene objects. The walk-in steps set Check1 and
 * Check2 so that Update moves the matching player forward. The players and camera are found by tag
 * in Start, so they must already exist. From Start to StartGame the waits add up to about 35.7
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WarmUpPlayersMenuListener : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public Text player1Name;
    public Text player2Name;
    public GameObject playerStage;


    public static WarmUpPlayersMenuListener Share;
    public bool Check1;
    public bool Check2;
    public GameObject coachPos;
    public GameObject PlayerNewPosition;
    public GameObject PlayerNewPosition2;
    public GameObject[] Playerarray;
    public Camera mainCamera;
    public GameObject MainCamObj;

    void Awake()
    {
        Debug.Log("Awake warm up");
        Share = this;
        // Removes any stage left in the scene so that only the stage spawned in Start remains.
        GameObject StageObj = GameObject.FindGameObjectWithTag("Stage");
        if (StageObj != null)
        {
            Destroy(StageObj);
        }
    }

    void Start()
    {
        // Delay sets this to walkPosition, and WarmupPlayer2 reuses it for player 2's walk-in.
        PlayerNewPosition = null;
        player1 = GameObject.FindGameObjectWithTag("Player1");
        player2 = GameObject.FindGameObjectWithTag("Player2");
        MainCamObj = GameObject.FindGameObjectWithTag("MainCamera");
        mainCamera = MainCamObj.GetComponent<Camera>();
        UFEBridgeScript.instance.HeaderMenu.SetActive(false);
        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().Stop();
        // Integer Random.Range(1, 4) yields 1, 2 or 3, so one of Stage1 to Stage3 is loaded.
        int randomvalue = Random.Range(1, 4);

        playerStage = Instantiate(Resources.Load("Patch/Stage" + randomvalue)) as GameObject;
        StartCoroutine(Delay());

        // Player 2 stays hidden until its turn in WarmupPlayer2.
        player2.gameObject.SetActive(false);
        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.CrowedSound;
        BackgroundMusicController.instance.play();
    }

    IEnumerator Delay()
    {

        yield return new WaitForSeconds(0.5f);
        // While Check1 is true (about 0.2 + 4 = 4.2 s), Update walks player 1 forward at 5 units
        // per second, about 21 units in all.
        Check1 = true;
        player1.transform.localScale = Vector3.one * 9f;
        PlayerNewPosition = GameObject.Find("walkPosition");
        player1.transform.localPosition = PlayerNewPosition.transform.position;
        player1.transform.localRotation = Quaternion.Euler(0, 90, 0);

        coachPos = GameObject.FindGameObjectWithTag("CoachWalkPos");

        player2.transform.localScale = Vector3.one * 4f;
        player2.transform.localPosition = new Vector3(7f, 0.4f, 2.7f);
        player2.transform.localRotation = Quaternion.Euler(0, 270, 0);
        player1Name.text = GameConstants.getPlayerName();
        player1Name.gameObject.transform.parent.gameObject.SetActive(true);
        player2Name.gameObject.transform.parent.gameObject.SetActive(false);
        // A depth-first search finds the spine bone to use as the camera target; renaming it means
        // a later search of this hierarchy for that name won't find it again.
        Transform torso = SearchHierarchyForBone(player1.transform, "mixamorig:Spine");
        if (torso != null)
        {
            mainCamera.GetComponent<CutSceneCamera>().target = torso;
            torso.name = "used";
        }
        else
        {
            Debug.Log("bone not found.  ");
        }
        mainCamera.GetComponent<CutSceneCamera>().enabled = true;

        mainCamera.GetComponent<CutSceneCamera>().RotationAngleDamping = 360;
        mainCamera.GetComponent<CutSceneCamera>().height = 3;
        yield return new WaitForSeconds(0.2f);
        mainCamera.fieldOfView = 45;
        mainCamera.nearClipPlane = 0.01f;

        Animator animator = player1.GetComponent<Animator>();
        // An Animator is added if one is missing, so that Play always has a component to call.
        if (animator == null)
        {
            animator = player1.AddComponent<Animator>();
        }
        animator.Play("WarmupAnimation2");

        player1Name.text = GameConstants.getPlayerName();
        player1Name.gameObject.transform.parent.gameObject.SetActive(true);
        player2Name.gameObject.transform.parent.gameObject.SetActive(false);
        yield return new WaitForSeconds(4);
        Check1 = false;
        PlayerNewPosition2 = GameObject.FindGameObjectWithTag("warmUpPosition");
        player1.transform.localPosition = PlayerNewPosition2.transform.position;
        player1.transform.localRotation = Quaternion.Euler(0, 190, 0);
        Animator animator2 = player1.GetComponent<Animator>();
        if (animator2 == null)
        {
            animator2 = player1.AddComponent<Animator>();
        }
        // Integer Random.Range(0, 9) gives a whole-number blend value from 0 to 8.
        animator2.SetFloat("Blend", Random.Range(0, 9));
        animator2.Play("WarmupAnimation");

        mainCamera.GetComponent<CutSceneCamera>().RotationAngleDamping = 180;
        // The next step starts only after player 1's sequence is finished.
        StartCoroutine(WarmupPlayer2());
    }

    IEnumerator WarmupPlayer2()
    {
        yield return new WaitForSeconds(5);
        Check2 = true;

        // Player 1 is lifted to y 40, out of shot, while player 2 is featured.
        player1.transform.localPosition = new Vector3(0, 40, 0);
        player1Name.gameObject.transform.parent.gameObject.SetActive(false);
        player2.gameObject.SetActive(true);
        player2Name.gameObject.transform.parent.gameObject.SetActive(true);
        player2Name.text = UFEBridgeScript.instance.enemyName;
        player2.transform.localScale = Vector3.one * 9f;

        // Player 2 starts from the same walkPosition, and Check2 drives its walk for about 4 s.
        player2.transform.localPosition = PlayerNewPosition.transform.position;
        player2.transform.localRotation = Quaternion.Euler(0, 90, 0);
        Transform torso = SearchHierarchyForBone(player2.transform, "mixamorig:Spine");
        if (torso != null)
        {
            mainCamera.GetComponent<CutSceneCamera>().target = torso;
        }
        else
        {
            Debug.Log(" bones not found. ");
        }

        mainCamera.GetComponent<CutSceneCamera>().RotationAngleDamping = 360;

        Animator animator = player2.GetComponent<Animator>();
        if (animator == null)
        {
            animator = player2.AddComponent<Animator>();
        }
        animator.Play("WarmupAnimation2");

        player2Name.gameObject.transform.parent.gameObject.SetActive(true);
        player2Name.text = UFEBridgeScript.instance.enemyName;
        yield return new WaitForSeconds(4);

        Check2 = false;
        PlayerNewPosition2 = GameObject.FindGameObjectWithTag("warmUpPosition");
        player2.transform.localPosition = PlayerNewPosition2.transform.position;
        player2.transform.localRotation = Quaternion.Euler(0, -190, 0);



        Animator animator2 = player2.GetComponent<Animator>();
        if (animator2 == null)
        {
            animator2 = player2.AddComponent<Animator>();
        }
        animator2.SetFloat("Blend", Random.Range(0, 9));
        animator2.Play("WarmupAnimation");

        mainCamera.GetComponent<CutSceneCamera>().RotationAngleDamping = 180;
        // Hands off to the wide shot once player 2's warm-up starts.
        StartCoroutine(mainCameraAngle());
    }

    IEnumerator mainCameraAngle()
    {

        yield return new WaitForSeconds(7);
        Debug.Log("MAIN CAMERA ANGLE");
        player2Name.gameObject.transform.parent.gameObject.SetActive(false);


        Animator animator2 = player1.GetComponent<Animator>();
        if (animator2 == null)
        {
            animator2 = player1.AddComponent<Animator>();
        }
        animator2.SetFloat("Blend", Random.Range(0, 9));
        animator2.Play("WarmupAnimation");

        // The follow camera is turned off so the fixed placement and tweens below control the
        // view.
        mainCamera.GetComponent<CutSceneCamera>().enabled = false;
        player1.transform.localPosition = new Vector3(6, 0.52f, 0);
        player1.transform.localRotation = Quaternion.Euler(0, -90, 0);

        player2.transform.localPosition = new Vector3(-4f, 0.52f, 0);
        player2.transform.localRotation = Quaternion.Euler(0, 90, 0);
        MainCamObj.transform.localPosition = new Vector3(30, 15, 0);
        MainCamObj.transform.localRotation = Quaternion.Euler(5, -90, 0);
        // The first tween lowers the camera to y 5 over 5 s; the second waits 5 s, then moves it
        // to x 13, y 7 over 10 s, finishing as turnBack runs.
        iTween.MoveTo(mainCamera.gameObject, iTween.Hash("x", 30f, "y", 5f, "z", 0f, "time", 5f));
        iTween.MoveTo(mainCamera.gameObject, iTween.Hash("x", 13f, "y", 7f, "z", 0f, "time", 10f, "delay", 5f));

        // Invoke calls by method name, so renaming turnBack would silently break the chain.
        Invoke("turnBack", 10);
    }
    void turnBack()
    {
        Debug.Log("in turn back");
        Animator animator2 = player1.GetComponent<Animator>();
        if (animator2 == null)
        {
            animator2 = player1.AddComponent<Animator>();
        }
        animator2.Play("TurnBack");

        // Turns player 1 to y -230 over 3 s while the TurnBack animation plays.
        iTween.RotateTo(player1.gameObject, iTween.Hash("y", -230f, "time", 3f));


        // StartGame runs 5 s later, 2 s after the turn ends.
        Invoke("StartGame", 5);
    }
    void Update()
    {
        if (Check1)
        {
            // Translate moves along the player's own forward axis, and deltaTime keeps the speed
            // the same at any frame rate.
            player1.transform.Translate(Vector3.forward * Time.deltaTime * 5);
        }
        if (Check2)
        {
            player2.transform.Translate(Vector3.forward * Time.deltaTime * 5);
        }
    }

    public void StartGame()
    {
        // Stops every running tween before the scene objects are torn down.
        iTween.Stop();
        PlayerNewPosition = null;
        // The banner is hidden only when the match setting is 1 and an object tagged UI exists;
        // the ad state is then switched to playing.
        if (AdConstants.shouldBannerShowInMatch == 1 && GameObject.FindGameObjectWithTag("UI") != null)
        {
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
        }
        GameObject adObject = GameObject.FindGameObjectWithTag("UI");
        if (adObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnPlaying;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }

        // Story mode opens its own opening screen instead of selecting an enemy and calling the
        // fight menu.
        if (UFE.gameMode != GameMode.StoryMode)
        {
            UFEBridgeScript.instance.selectEnemy();
            UFEBridgeScript.instance.fightMenuCalled();
        }
        else
        {
            UFE.StartStoryModeOpeningScreen();
        }

        mainCamera.GetComponent<CutSceneCamera>().enabled = false;
        mainCamera.gameObject.SetActive(true);
        // Restores the camera settings that the cutscene changed to 45 and 0.01.
        mainCamera.fieldOfView = 20;
        mainCamera.nearClipPlane = 1.0f;
        // Removes this menu and both warm-up players.
        Destroy(transform.root.gameObject);
        Destroy(player1);
        Destroy(player2);
    }
    /// <summary>
    /// Checks the current node first and then each child in order, depth first; returns the first
    /// match, or null when no match is found.
    /// </summary>
    Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name) return current;
        for (int i = 0; i < current.childCount; ++i)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
