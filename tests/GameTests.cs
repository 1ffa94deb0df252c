/*
 * These tests check menu, levelling, upgrades, combat, languages, ratings and purchases by
 * building fresh scenes and driving them both through text commands to a Host and through direct
 * calls on the scene's objects. Shared static state carries across launches and tests: PlayerPrefs
 * persisted to a file, leaderboard scores, the language, the purchase flag and the joystick
 * direction. For that reason the constructor resets them and parallel test runs are turned off. A
 * single test can call Launch several times to stand for several starts of the game, because the
 * saved prefs stay in place between those calls.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test launches the scene as the example builds it, with fresh PlayerPrefs.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these resets run before every test and keep
    /// one test's saved prefs or scores out of the next.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Social.scores.Clear();
        Application.systemLanguage = SystemLanguage.English;
        UnityPurchasing.SetPurchasesPaidForTest(false);
        MoveJoystick.direction = Vector2.zero;
    }

    static Scene Launch()
    {
        // A fixed seed is set before each build, so repeated launches draw the same random
        // sequence.
        Random.InitState(7);
        return Scene.Build();
    }

    /// <summary>
    /// Each call makes a new Host on its own writer, so the returned text holds only the output of
    /// these commands, in order.
    /// </summary>
    static string Do(Scene scene, params string[] commands)
    {
        var output = new StringWriter();
        var host = new Host(scene, output);
        foreach (string command in commands)
            host.Execute(command);
        return output.ToString();
    }

    static Scene Playing()
    {
        Scene scene = Launch();
        Do(scene, "play", "wait 1");
        return scene;
    }

    /// <summary>
    /// This gives the total exp needed to go from level 1 to the given level: the sum of the first
    /// level - 1 limits, so level 3 needs limits[0] + limits[1].
    /// </summary>
    static int ExpToLevel(Scene scene, int level) => scene.gameManager.levelLimits.Take(level - 1).Sum();

    static void Die(Scene scene)
    {
        // The damage is far above any health, and Run(1) then lets the scene handle the death
        // before the caller checks the game-over state.
        scene.gameManager.myPlayer.TakeDamage(10000);
        scene.Run(1);
    }

    [Fact]
    public void PlayFromTheMenuSavesTheNameAndShowsTheGame()
    {
        Scene scene = Launch();
        // "upgrade 0" is sent while the menu is still up, so no upgrade button is visible yet, and
        // "wait x" fails because its argument is not a number.
        string output = Do(scene, "upgrade 0", "name Ace", "play", "dance", "wait x", "show");
        Assert.Contains("That is not on screen.", output);
        Assert.Contains("Unknown command: dance", output);
        Assert.Contains("Cannot read: wait x", output);
        Assert.Contains("State: InGame", output);
        Assert.Equal("Ace", Items.lastUsedName);
        Assert.Equal("Ace", scene.gui.playerNameTxt.text);
        Assert.True(scene.gui.inGamePanel.gameObject.activeSelf);
        Assert.False(scene.gui.menuOnStart.gameObject.activeSelf);
        // A separate launch reads the name back from the saved prefs into the input field.
        Assert.Equal("Ace", Launch().gui.nameInputField.text);
    }

    [Fact]
    public void LevelsFollowTheLimitsAndRepeatTheLastPastTheList()
    {
        Scene scene = Playing();
        PlayerControl player = scene.gameManager.myPlayer;
        var limits = scene.gameManager.levelLimits;
        player.EarnExp(limits[0]);
        Assert.Equal(2, player.myStats.level);
        Assert.Equal("Lvl. 2", scene.gui.playerLevelTxt.text);
        player.EarnExp(limits[1] + limits[2]);
        Assert.Equal(4, player.myStats.level);
        // Skip(3).Sum() brings the total to the end of the list, which is level Count + 1, and 5/2
        // of the last limit adds two more levels at that repeated limit plus half of a third. With
        // a last limit of 100, that is 250 = 100 + 100 + 50, so the bar should sit near 0.5.
        player.EarnExp(limits.Skip(3).Sum() + limits[^1] * 5 / 2);
        Assert.Equal(limits.Count + 3, player.myStats.level);
        scene.Run(90);
        Assert.InRange(scene.gui.playerLevelProgressBar.fillAmount, 0.45f, 0.55f);
    }

    [Fact]
    public void UpgradesRaiseTheirStatUpToTenPoints()
    {
        Scene scene = Playing();
        PlayerStatics stats = scene.gameManager.myPlayer.myStats;
        // Reaching level 30 gives more points than the capped stat can use, so the extra clicks
        // below test only the cap of 10.
        scene.gameManager.myPlayer.EarnExp(ExpToLevel(scene, 30));
        float damage = stats.bulletObj.damage;
        scene.gui.UpgradeMainPlayer((int)UpgradeTypes.Damage);
        Assert.True(stats.bulletObj.damage > damage);
        for (int i = 0; i < 12; i++)
            scene.gui.UpgradeMainPlayer((int)UpgradeTypes.Damage);
        // usedUpGradeCount also stops at 10, so capped clicks spend no points.
        Assert.Equal(10, stats.upDamageCount);
        Assert.Equal(10, stats.usedUpGradeCount);
        Assert.Equal(1f, scene.gui.upDamageProgres.fillAmount);
        float maxLive = stats.maxLive;
        scene.gui.UpgradeMainPlayer((int)UpgradeTypes.MaxHealth);
        Assert.True(stats.maxLive > maxLive);
    }

    [Fact]
    public void TierTwoOffersGunsThatKeepTheUpgrades()
    {
        Scene scene = Playing();
        PlayerControl player = scene.gameManager.myPlayer;
        // This stops one level short of tier 2 and spends one Damage upgrade, so the gun chosen
        // later must carry it over.
        player.EarnExp(ExpToLevel(scene, Items.LevelToUpgrede2tile - 1));
        Assert.False(scene.gui.gunsT2.gameObject.activeSelf);
        scene.gui.UpgradeMainPlayer((int)UpgradeTypes.Damage);
        // Subtracting totalExp tops the player up to exactly the tier 2 level, which opens the gun
        // panel.
        player.EarnExp(ExpToLevel(scene, Items.LevelToUpgrede2tile) - player.myStats.totalExp);
        Assert.True(scene.gui.gunsT2.gameObject.activeSelf);
        Do(scene, "gun " + (int)GunTypes.LargeFrontGun);
        Assert.False(scene.gui.gunsT2.gameObject.activeSelf);
        Assert.Equal(GunTypes.LargeFrontGun, player.myStats.gunType);
        Assert.Same(scene.gameManager.weaponPrefabs[(int)GunTypes.LargeFrontGun], player.sprite.sprite);
        // The one Damage upgrade shows as 1.1 times the new gun's base bullet damage, compared to
        // 3 decimals.
        Assert.Equal(Items.BulletOfLargeFrontGun.damage * 1.1f, player.myStats.bulletObj.damage, 3);
        scene.gui.SetUpGuns6Panel(true);
        scene.gui.CloseAllUpgradePanels();
        Assert.False(scene.gui.gunsT6.gameObject.activeSelf);
    }

    [Fact]
    public void LabelsPastThePoolJoinTheNameCanvas()
    {
        Scene scene = Launch();
        Transform canvas = scene.gameManager.nameCanvas;
        // The second GetObject call checks that a label handed out after the first still gets the
        // name canvas as its parent.
        var labels = new NameScoreContainer(scene.gameManager.nameScorePrefab, 1, 0, canvas);
        labels.Start();
        Assert.Same(canvas, labels.GetObject().transform.parent);
        Assert.Same(canvas, labels.GetObject().transform.parent);
    }

    [Fact]
    public void AnOpponentTakesAGunOfEachTierItReaches()
    {
        Scene scene = Playing();
        var enemy = (EnemyControl)scene.gameManager.allPlayers[1];
        enemy.EarnExp(ExpToLevel(scene, Items.LevelToUpgrede2tile - 1));
        Assert.Equal(GunTypes.defaultGun, enemy.myStats.gunType);
        // Below tier 2 the opponent keeps the default gun but has already spent upgrades up to its
        // level number.
        Assert.Equal(enemy.myStats.level, enemy.myStats.usedUpGradeCount);
        enemy.EarnExp(ExpToLevel(scene, Items.LevelToUpgrede3tile) - enemy.myStats.totalExp);
        Assert.Equal(3, PlayerStatics.TierOfGun(enemy.myStats.gunType));
        Assert.Same(scene.gameManager.weaponPrefabs[(int)enemy.myStats.gunType], enemy.sprite.sprite);
        // Once the tier 3 gun is taken, further exp must not leave doUpgrade set.
        enemy.EarnExp(1);
        Assert.False(enemy.myStats.doUpgrade);
    }

    [Fact]
    public void ThePlayersBulletsKillASquareForItsExp()
    {
        Scene scene = Playing();
        PlayerControl player = scene.gameManager.myPlayer;
        GameManager.Shape square = scene.gameManager.shapes.First(s => s.kind == 0);
        // The square is put 1.5 units straight above the player, where "aim 0 100" points the
        // shots.
        square.sprite.transform.position = player.Position + new Vector2(0, 1.5f);
        Do(scene, "aim 0 100", "wait 120");
        // Exp equal to exactly one SquareExp and live back at the square's full value mean one
        // kill, after which the square has been reset.
        Assert.Equal(Items.SquareExp, player.myStats.totalExp);
        Assert.Equal(Items.SeSquare.live, square.stats.live);
    }

    [Fact]
    public void KillingAnOpponentShowsTheKillAndBringsItBack()
    {
        Scene scene = Playing();
        PlayerControl player = scene.gameManager.myPlayer;
        Player enemy = scene.gameManager.allPlayers[1];
        // The opponent sits 0.6 units away with 1 live, so the first hit kills it within "wait 2".
        enemy.Position = player.Position + new Vector2(0, 0.6f);
        enemy.myStats.live = 1;
        Do(scene, "aim 0 100", "wait 2");
        Assert.Equal("Killed " + enemy.Name, scene.gui.message.text);
        Assert.Equal(enemy.myStats.maxLive, enemy.myStats.live);
        Assert.True(Vector2.Distance(enemy.Position, player.Position) > 7);
        scene.Run(125);
        Assert.Equal(string.Empty, scene.gui.message.text);
    }

    [Fact]
    public void TheDeathShowsTheScoreAndReplayStartsAgain()
    {
        Scene scene = Playing();
        PlayerControl player = scene.gameManager.myPlayer;
        // The tier 5 and 6 panels are opened only to check that death closes them, and the 30 exp
        // becomes the score.
        player.EarnExp(30);
        scene.gui.SetUpGuns5Panel(true);
        scene.gui.SetUpGuns6Panel(true);
        Die(scene);
        Assert.Equal(GameState.GameOver, scene.gameManager.gameState);
        Assert.True(scene.gui.menuReplayTop.gameObject.activeSelf);
        Assert.False(scene.gui.gunsT5.gameObject.activeSelf);
        Assert.False(scene.gui.gunsT6.gameObject.activeSelf);
        Assert.Equal("30", scene.gui.scoreTextonRestartMenu.text);
        Assert.Equal(30, Items.HighScore);
        Do(scene, "replay");
        Assert.Equal(GameState.InGame, scene.gameManager.gameState);
        Assert.False(scene.gui.menuReplayTop.gameObject.activeSelf);
        Assert.True(scene.gui.inGamePanel.gameObject.activeSelf);
        Assert.Equal(0, player.myStats.totalExp);
        Assert.False(player.isDead);
        // The second death scores 0, so HighScore must stay at the earlier 30.
        Die(scene);
        Assert.Equal(30, Items.HighScore);
    }

    [Fact]
    public void AnOpponentShootsItsStaticTarget()
    {
        Scene scene = Playing();
        var enemy = (EnemyControl)scene.gameManager.allPlayers[1];
        // Every shape goes to the far corner and every other player except the first two goes
        // elsewhere, which leaves the hexagon 2 units from the opponent as its only nearby target.
        foreach (GameManager.Shape shape in scene.gameManager.shapes)
            shape.sprite.transform.position = new Vector3(49, 49, 0);
        foreach (Player other in scene.gameManager.allPlayers.Skip(2))
            other.Position = new Vector2(45, 5);
        enemy.Position = new Vector2(5, 40);
        GameManager.Shape hexagon = scene.gameManager.shapes.First(s => s.kind == 3);
        hexagon.sprite.transform.position = new Vector3(7, 40, 0);
        enemy.staticTarget = hexagon.sprite.transform;
        scene.Run(120);
        Assert.True(hexagon.stats.live < Items.SeHexagon.live);
    }

    [Fact]
    public void TheSystemLanguageFillsTheTexts()
    {
        // The language is set before Launch so the texts are built in Turkish from the start.
        Application.systemLanguage = SystemLanguage.Turkish;
        Scene scene = Launch();
        Assert.Equal("Hareket Hızı", scene.languages.moveSpeedText.text);
        Do(scene, "language de");
        // The expected text comes from the language table rather than a written-out German string,
        // and the next check makes sure it is not the English one.
        Assert.Equal(LanguageTexts.GetText("score"), scene.languages.scoreText.text);
        Assert.NotEqual("Score", scene.languages.scoreText.text);
    }

    [Fact]
    public void TheSecondLaunchPostsTheHighScore()
    {
        Items.HighScore = 77;
        // The first launch after the constructor's DeleteAll posts nothing, and the second launch
        // in the same test posts the high score to a single board.
        Launch().Run(10);
        Assert.Empty(Social.scores);
        Launch().Run(10);
        Assert.Equal(77, Social.scores.Values.Single());
    }

    [Fact]
    public void TheRateDialogComesFromTheThirdLaunchUntilAnswered()
    {
        Application.systemLanguage = SystemLanguage.French;
        // This is the first launch and the Launch below is the second, so Playing on the next line
        // is the third, the first one where the dialog appears.
        Die(Playing());
        Assert.Null(MobileNativeRateUs.current);
        Launch();
        Scene scene = Playing();
        Die(scene);
        Assert.Equal(LanguageTexts.GetText("RateTitle"), MobileNativeRateUs.current.title);
        Assert.NotEqual("Rate the game", MobileNativeRateUs.current.title);
        // After "rate later", a replay and a second death within the same launch do not show the
        // dialog again, and isRate stays 0.
        Do(scene, "rate later", "replay");
        Die(scene);
        Assert.Null(MobileNativeRateUs.current);
        Assert.Equal(0, PlayerPrefs.GetInt("isRate"));
        // This is a new launch, so the unanswered dialog returns, and "rate yes" stores isRate 1,
        // which keeps the dialog away on the launch after.
        scene = Playing();
        Die(scene);
        Do(scene, "rate yes");
        Assert.Equal(1, PlayerPrefs.GetInt("isRate"));
        Die(Playing());
        Assert.Null(MobileNativeRateUs.current);
    }

    [Fact]
    public void RemovingAdsNeedsAPaidPurchase()
    {
        Scene scene = Launch();
        Do(scene, "buy");
        Assert.False(Items.IsNoAds);
        Assert.True(scene.gui.noAdsButton.activeSelf);
        // Only once purchases count as paid does "buy" set IsNoAds, and the new Launch shows that
        // the choice is saved.
        UnityPurchasing.SetPurchasesPaidForTest(true);
        Do(scene, "buy");
        Assert.True(Items.IsNoAds);
        Assert.False(scene.gui.noAdsButton.activeSelf);
        Assert.False(Launch().gui.noAdsButton.activeSelf);
    }
}
