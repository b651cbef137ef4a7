/*
 * Connects the game's menus to the fighting engine. It picks the player's and the enemy's
 * character from the engine's character table, puts a copy of each model into the scene tagged
 * Player1 or Player2, and forwards screen changes. Awake keeps the main camera's starting pose so
 * that setCameraToInitialPosition can put it back later.
 */
using UnityEngine;

/// <summary>
/// Bridge from the game's menus to UFE: picks the fighters, places their models and opens UFE's
/// screens.
/// </summary>
public class UFEBridgeScript : MonoBehaviour
{
    public enum MenuState { VERSUS_MENU }
    public static MenuState state;
    public static UFEBridgeScript instance;
    public GameObject HeaderMenu;
    public int enemyIndex = 1;
    public string enemyName;

    private Vector3 cameraPosition;
    private Quaternion cameraRotation;

    void Awake()
    {
        instance = this;
        Transform mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        cameraPosition = mainCamera.position;
        cameraRotation = mainCamera.rotation;
    }

    public void setCameraToInitialPosition()
    {
        Transform mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        mainCamera.position = cameraPosition;
        mainCamera.rotation = cameraRotation;
    }

    public void selectMyPlayer()
    {
        UFE.config.player1Character = UFE.config.characters[GameConstants.getCurrentPlayer()];
        instantiateModel(UFE.config.player1Character, "Player1");
    }

    public void InstantiateEnemy()
    {
        UFE.config.player2Character = UFE.config.characters[enemyIndex];
        enemyName = UFE.config.player2Character.characterName;
        instantiateModel(UFE.config.player2Character, "Player2");
    }

    public void enemyChangeIndexUp()
    {
        changeEnemy(1);
    }

    public void enemyChangeIndexDown()
    {
        changeEnemy(-1);
    }

    // Enemies are 1 to 10, wrapping round at both ends.
    void changeEnemy(int step)
    {
        // This maps 1..10 to 0..9, steps, then maps back. The +10 keeps the left operand of %
        // non-negative, since C# keeps the sign. Going up from 10: (10 - 1 + 1 + 10) % 10 + 1 = 1.
        // Going down from 1: (1 - 1 - 1 + 10) % 10 + 1 = 10.
        enemyIndex = (enemyIndex - 1 + step + 10) % 10 + 1;
        // The old enemy model is found by the tag that instantiateModel gave it, and is removed
        // before the new one is made.
        Destroy(GameObject.FindGameObjectWithTag("Player2"));
        InstantiateEnemy();
    }

    public void selectEnemy()
    {
        UFE.config.player2Character = UFE.config.characters[enemyIndex];
    }

    public void fightMenuCalled()
    {
        UFE.StartFightScreen();
    }

    public void mainMenuCalled()
    {
        UFE.StartMainMenuScreen();
    }

    public void GoToKnockoutModeScreen()
    {
        Instantiate(Resources.Load("SubMenus/KnockoutModeMenu"));
    }

    public void GoToMapModeScreen()
    {
        Instantiate(Resources.Load("SubMenus/MapModeMenu"));
    }

    void instantiateModel(CharacterInfo character, string tag)
    {
        GameObject model = Instantiate(character.model) as GameObject;
        model.tag = tag;
    }
}
