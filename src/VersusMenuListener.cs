/*
 * Builds the pre-match screen. Awake picks the enemy index by game mode, spawns both fighters
 * through UFEBridgeScript, loads the player's saved health and stamina into the player character
 * and sets the bars. The health bars show life points out of 5000 and the gauges show max gauge
 * points out of 2000. addHealth and addPower spend coins to raise those stats, save them and
 * refresh the header's coin display, or open a coin dialog when funds fall short. The back button
 * returns to the screen for the current mode.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VersusMenuListener : MonoBehaviour {

    public Text player1Name;
    public Text player2Name;
    public GameObject instruction;
    public Text instructionText;
    public CharacterInfo myInfo;
    public Slider ownGauge;
    public Slider enemyGauge;
    public Image ownhealth;
    public Image enemyHealth;

    public static VersusMenuListener Share;


    void Awake()
    {
        // Static handle to the most recently woken screen.
        Share = this;
        player1Name.text = GameConstants.getPlayerName();
        UFEBridgeScript.instance.setCameraToInitialPosition();
        UFEBridgeScript.state = UFEBridgeScript.MenuState.VERSUS_MENU;
        if (UFE.gameMode == GameMode.KnockoutMode)
        {
            UFEBridgeScript.instance.enemyIndex = UFEBridgeScript.instance.enemyIndex;
        }
        else if (UFE.gameMode == GameMode.MapMode)
        {
            // Map levels cycle through enemies 1 to 10: level 13 gives 2, and level 11 gives 0,
            // which is then bumped to 1.
            UFEBridgeScript.instance.enemyIndex = GameConstants.MapLevelNo % 11;
            if (UFEBridgeScript.instance.enemyIndex == 0)
            {
                UFEBridgeScript.instance.enemyIndex = 1;
            }
            Debug.Log("Enemy Index:" + UFEBridgeScript.instance.enemyIndex);
        }
        else
        {
            // In the remaining modes, the enemy index is the current player number minus 10.
            UFEBridgeScript.instance.enemyIndex = GameConstants.getCurrentPlayer() - 10;
        }
        Debug.Log("Enemy Index:  " + UFEBridgeScript.instance.enemyIndex);
        // Both slots are cleared so selectMyPlayer and InstantiateEnemy fill them again; the stat
        // loading below needs player1Character to be set by then.
        UFE.config.player1Character = null;
        UFE.config.player2Character = null;
        UFEBridgeScript.instance.selectMyPlayer();
        UFEBridgeScript.instance.InstantiateEnemy();
        player2Name.text = UFEBridgeScript.instance.enemyName;
        UFE.config.player1Character.lifePoints = GameConstants.getHealth(GameConstants.getCurrentPlayer());
        UFE.config.player1Character.maxGaugePoints = GameConstants.getStamina(GameConstants.getCurrentPlayer());
        if (UFE.gameMode != GameMode.KnockoutMode && UFE.gameMode != GameMode.MapMode)
        {
            instructionText.text = "VERSUS MENU";
        }
        myInfo = UFE.config.player1Character;
        UFE.config.player1Character = myInfo;
        // A character with 2500 life points fills the bar to 0.5, and one with 1000 gauge points
        // gives 0.5.
        ownhealth.fillAmount = myInfo.lifePoints / 5000f;
        ownGauge.value = myInfo.maxGaugePoints / 2000f;
        if (UFE.gameMode == GameMode.MapMode)
        {
            // Map enemies get tougher by level: level 5 gives 1000 + 600 = 1600 life points, a bar
            // fill of 0.32.
            UFE.config.characters[UFEBridgeScript.instance.enemyIndex].lifePoints = 1000 + (120 * GameConstants.MapLevelNo);
        }
        else if (UFE.gameMode == GameMode.KnockoutMode)
        {
            // A knockout match number of 0 gives 1300 life points, and each later match adds 300.
            UFE.config.characters[UFEBridgeScript.instance.enemyIndex].lifePoints = 1000 + (300 * (UFEGameConstants.getKnockoutMatchNumber() + 1));
        }
        enemyHealth.fillAmount = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].lifePoints / 5000f;
        enemyGauge.value = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 2000f;
        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.BMSound;
        BackgroundMusicController.instance.play();
    }

    public void backButtonClicked()
    {
        Debug.Log("/////////////////////backButtonClicked");
        if (UFE.gameMode == GameMode.VersusMode)
        {
            UFEBridgeScript.instance.mainMenuCalled();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }
        else if (UFE.gameMode == GameMode.KnockoutMode)
        {
            UFEBridgeScript.instance.GoToKnockoutModeScreen();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }
        else if (UFE.gameMode == GameMode.MapMode)
        {
            UFEBridgeScript.instance.GoToMapModeScreen();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }
        Destroy(transform.root.gameObject);
    }

    public void nextMatchButtonClicked()
    {
        // Next opens the warm-up prefab from Resources and removes this screen.
        Instantiate(Resources.Load("SubMenus/WarmUpPlayersMenu"));
        Destroy(transform.root.gameObject);
    }

    public void changeEnemyIndexUp()
    {
        UFEBridgeScript.instance.enemyChangeIndexUp();
        player2Name.text = UFEBridgeScript.instance.enemyName;
    }

    public void changeEnemyIndexDown()
    {
        UFEBridgeScript.instance.enemyChangeIndexDown();
        player2Name.text = UFEBridgeScript.instance.enemyName;
    }

    void randomEnemyCountry()
    {
        int temp = Random.Range(1, ControllerScript.getArrayOfTeams().Length);
    }

    public void addHealth()
    {
        // A full bar ends the call without spending coins or opening a dialog.
        if (ownhealth.fillAmount >= 1f)
        {
            return;
        }
        // Each purchase costs 50 coins for 100 life points, or 0.02 of the bar: at 2500 points the
        // bar rises from 0.5 to 0.52.
        if (GameConstants.getCoins() >= 50 && UFE.config.player1Character.lifePoints < 5000)
        {
            UFE.config.player1Character.lifePoints += 100;
            GameConstants.setHealth(GameConstants.getCurrentPlayer(), UFE.config.player1Character.lifePoints);
            GameConstants.updateCoins(GameConstants.getCoins() - 50);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            ownhealth.fillAmount = myInfo.lifePoints / 5000f;
        }
        else
        {
            Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
            // With 20 coins the dialog asks for 30 more.
            CoinsAlertDialog.requiredCoins = 50 - GameConstants.getCoins();
        }
    }


    public void addPower()
    {
        if (ownGauge.value >= 1f)
        {
            return;
        }
        // Each purchase costs 100 coins for 20 gauge points, or 0.01 of the bar, and stops at
        // 2000.
        if (GameConstants.getCoins() >= 100 && UFE.config.player1Character.maxGaugePoints < 2000)
        {
            UFE.config.player1Character.maxGaugePoints += 20;
            GameConstants.setStamina(GameConstants.getCurrentPlayer(), UFE.config.player1Character.maxGaugePoints);
            GameConstants.updateCoins(GameConstants.getCoins() - 100);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            ownGauge.value = myInfo.maxGaugePoints / 2000f;
        }
        else
        {
            Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
            CoinsAlertDialog.requiredCoins = 100 - GameConstants.getCoins();
        }
    }
}
