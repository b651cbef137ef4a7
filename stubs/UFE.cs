// Stand-in for UFE, the fighting-engine asset that the game's bridge drives: it keeps the fighters
// and the game mode, and each screen method records which screen is up and prints it; no fight is run.
using UnityEngine;

public enum GameMode { VersusMode, StoryMode, KnockoutMode, MapMode }

public class CharacterInfo
{
    public string characterName;
    public int lifePoints;
    public int maxGaugePoints;
    public GameObject model;
}

public class UFEConfig
{
    public CharacterInfo player1Character;
    public CharacterInfo player2Character;
    public CharacterInfo[] characters;
}

public static class UFE
{
    public static GameMode gameMode;
    public static UFEConfig config = new UFEConfig();
    public static string currentScreen;

    public static void StartMainMenuScreen() { show("MainMenuScreen"); }
    public static void StartStoryModeOpeningScreen() { show("StoryModeOpeningScreen"); }

    public static void StartFightScreen()
    {
        show("FightScreen");
        Debug.Log("UFE fight: " + config.player1Character.characterName + " VS " + config.player2Character.characterName);
    }

    static void show(string screen)
    {
        currentScreen = screen;
        Debug.Log("UFE screen: " + screen);
    }
}
