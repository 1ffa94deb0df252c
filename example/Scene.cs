/*
 * Builds in code the object graph the game scripts expect: a canvas holding the start, game,
 * upgrade, gun tier and replay panels, the buttons and texts inside them, the two joysticks, the
 * service objects, and a GameManager wired to its prefabs, gun details and parallax layers.
 * Buttons are bare GameObjects under a panel, so Host treats them as on screen exactly when their
 * panel is active. Build calls EngineLoop.Reset before creating anything, and runs one frame
 * before returning, so the first command sees the scene after its first update. Run advances the
 * shared loop in fixed 1/60 second steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that Unity would load: a GameObject for each component that the scripts expect, with
/// the fields that the scene sets. Missing art is a blank Sprite. Build() also runs the first frame.
/// </summary>
public class Scene
{
    public GameManager gameManager;
    public GuiControl gui;
    public MultiLanguageControl languages;
    public MoveJoystick moveJoystick;
    public FireJoystick fireJoystick;
    public InappController inapp;
    public PanelController[] panels;
    public GameObject playButton, replayButton;
    /// <summary>
    /// Indexed by UpgradeTypes value, 0 to 5.
    /// </summary>
    public GameObject[] upgradeButtons = new GameObject[6];
    /// <summary>
    /// Indexed by GunTypes value; slot 0, the default gun, gets no button and stays null.
    /// </summary>
    public GameObject[] gunButtons = new GameObject[19];

    public static Scene Build()
    {
        EngineLoop.Reset();
        var scene = new Scene();
        // Every panel and loose button hangs under this canvas; GameManager also receives it as
        // nameCanvas for the name labels.
        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;

        GuiControl gui = scene.gui = Add<GuiControl>("Gui", null);
        // The hidden flag is stored in startDeactivate; every panel except the start menu is built
        // with it set.
        PanelController Panel(string name, bool hidden)
        {
            PanelController panel = Add<PanelController>(name, canvas);
            panel.startDeactivate = hidden;
            return panel;
        }
        gui.menuOnStart = Panel("Start menu", false);
        gui.inGamePanel = Panel("In game", true);
        gui.upGradePanel = Panel("Upgrade", true);
        gui.gunsT2 = Panel("Guns tier 2", true);
        gui.gunsT3 = Panel("Guns tier 3", true);
        gui.gunsT4 = Panel("Guns tier 4", true);
        gui.gunsT5 = Panel("Guns tier 5", true);
        gui.gunsT6 = Panel("Guns tier 6", true);
        gui.menuReplayTop = Panel("Replay menu", true);
        gui.menuReplayBottom = Panel("Replay buttons", true);
        // Host's show command lists these panels in this order.
        scene.panels = new[] { gui.menuOnStart, gui.inGamePanel, gui.upGradePanel, gui.gunsT2, gui.gunsT3, gui.gunsT4, gui.gunsT5, gui.gunsT6, gui.menuReplayTop, gui.menuReplayBottom };
        // The two tutorials are plain objects switched off directly rather than panels.
        gui.tutorialPanel = Hidden("Upgrade tutorial", canvas);
        gui.tutorialPanelJoystics = Hidden("Joystick tutorial", canvas);

        gui.nameInputField = Add<InputField>("Name field", gui.menuOnStart.transform);
        scene.playButton = Button("Play", gui.menuOnStart.transform);
        gui.playerNameTxt = Add<Text>("Player name", gui.inGamePanel.transform);
        gui.playerLevelTxt = Add<Text>("Level", gui.inGamePanel.transform);
        gui.playerLevelProgressBar = Add<Image>("Level bar", gui.inGamePanel.transform);
        gui.message = Add<Text>("Kill message", canvas);
        Transform upgrades = gui.upGradePanel.transform;
        gui.usableUpgradeTxt = Add<Text>("Upgrade count", upgrades);
        gui.upMoveSpeedProgres = Add<Image>("Move speed bar", upgrades);
        gui.upBulletSpeedProgres = Add<Image>("Bullet speed bar", upgrades);
        gui.upFireTimeProgres = Add<Image>("Reload bar", upgrades);
        gui.upDamageProgres = Add<Image>("Damage bar", upgrades);
        gui.upHealthGainProgres = Add<Image>("Health regen bar", upgrades);
        gui.upMaxHealthProgres = Add<Image>("Max health bar", upgrades);
        // Buttons are named by casting the index to UpgradeTypes, so the 6 here must match that
        // enum and the length of upgradeButtons.
        for (int i = 0; i < 6; i++)
            scene.upgradeButtons[i] = Button("Upgrade " + (UpgradeTypes)i, upgrades);
        // Indexed by tier: tiers 2 to 6 map to gunsT2 to gunsT6, while slots 0 and 1 hold no
        // panel.
        PanelController[] tiers = { null, null, gui.gunsT2, gui.gunsT3, gui.gunsT4, gui.gunsT5, gui.gunsT6 };
        // Starts at 1 because the default gun has no button.
        for (int i = 1; i < 19; i++)
            scene.gunButtons[i] = Button("Gun " + (GunTypes)i, tiers[PlayerStatics.TierOfGun((GunTypes)i)].transform);
        gui.scoreTextonRestartMenu = Add<Text>("Score", gui.menuReplayTop.transform);
        scene.replayButton = Button("Replay", gui.menuReplayBottom.transform);
        gui.incentivizedVideoButton = Button("Rewarded video", gui.menuReplayBottom.transform);
        gui.noAdsButton = Button("Remove ads", canvas);
        gui.restoreBtn = Button("Restore", canvas);
        gui.shareBtn = Button("Facebook", canvas);

        MultiLanguageControl texts = scene.languages = Add<MultiLanguageControl>("Languages", null);
        texts.moveSpeedText = Add<Text>("Move speed", upgrades);
        texts.bulletSpeedText = Add<Text>("Bullet speed", upgrades);
        texts.reloadbulletText = Add<Text>("Reload", upgrades);
        texts.bulletDamageText = Add<Text>("Damage", upgrades);
        texts.healthRegainText = Add<Text>("Health regen", upgrades);
        texts.maxHealthText = Add<Text>("Max health", upgrades);
        texts.upgradeTankText = Add<Text>("Upgrade tank", upgrades);
        texts.rewardedVideoText = Add<Text>("Rewarded video text", gui.incentivizedVideoButton.transform);
        texts.moveJoysticTutorialText = Add<Text>("To move", gui.tutorialPanelJoystics.transform);
        texts.rotateJoystickTutorialText = Add<Text>("To rotate", gui.tutorialPanelJoystics.transform);
        texts.scoreText = Add<Text>("Score title", gui.menuReplayTop.transform);

        LeaderboardPanel leaderboard = Add<LeaderboardPanel>("Leaderboard", gui.inGamePanel.transform);
        leaderboard.leaderList = leaderboard.gameObject.AddComponent<Text>();

        scene.moveJoystick = Add<MoveJoystick>("Move joystick", gui.inGamePanel.transform);
        // The range and the back's position are set by hand; the move stick's back sits 160 units
        // in from the lower left corner.
        scene.moveJoystick.movementRange = 100;
        scene.moveJoystick.buttonBack = Add<RectTransform>("Back", scene.moveJoystick.transform);
        scene.moveJoystick.buttonBack.position = new Vector3(160, 160, 0);
        scene.moveJoystick.buttonKnob = Add<RectTransform>("Knob", scene.moveJoystick.transform);
        scene.fireJoystick = Add<FireJoystick>("Fire joystick", gui.inGamePanel.transform);
        scene.fireJoystick.movementRange = 100;
        scene.fireJoystick.buttonBack = Add<RectTransform>("Back", scene.fireJoystick.transform);
        // The fire stick mirrors it at the lower right, using Screen.width as it is when Build
        // runs.
        scene.fireJoystick.buttonBack.position = new Vector3(Screen.width - 160, 160, 0);
        scene.fireJoystick.buttonKnob = Add<RectTransform>("Knob", scene.fireJoystick.transform);

        Add<OpenController>("Open controller", null);
        scene.inapp = Add<InappController>("In-app purchases", null);
        Add<FPSDisplay>("FPS", null);

        GameManager manager = scene.gameManager = Add<GameManager>("Game manager", null);
        manager.leaderboardPanel = leaderboard;
        manager.nameCanvas = canvas;
        manager.tankPrefab = Add<SpriteRenderer>("Tank", null);
        manager.bulletPrefab = Add<SpriteRenderer>("Bullet", null);
        // Order matches Shape.kind: square, triangle, pentagon, hexagon.
        manager.shapePrefabs = new[] { Add<SpriteRenderer>("Square", null), Add<SpriteRenderer>("Triangle", null), Add<SpriteRenderer>("Pentagon", null), Add<SpriteRenderer>("Hexagon", null) };
        manager.healthBarPrefab = Add<HealthBar>("Health bar", null);
        manager.healthBarPrefab.filling = new GameObject("Filling").transform;
        manager.healthBarPrefab.filling.SetParent(manager.healthBarPrefab.transform);
        manager.nameScorePrefab = Add<NameScore>("Name label", null);
        manager.nameScorePrefab.namee = manager.nameScorePrefab.gameObject.AddComponent<Text>();
        // Nineteen entries, one per GunTypes value, for both the sprites and the gun details.
        manager.weaponPrefabs = new Sprite[19];
        manager.gunDetails = new GunDetail[19];
        for (int i = 0; i < 19; i++)
        {
            manager.weaponPrefabs[i] = new Sprite { name = ((GunTypes)i).ToString() };
            GunDetail gun = manager.gunDetails[i] = Add<GunDetail>("Gun " + (GunTypes)i, null);
            gun.gunType = (GunTypes)i;
            gun.shotPoints = new List<Transform>();
            // One barrel per tier, fanned out 20 degrees apart around the front.
            int barrels = PlayerStatics.TierOfGun((GunTypes)i);
            // Example: a tier 3 gun gets b = 0, 1, 2 and angles of -20, 0 and 20 degrees.
            for (int b = 0; b < barrels; b++)
            {
                Transform point = new GameObject("Shot point").transform;
                point.SetParent(gun.transform);
                // Subtracting (barrels - 1) / 2 centres the fan on the front: with two barrels the
                // angles are -10 and 10.
                float angle = (b - (barrels - 1) / 2f) * 20f;
                point.localEulerAngles = new Vector3(0, 0, angle);
                // The point sits 0.4 units out along its turned direction; angle 0 gives (0, 0.4),
                // straight up, the way the sprite faces, and 20 degrees gives about (-0.14, 0.38).
                point.localPosition = new Vector3(-Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad), 0) * 0.4f;
                gun.shotPoints.Add(point);
            }
        }

        // The background gets an extra MeshRenderer alongside its ParallaxObjects component.
        ParallaxObjects background = Add<ParallaxObjects>("Background", null, typeof(MeshRenderer));
        background.isbg = true;
        background.moveSpeed = 0.01f;
        ParallaxObjects layer = Add<ParallaxObjects>("Parallax layer", null);
        layer.isParent = true;
        layer.moveSpeed = 0.5f;
        // Seven layers: the background, one parent layer, and five child objects under that
        // parent.
        manager.parallaxLayers = new ParallaxObjects[7];
        manager.parallaxLayers[0] = background;
        manager.parallaxLayers[1] = layer;
        for (int i = 2; i < 7; i++)
            manager.parallaxLayers[i] = Add<ParallaxObjects>("Parallax object", layer.transform);

        scene.Run(1);
        return scene;
    }

    static T Add<T>(string name, Transform parent, params Type[] more) where T : Component
    {
        // The extra types come first and T last; GetComponent then finds T. A null parent leaves
        // the object at the root.
        var gameObject = new GameObject(name, new List<Type>(more) { typeof(T) }.ToArray());
        gameObject.transform.SetParent(parent);
        return gameObject.GetComponent<T>();
    }

    /// <summary>
    /// A button is only an object with a RectTransform; Host presses it by calling the action
    /// directly.
    /// </summary>
    static GameObject Button(string name, Transform parent) => Add<RectTransform>(name, parent).gameObject;

    static GameObject Hidden(string name, Transform parent)
    {
        GameObject gameObject = Add<RectTransform>(name, parent).gameObject;
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Each step passes 1/60 second, so zero or negative frames run nothing.
    /// </summary>
    public void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            EngineLoop.Step(1f / 60);
    }
}
