/*
 * Sets up, in code, the objects a scene of the game would hold and registers the prefabs the
 * scripts load by path, then lets a program open the versus menu on top of them. Every root comes
 * from Make inactive, gets its fields filled and only then is activated, so each script's Awake
 * sees a complete object. Build has to run before anything else, because it starts with a reset
 * that wipes all objects and saved preferences. Resources.Load only finds a path once it has been
 * registered here.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the part of Unity's scene: builds the objects the game's scene holds, with the real classes,
/// and registers the prefabs that the scripts load from Resources. Models and art are blank.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // Everything stored in PlayerPrefs is lost here, so saved values such as the coins must be
        // written after Build returns.
        Host.Reset();
        GameObject camera = Make(null, "Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        // The frame loop skips disabled components, so this camera follows nothing until a script
        // enables it.
        camera.AddComponent<CutSceneCamera>().enabled = false;
        camera.transform.localPosition = new Vector3(0, 5, -20);
        camera.SetActive(true);

        BackgroundMusicController music = Make(null, "Background Music").AddComponent<BackgroundMusicController>();
        music.gameObject.AddComponent<AudioSource>();
        music.CrowedSound = new AudioClip { name = "Crowd" };
        music.BMSound = new AudioClip { name = "Menu Music" };
        music.gameObject.SetActive(true);

        HeaderMenuListener header = Make(null, "Header", "Header").AddComponent<HeaderMenuListener>();
        header.coinsLabel = Label(header.gameObject, "Coins");
        header.gameObject.SetActive(true);

        // The camera must be active before this bridge wakes. Its Awake looks up the object tagged
        // MainCamera and records the pose at (0, 5, -20) to restore later. HeaderMenu is also set
        // before activation for the same reason.
        UFEBridgeScript bridge = Make(null, "UFE Bridge").AddComponent<UFEBridgeScript>();
        bridge.HeaderMenu = header.gameObject;
        bridge.gameObject.SetActive(true);

        Make(null, "UI", "UI").AddComponent<AdController>().gameObject.SetActive(true);

        // A blank fighter with only the bone that the warm-up camera follows.
        Host.Register("Characters/Fighter", () =>
        {
            GameObject model = new GameObject("Fighter");
            new GameObject("mixamorig:Spine").transform.parent = model.transform;
            return model;
        });
        // This must follow the Register call above, because loading an unregistered path yields a
        // blank placeholder instead of the builder. Indices 0 to 10 become Enemy 0 to Enemy 10,
        // and 11 and 12 become Hero 1 and Hero 2, so the default current player, 11, is Hero 1.
        UFE.config.characters = new CharacterInfo[13];
        for (int i = 0; i < 13; i++)
            UFE.config.characters[i] = new CharacterInfo { characterName = i < 11 ? "Enemy " + i : "Hero " + (i - 10), lifePoints = 1000, maxGaugePoints = 1000, model = Resources.Load("Characters/Fighter") as GameObject };

        // A registered builder runs only when its prefab is instantiated, giving a new object each
        // time. The inactive root lets the labels be set before Instantiate activates it and Awake
        // runs.
        Host.Register("SubMenus/WarmUpPlayersMenu", () =>
        {
            WarmUpPlayersMenuListener menu = Make(null, "WarmUpPlayersMenu").AddComponent<WarmUpPlayersMenuListener>();
            menu.player1Name = Label(menu.gameObject, "Player1Name");
            menu.player2Name = Label(menu.gameObject, "Player2Name");
            return menu.gameObject;
        });
        Host.Register("SubMenus/CoinsAlertDialog", () =>
        {
            CoinsAlertDialog dialog = Make(null, "CoinsAlertDialog").AddComponent<CoinsAlertDialog>();
            dialog.descriptionLabel = Label(dialog.gameObject, "Description");
            return dialog.gameObject;
        });
        // One builder serves three paths. Each builds a root tagged Stage with a walk point at x
        // -15 and a warm-up point tagged warmUpPosition at x 3.
        for (int i = 1; i <= 3; i++)
            Host.Register("Patch/Stage" + i, () =>
            {
                GameObject stage = Make(null, "Stage", "Stage");
                Make(stage, "walkPosition").transform.localPosition = new Vector3(-15, 0.4f, 0);
                Make(stage, "WarmUpPosition", "warmUpPosition").transform.localPosition = new Vector3(3, 0.4f, 0);
                return stage;
            });
    }

    public static VersusMenuListener OpenVersusMenu()
    {
        VersusMenuListener menu = Make(null, "VersusMenu").AddComponent<VersusMenuListener>();
        menu.player1Name = Label(menu.gameObject, "Player1Name");
        menu.player2Name = Label(menu.gameObject, "Player2Name");
        menu.instructionText = Label(menu.gameObject, "Instruction");
        // The instruction object is the label's own GameObject, not its panel, so hiding it leaves
        // the panel in place.
        menu.instruction = menu.instructionText.gameObject;
        menu.ownGauge = Make(menu.gameObject, "OwnGauge").AddComponent<Slider>();
        menu.enemyGauge = Make(menu.gameObject, "EnemyGauge").AddComponent<Slider>();
        menu.ownhealth = Make(menu.gameObject, "OwnHealth").AddComponent<Image>();
        menu.enemyHealth = Make(menu.gameObject, "EnemyHealth").AddComponent<Image>();
        menu.gameObject.SetActive(true);
        return menu;
    }

    /// <summary>
    /// A root is made inactive, so its fields can be set before it is activated and wakes, as a scene
    /// sets them; a child wakes with its root.
    /// </summary>
    public static GameObject Make(GameObject parent, string name, string tag = "Untagged")
    {
        GameObject item = new GameObject(name);
        item.tag = tag;
        // A child is not deactivated: it stays active itself and wakes only once its root is
        // activated.
        if (parent == null)
            item.SetActive(false);
        else
            item.transform.parent = parent.transform;
        return item;
    }

    // A text label inside a panel of its own.
    public static Text Label(GameObject parent, string name)
    {
        // Label(menu, "Player1Name") builds menu / Player1NamePanel / Player1Name and returns the
        // Text on the innermost object.
        return Make(Make(parent, name + "Panel"), name).AddComponent<Text>();
    }
}
