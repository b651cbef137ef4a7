/*
 * Runs the game's menus, dialogs, sound manager, tournament draw and versus-to-fight flow against
 * a scene rebuilt before every test, and asserts on what each leaves behind. Each test calls the
 * real entry points, such as button handlers, draw methods and sound calls, and then reads the
 * outcome from shared statics, PlayerPrefs, tagged objects and the current UFE screen. Helpers set
 * the static inputs a component reads before attaching it and activating it. Parallel runs are
 * turned off at assembly level because tests write and read that static state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test per task of the game's scripts, through its classes joined as the example joins them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Rebuilds the scene and clears the loaded level name before each test, so objects, tags and
    /// level-dependent behaviour from earlier tests do not carry over.
    /// </summary>
    public GameTests()
    {
        GameScene.Build();
        Application.loadedLevelName = "";
    }

    /// <summary>
    /// The mode must be set before the menu opens, because the menu's enemy choice, health bars and
    /// back target all depend on it.
    /// </summary>
    static VersusMenuListener Open(GameMode mode)
    {
        UFE.gameMode = mode;
        return GameScene.OpenVersusMenu();
    }

    /// <summary>
    /// The static text and close flag are set before the component is attached and activated, and
    /// the labels and buttons are filled in before activation, so the dialog finds them when it
    /// starts.
    /// </summary>
    static AlertDialogManager OpenAlert(string text, bool closable)
    {
        AlertDialogManager.descriptionText = text;
        AlertDialogManager.enableCloseButton = closable;
        AlertDialogManager dialog = GameScene.Make(null, "AlertDialog").AddComponent<AlertDialogManager>();
        dialog.descriptionLabel = GameScene.Label(dialog.gameObject, "Description");
        dialog.closeButton = GameScene.Make(dialog.gameObject, "Close");
        dialog.alertBoxBody = GameScene.Make(dialog.gameObject, "Body");
        dialog.gameObject.SetActive(true);
        return dialog;
    }

    /// <summary>
    /// Wires the background, the overlay and two buttons that are children of the sliding
    /// background before activation; the menu's open and close steps toggle these objects.
    /// </summary>
    static MoreGamesSlidingMenuManager OpenSlidingMenu()
    {
        MoreGamesSlidingMenuManager menu = GameScene.Make(null, "MoreGames").AddComponent<MoreGamesSlidingMenuManager>();
        menu.slidingBackground = GameScene.Make(menu.gameObject, "Sliding");
        menu.transparentBackgroudImage = GameScene.Make(menu.gameObject, "Transparent");
        menu.facebookButton = GameScene.Make(menu.slidingBackground, "Facebook");
        menu.rateUsButton = GameScene.Make(menu.slidingBackground, "RateUs");
        menu.gameObject.SetActive(true);
        return menu;
    }

    /// <summary>
    /// Gives the manager its own AudioSource for one-shot clips, plus three child sources and the
    /// bell and death clips before activation.
    /// </summary>
    static SoundEffectManager OpenSounds()
    {
        SoundEffectManager sounds = GameScene.Make(null, "Sounds").AddComponent<SoundEffectManager>();
        sounds.gameObject.AddComponent<AudioSource>();
        sounds.crowdSoundBG = GameScene.Make(sounds.gameObject, "Crowd").AddComponent<AudioSource>();
        sounds.crowdCheeringVictory = GameScene.Make(sounds.gameObject, "Cheer").AddComponent<AudioSource>();
        sounds.heartBeatSound = GameScene.Make(sounds.gameObject, "Heart").AddComponent<AudioSource>();
        sounds.bellSoundClip = new AudioClip { name = "Bell" };
        sounds.deathSoundClip = new[] { new AudioClip { name = "Death1" }, new AudioClip { name = "Death2" } };
        sounds.gameObject.SetActive(true);
        return sounds;
    }

    /// <summary>
    /// Returns the component, which the tournament test shows is gone when tournaments are off or
    /// when a manager already exists.
    /// </summary>
    static TorunametManagerScript OpenTournament()
    {
        TorunametManagerScript manager = GameScene.Make(null, "Tournament").AddComponent<TorunametManagerScript>();
        manager.gameObject.SetActive(true);
        return manager;
    }

    /// <summary>
    /// True once neither player-tagged object is found, which is how the tests detect that fighters
    /// were removed.
    /// </summary>
    static bool FightersGone()
    {
        return GameObject.FindGameObjectWithTag("Player1") == null && GameObject.FindGameObjectWithTag("Player2") == null;
    }

    [Fact]
    public void AlertDialogShowsItsTextConfirmsAndCloses()
    {
        int confirmed = 0;
        AlertDialogManager dialog = OpenAlert("Unlock the level?", false);
        // With closing disabled the close button no longer exists after activation.
        Assert.True(dialog.closeButton == null);
        Assert.Equal("Unlock the level?", dialog.descriptionLabel.text);
        AlertDialogManager.AlertDialogConfirmButtonClicked += () => confirmed++;
        GameConstants.isUnlockLevelDialog = true;
        // Confirming raises the event once, clears the unlock flag and destroys the dialog, as the
        // next three asserts check.
        dialog.okButtonClicked();
        Assert.Equal(1, confirmed);
        Assert.False(GameConstants.isUnlockLevelDialog);
        Assert.True(dialog == null);
        // The count stays at 1, so subscribers do not survive the first confirm and a later dialog
        // notifies no one.
        OpenAlert("Confirmed already", false).okButtonClicked();
        Assert.Equal(1, confirmed);

        dialog = OpenAlert("Again", true);
        Assert.True(dialog.closeButton != null);
        // Closing also destroys the dialog without raising the confirm event.
        dialog.closeButtonClicked();
        Assert.True(dialog == null);
        OpenAlert("Subscribers are gone", true).okButtonClicked();
        Assert.Equal(1, confirmed);
    }

    [Fact]
    public void SlidingMenuPausesAndHidesTheJoystickWhileOpen()
    {
        // The joystick is hidden only when this level name is loaded, so it is set before the menu
        // opens.
        Application.loadedLevelName = "Football_Match";
        GameObject joystick = GameScene.Make(null, "Joystick", "MobileJoystick");
        joystick.SetActive(true);
        MoreGamesSlidingMenuManager menu = OpenSlidingMenu();
        // Opening pauses the game with a time scale of 0 and hides the joystick at once, but the
        // buttons stay hidden until after the host runs for 1.
        menu.knobArrowButtonClicked();
        Assert.Equal(0, Time.timeScale);
        Assert.False(joystick.activeSelf);
        Assert.False(menu.facebookButton.activeSelf);
        Host.Run(1);
        Assert.True(menu.facebookButton.activeSelf && menu.rateUsButton.activeSelf && menu.transparentBackgroudImage.activeSelf);
        // After that run the background rests at x 28.18, its open position.
        Assert.Equal(28.18f, menu.slidingBackground.transform.localPosition.x);

        // A second click closes the menu, restores the time scale to 1 and brings the joystick
        // back.
        menu.knobArrowButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.facebookButton.activeSelf || menu.rateUsButton.activeSelf || menu.transparentBackgroudImage.activeSelf);
        Assert.True(joystick.activeSelf);

        // Removed while open, the menu gives the joystick back.
        menu.knobArrowButtonClicked();
        // Destroying the menu while it is open must still bring the joystick back, or it would
        // stay hidden after the menu is gone.
        Object.Destroy(menu.gameObject);
        Assert.True(joystick.activeSelf);
    }

    [Fact]
    public void RateUsOpensTheStorePageAndRecordsTheRating()
    {
        OpenSlidingMenu().rateusButtonClicked();
        // Rating opens the store page and stores 1 under UserRatedApp.
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
        Assert.Equal(1, PlayerPrefs.GetInt("UserRatedApp"));
    }

    [Fact]
    public void StoreButtonOpensThePageOfItsPackage()
    {
        OpenUrlOnButtonClick button = GameScene.Make(null, "StoreButton").AddComponent<OpenUrlOnButtonClick>();
        button.androidURL = "com.example.game";
        button.gameObject.SetActive(true);
        // The click arrives as an OnClick message, and the package name is appended to the store
        // page address.
        button.gameObject.SendMessage("OnClick");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game", Application.openedURL);
    }

    [Fact]
    public void MatchSoundsPlayOnlyWithSoundOn()
    {
        SoundEffectManager sounds = OpenSounds();
        AudioSource music = BackgroundMusicController.instance.GetComponent<AudioSource>();
        music.Play();
        // One short step starts the crowd loop and stops the background music.
        Host.Step(0.1f);
        Assert.False(music.isPlaying);
        Assert.True(sounds.crowdSoundBG.isPlaying);
        sounds.playCrowdCheeringVictory();
        Assert.True(sounds.crowdCheeringVictory.isPlaying);
        sounds.crowdCheeringVictory.Stop();
        sounds.playBellSoundClip();
        sounds.playHeartBeatSound();
        sounds.playPlayerDeathSound();
        // Bell and death clips go through the manager's own source as one-shots, so their order
        // here is the order of the calls: bell at index 0, then one of the two death clips.
        List<AudioClip> oneShots = sounds.GetComponent<AudioSource>().playedOneShots;
        Assert.Same(sounds.bellSoundClip, oneShots[0]);
        Assert.Contains(oneShots[1], sounds.deathSoundClip);
        Assert.True(sounds.heartBeatSound.isPlaying && sounds.crowdCheeringVictory.isPlaying);
        sounds.stopHeartBeatSound();
        sounds.stopCrowdSoundBG();
        Assert.False(sounds.heartBeatSound.isPlaying || sounds.crowdSoundBG.isPlaying);

        sounds.crowdCheeringVictory.Stop();
        // With Sound set to 0 every play call does nothing, so no source starts and the one-shot
        // list stays at 2.
        PlayerPrefs.SetInt("Sound", 0);
        sounds.playCrowdSoundBG();
        sounds.playBellSoundClip();
        sounds.playCrowdCheeringVictory();
        sounds.playHeartBeatSound();
        sounds.playPlayerDeathSound();
        Assert.False(sounds.crowdSoundBG.isPlaying || sounds.crowdCheeringVictory.isPlaying || sounds.heartBeatSound.isPlaying);
        Assert.Equal(2, oneShots.Count);

        // A second manager returns null and the first one stays the instance.
        Assert.True(OpenSounds() == null);
        Assert.Same(sounds, SoundEffectManager.instance);
    }

    [Fact]
    public void TournamentDrawsEachTeamOnceAndNeverThePlayersOwn()
    {
        ControllerScript.isTorunament = false;
        // With tournaments off the manager does not survive activation and sets no instance.
        Assert.True(OpenTournament() == null);
        Assert.True(TorunametManagerScript.instance == null);

        ControllerScript.isTorunament = true;
        TorunametManagerScript manager = OpenTournament();
        string[] teams = ControllerScript.getArrayOfTeams();
        List<string> drawn = new List<string> { teams[ControllerScript.team2] };
        // Starting at 2 gives teams.Length minus 2 more draws, so with 8 teams there are 1 plus 6,
        // which is 7 picks.
        for (int i = 2; i < teams.Length; i++)
        {
            manager.selectRandomTeamsForTournament();
            drawn.Add(teams[ControllerScript.team2]);
        }
        // Those picks are all distinct and never the player's team, so across them every other
        // team comes up once.
        Assert.Equal(teams.Length - 1, drawn.Distinct().Count());
        Assert.DoesNotContain(ControllerScript.team1, drawn);
        Assert.True(OpenTournament() == null);
        Assert.Same(manager, TorunametManagerScript.instance);
        ControllerScript.isTorunament = false;
    }

    [Fact]
    public void VersusMenuSetsTheEnemyAndTheBarsByMode()
    {
        // Levels 23 and 22 both give enemy index 1.
        GameConstants.MapLevelNo = 23;
        Open(GameMode.MapMode);
        Assert.Equal(1, UFEBridgeScript.instance.enemyIndex);
        GameConstants.MapLevelNo = 22;
        Open(GameMode.MapMode);
        Assert.Equal(1, UFEBridgeScript.instance.enemyIndex);
        GameConstants.MapLevelNo = 10;
        VersusMenuListener menu = Open(GameMode.MapMode);
        // On level 10 enemy 10 has 2200 life points, and its bar reads 0.44. Each fill checked in
        // these tests equals points divided by 5000: 2200 gives 0.44, 2500 gives 0.5, and 1100
        // gives 0.22.
        Assert.Equal(2200, UFE.config.characters[10].lifePoints);
        Assert.Equal(0.44f, menu.enemyHealth.fillAmount, 3);

        // In knockout mode the preset enemy index 7 is kept, and that character gets 1900 life
        // points when the match number is 2.
        PlayerPrefs.SetInt("KnockoutMatchNumber", 2);
        UFEBridgeScript.instance.enemyIndex = 7;
        Open(GameMode.KnockoutMode);
        Assert.Equal(7, UFEBridgeScript.instance.enemyIndex);
        Assert.Equal(1900, UFE.config.characters[7].lifePoints);

        // Versus mode makes the stored current player player one, and its stored health of 2500
        // fills half of both the health bar and the gauge.
        PlayerPrefs.SetInt("CurrentPlayer", 12);
        GameConstants.setHealth(12, 2500);
        menu = Open(GameMode.VersusMode);
        Assert.Equal("Enemy 2", menu.player2Name.text);
        Assert.Equal("VERSUS MENU", menu.instructionText.text);
        Assert.Same(UFE.config.characters[12], UFE.config.player1Character);
        Assert.Equal(0.5f, menu.ownhealth.fillAmount);
        Assert.Equal(0.5f, menu.ownGauge.value);
    }

    [Fact]
    public void EnemyChangeWrapsBetweenOneAndTen()
    {
        VersusMenuListener menu = Open(GameMode.VersusMode);
        Assert.Equal("Enemy 1", menu.player2Name.text);
        // The names wrap, so down from 1 gives 10 and up from 10 gives 1, and the second up gives
        // 2. The name number matches the character index used for player two.
        menu.changeEnemyIndexDown();
        Assert.Equal("Enemy 10", menu.player2Name.text);
        menu.changeEnemyIndexUp();
        menu.changeEnemyIndexUp();
        Assert.Equal("Enemy 2", menu.player2Name.text);
        Assert.Same(UFE.config.characters[2], UFE.config.player2Character);
    }

    [Fact]
    public void BuyingSpendsCoinsOrShowsTheShortfall()
    {
        // With 150 coins, health costs 50 and power costs 100, so both purchases leave 0. They
        // raise character 11 to 1100 health and 1020 stamina.
        GameConstants.updateCoins(150);
        VersusMenuListener menu = Open(GameMode.VersusMode);
        menu.addHealth();
        menu.addPower();
        Assert.Equal(1100, GameConstants.getHealth(11));
        Assert.Equal(1020, GameConstants.getStamina(11));
        Assert.Equal(0.22f, menu.ownhealth.fillAmount, 3);
        Assert.Equal("0", GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().coinsLabel.text);

        // At 0 coins, power asks for 100, and health opens the coins dialog with a 50 shortfall.
        // Neither purchase changes the stats.
        menu.addPower();
        Assert.Equal(100, CoinsAlertDialog.requiredCoins);
        menu.addHealth();
        Host.Step(0.1f);
        Assert.Equal(1100, GameConstants.getHealth(11));
        Assert.Equal(1020, GameConstants.getStamina(11));
        Assert.Equal("You need 50 more coins", GameObject.Find("CoinsAlertDialog").GetComponent<CoinsAlertDialog>().descriptionLabel.text);
    }

    [Fact]
    public void BackGoesToEachModesScreenAndRemovesTheFighters()
    {
        // Versus goes back to the main menu screen, while knockout and map each reopen their own
        // menu object. All three remove the fighters.
        Open(GameMode.VersusMode).backButtonClicked();
        Assert.Equal("MainMenuScreen", UFE.currentScreen);
        Assert.True(FightersGone());
        Open(GameMode.KnockoutMode).backButtonClicked();
        Assert.NotNull(GameObject.Find("KnockoutModeMenu"));
        Assert.True(FightersGone());
        Open(GameMode.MapMode).backButtonClicked();
        Assert.NotNull(GameObject.Find("MapModeMenu"));
        Assert.True(FightersGone());

        // Story mode destroys only the menu and keeps the fighters.
        VersusMenuListener story = Open(GameMode.StoryMode);
        story.backButtonClicked();
        Assert.True(story == null);
        Assert.False(FightersGone());
    }

    [Fact]
    public void NextMatchOpensTheWarmUpAndClosesTheVersusMenu()
    {
        VersusMenuListener menu = Open(GameMode.VersusMode);
        // The versus menu is destroyed as the warm-up menu's shared instance appears.
        menu.nextMatchButtonClicked();
        Assert.True(menu == null);
        Assert.True(WarmUpPlayersMenuListener.Share != null);
    }

    [Fact]
    public void WarmUpHandsTheFightToUfe()
    {
        // With the in-match banner flag at 1, the banner is hidden once the fight starts.
        AdConstants.shouldBannerShowInMatch = 1;
        VersusMenuListener menu = Open(GameMode.VersusMode);
        menu.changeEnemyIndexUp();
        menu.nextMatchButtonClicked();
        Host.Run(2);
        // Player one walks in with the camera behind its spine, facing the same way.
        CutSceneCamera follow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CutSceneCamera>();
        Assert.Equal("used", follow.target.name);
        Assert.True(follow.target.position.x > -15);
        // The camera stays 6 units behind the target on x, and the target has moved past -15.
        Assert.Equal(follow.target.position.x - 6, follow.transform.position.x, 2);
        // After 40 in total the fight screen is up with enemy 2, and the warm-up and its fighters
        // are gone. The camera's field of view is 20.
        Host.Run(38);
        AdController ads = GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>();
        Assert.False(ads.bannerShowing);
        Assert.Equal(AdConstants.States.OnPlaying, ads.state);
        Assert.Equal("FightScreen", UFE.currentScreen);
        Assert.Same(UFE.config.characters[2], UFE.config.player2Character);
        Assert.True(WarmUpPlayersMenuListener.Share == null);
        Assert.True(FightersGone());
        Assert.Equal(20, follow.GetComponent<Camera>().fieldOfView);

        GameScene.Build();
        AdConstants.shouldBannerShowInMatch = 0;
        // Story mode ends on its opening screen, and with the flag at 0 the banner keeps showing.
        Open(GameMode.StoryMode).nextMatchButtonClicked();
        Host.Run(40);
        Assert.Equal("StoryModeOpeningScreen", UFE.currentScreen);
        Assert.True(GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().bannerShowing);
        AdConstants.shouldBannerShowInMatch = 1;

        // A scene without the ad object still starts the fight.
        GameScene.Build();
        // With the UI-tagged object inactive the ad controller cannot be found, yet the fight
        // screen is still reached.
        GameObject.FindGameObjectWithTag("UI").SetActive(false);
        Open(GameMode.VersusMode).nextMatchButtonClicked();
        Host.Run(40);
        Assert.Equal("FightScreen", UFE.currentScreen);
    }
}
