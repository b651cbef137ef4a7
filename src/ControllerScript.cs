using UnityEngine;

/// <summary>
/// Game-wide settings and the teams of a tournament.
/// </summary>
public static class ControllerScript
{
    public static bool isTorunament;
    public static string team1 = "USA";
    public static int team2;
    static string[] arrayOfTeams = { "USA", "Brazil", "Spain", "France", "Germany", "Italy", "Argentina", "England", "Japan" };

    public static string[] getArrayOfTeams()
    {
        return arrayOfTeams;
    }

    public static bool isSoundOn()
    {
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    // Called when the user goes to the store page to rate the app.
    public static void hasUserRatedApp()
    {
        PlayerPrefs.SetInt("UserRatedApp", 1);
    }
}
