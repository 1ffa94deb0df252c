/*
 * Drives the game from text: Execute splits a command line into words and dispatches on the first
 * one. A command either taps a scene button, presses one of the two joysticks, advances the scene
 * by frames, or prints a snapshot of game and interface state. Tap gates every button command: the
 * action runs only when its GameObject exists and is active in the hierarchy, so buttons inside
 * hidden panels cannot be pressed. Missing arguments, bad numbers and unknown names are caught in
 * Execute and reported with the help text, so the input loop keeps running.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns typed commands into the touches and taps a player makes on the scene, and prints what the
/// screen shows. A button can only be tapped while it is on screen.
/// </summary>
public class Host
{
    /// <summary>
    /// Printed at startup by Program and after any command that cannot be read; keep it in step
    /// with the cases in Execute.
    /// </summary>
    public const string Help = "Commands: name TEXT, play, replay, move X Y, aim X Y, release, wait N, upgrade N, gun N, buy, restore, rate yes|later|no, language XX, facebook, show";
    /// <summary>
    /// Indexed by Shape.kind, so the order must match GameManager's kinds 0 to 3.
    /// </summary>
    static readonly string[] ShapeNames = { "square", "triangle", "pentagon", "hexagon" };

    readonly Scene scene;
    readonly TextWriter output;

    public Host(Scene scene, TextWriter output)
    {
        this.scene = scene;
        this.output = output;
    }

    public void Execute(string line)
    {
        // RemoveEmptyEntries lets repeated spaces pass, so "move  10 20" still yields three words;
        // a blank line yields none and is ignored.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        GuiControl gui = scene.gui;
        try
        {
            switch (words[0])
            {
                case "name":
                    // The name is the trimmed line after its first four characters, so spaces
                    // inside it are kept: "name Big Tank" sets "Big Tank". The field is written
                    // only while it is on screen, that is, while the start menu is active.
                    Tap(gui.nameInputField.gameObject, () => gui.nameInputField.text = line.Trim().Substring(4).Trim());
                    break;
                case "play": Tap(scene.playButton, scene.gameManager.Play); break;
                case "replay": Tap(scene.replayButton, scene.gameManager.Replay); break;
                // Move and aim share Touch; X and Y are an offset from the joystick's back, in the
                // same screen units as its position.
                case "move": Touch(scene.moveJoystick.gameObject, scene.moveJoystick.buttonBack, words, scene.moveJoystick.OnPointerDown); break;
                case "aim": Touch(scene.fireJoystick.gameObject, scene.fireJoystick.buttonBack, words, scene.fireJoystick.OnPointerDown); break;
                case "release":
                    // Release lifts both joysticks at once, whichever of them was pressed.
                    scene.moveJoystick.OnPointerUp(new PointerEventData());
                    scene.fireJoystick.OnPointerUp(new PointerEventData());
                    break;
                // Each frame is a fixed 1/60 second (see Scene.Run), so "wait 60" advances one
                // simulated second.
                case "wait": scene.Run(int.Parse(words[1])); break;
                case "upgrade":
                    int stat = int.Parse(words[1]);
                    // An index past the six upgrade buttons throws IndexOutOfRangeException, which
                    // the catch below reports.
                    Tap(scene.upgradeButtons[stat], () => gui.UpgradeMainPlayer(stat));
                    break;
                case "gun":
                    int gun = int.Parse(words[1]);
                    // Gun buttons exist for 1 to 18; slot 0 is null, so Tap reports "gun 0" as not
                    // on screen.
                    Tap(scene.gunButtons[gun], () => gui.UpgradeMainPlayerGun(gun));
                    break;
                case "buy": Tap(gui.noAdsButton, scene.inapp.BuyNonConsumable); break;
                case "restore": Tap(gui.restoreBtn, scene.inapp.RestorePurchases); break;
                case "facebook": Tap(gui.shareBtn, gui.OpenFacebookPage); break;
                // Parsing ignores case, so "language tr" works; an unknown name throws
                // ArgumentException, caught below. No button gate applies to this command.
                case "language": scene.languages.ChangeLanguage(Enum.Parse<Languages>(words[1], true)); break;
                case "rate":
                    // The dialog is reached through its static current; any word other than yes or
                    // later counts as declining.
                    if (MobileNativeRateUs.current == null) output.WriteLine("No rate dialog is open.");
                    else MobileNativeRateUs.current.Answer(words[1] == "yes" ? MNDialogResult.RATED : words[1] == "later" ? MNDialogResult.REMIND : MNDialogResult.DECLINED);
                    break;
                case "show": Show(); break;
                default: output.WriteLine("Unknown command: " + line.Trim()); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Only these three exception types are caught, so a missing word, a bad number or an
            // unknown enum name ends in a message while other exceptions still propagate.
            output.WriteLine("Cannot read: " + line.Trim() + ". " + Help);
        }
    }

    /// <summary>
    /// A null button counts as off screen, as does one whose parent panel is inactive, because
    /// activeInHierarchy checks every ancestor.
    /// </summary>
    void Tap(GameObject button, Action press)
    {
        if (button != null && button.activeInHierarchy) press();
        else output.WriteLine("That is not on screen.");
    }

    void Touch(GameObject joystick, RectTransform back, string[] words, Action<PointerEventData> press)
    {
        // Both coordinates are parsed before Tap, so a bad number is reported even when the
        // joystick is hidden.
        Vector2 offset = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
        // Example: with the move joystick's back at (160, 160), "move 50 0" presses at (210, 160).
        Tap(joystick, () => press(new PointerEventData { position = (Vector2)back.position + offset }));
    }

    void Show()
    {
        GameManager manager = scene.gameManager;
        GuiControl gui = scene.gui;
        PlayerControl player = manager.myPlayer;
        PlayerStatics stats = player.myStats;
        output.WriteLine("State: " + manager.gameState);
        output.WriteLine(string.Format("Player {0} at {1}, angle {2:0}, level {3}, exp {4}, health {5:0}/{6:0}, gun {7}",
            player.Name, player.Position, player.ForwardAngle, stats.level, stats.totalExp, stats.live, stats.maxLive, stats.gunType));
        // activeSelf lists each panel switched on by itself, even if a parent is hidden.
        output.WriteLine("Panels: " + string.Join(", ", scene.panels.Where(p => p.gameObject.activeSelf).Select(p => p.gameObject.name)));
        output.WriteLine(string.Format("Texts: name \"{0}\", level \"{1}\", upgrades \"{2}\", message \"{3}\", score \"{4}\"",
            gui.playerNameTxt.text, gui.playerLevelTxt.text, gui.usableUpgradeTxt.text, gui.message.text, gui.scoreTextonRestartMenu.text));
        // Each nonempty line of the leaderboard text becomes one trimmed entry.
        output.WriteLine("Leaderboard: " + string.Join(", ", manager.leaderboardPanel.leaderList.text.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim())));
        output.WriteLine("FPS: " + string.Join(" ", GUI.labels));
        // The three opponents nearest the player, closest first; fewer appear if fewer exist.
        output.WriteLine("Opponents: " + string.Join(", ", manager.allPlayers.Where(p => p != player).OrderBy(p => Vector2.Distance(p.Position, player.Position)).Take(3)
            .Select(p => string.Format("{0} at {1} lvl {2}", p.Name, p.Position, p.myStats.level))));
        // Likewise the three nearest shapes, named through ShapeNames by their kind.
        output.WriteLine("Shapes: " + string.Join(", ", manager.shapes.OrderBy(s => Vector2.Distance(s.sprite.transform.position, player.Position)).Take(3)
            .Select(s => string.Format("{0} at {1}", ShapeNames[s.kind], (Vector2)s.sprite.transform.position))));
    }
}
