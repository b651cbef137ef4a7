/*
 * Exists only in tournament mode; otherwise Awake destroys it at once. The first instance survives
 * scene loads and picks an opponent, later copies are destroyed, and the getter logs when no
 * instance exists yet. Names that have already been picked are kept in arrayOfTeams, so repeat
 * draws skip them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TorunametManagerScript : MonoBehaviour {

    static public int depthOfTournament = 3;
    static TorunametManagerScript mInstance;
    System.Collections.ArrayList arrayOfTeams;
    public int tournamentProgressStatus = 1;

    public static TorunametManagerScript instance
    {
        get
        {
            if (mInstance == null)
            {
                Debug.Log("Instance is null");
            }
            return mInstance;
        }
    }

    public void Awake()
    {
        if (!ControllerScript.isTorunament)
        {
            Destroy(this.gameObject);
            return;
        }
        if (mInstance == null)
        {
            mInstance = this;
            arrayOfTeams = new System.Collections.ArrayList();
            Debug.Log("DontDestroyOnLoad");
            DontDestroyOnLoad(this.gameObject);
            selectRandomTeamsForTournament();
        }
        else
        {
            Debug.Log("DESTROY");
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void selectRandomTeamsForTournament()
    {
        string[] teams = ControllerScript.getArrayOfTeams();
        // Integer Random.Range excludes 9, so only indices 0 to 8 of the team list can be drawn.
        int index = Random.Range(0, 9);
        string temp = teams[index];
        // A name already picked, or one equal to team1, is rejected, and the method calls itself
        // to draw again; the accepted index, not the name, is stored in team2.
        if (!arrayOfTeams.Contains(temp) && !temp.Equals(ControllerScript.team1))
        {
            arrayOfTeams.Add(temp);
            ControllerScript.team2 = index;
            Debug.Log(ControllerScript.team1 + " VS " + ControllerScript.team2);
        }
        else
        {
            this.selectRandomTeamsForTournament();
        }
    }
   
}
