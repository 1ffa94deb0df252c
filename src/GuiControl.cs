/*
 * Drives the game's menus and HUD panels. Each open/close method plays a PanelController forward
 * or in reverse, and tracks openness in a bool so repeated calls do not replay the animation. The
 * upgrade panel and the gun-tier panels never overlap: opening a gun panel closes the upgrade
 * panel, and the upgrade panel will not open while any gun panel is open. Stat upgrades and gun
 * changes go to the player stats held by GameManager, then show up in progress bars and labels.
 * Kill notices are queued and shown one at a time for two seconds each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuiControl : MonoBehaviour
{
    public PanelController inGamePanel;
    public PanelController upGradePanel;
    public PanelController gunsT2;
    public PanelController gunsT3;
    public PanelController gunsT4;
    public PanelController gunsT5;
    public PanelController gunsT6;
    public PanelController menuOnStart;
    public PanelController menuReplayTop;
    public PanelController menuReplayBottom;
    public GameObject tutorialPanel;
    public GameObject tutorialPanelJoystics;
    public InputField nameInputField;
    public Text scoreTextonRestartMenu;
    public Text playerNameTxt;
    public Text playerLevelTxt;
    public Image playerLevelProgressBar;
    public Image upMoveSpeedProgres, upBulletSpeedProgres, upDamageProgres, upFireTimeProgres, upMaxHealthProgres, upHealthGainProgres;
    public Text usableUpgradeTxt;
    public GameObject incentivizedVideoButton;
    public GameObject noAdsButton;
    public GameObject restoreBtn;
    public GameObject shareBtn;
    /// <summary>
    /// Set in Awake, so other components (including the purchase handler) can reach this controller
    /// from their Start or later.
    /// </summary>
    public static GuiControl instance;
    /// <summary>
    /// Limits the joystick tutorial to one showing per run, on top of the stored limit of two
    /// showings overall.
    /// </summary>
    bool isTutorialJoystic = false;
    /// <summary>
    /// Each flag records whether the matching panel's forward animation was the last one played.
    /// The Set methods check it before animating. The start menu begins open.
    /// </summary>
    bool menuOnRePlayIsOpen = false, upGradePasnelisOpen = false, menuOnStartIsOpen = true, isTutorial = false, guns6isOpen = false, guns5isOpen = false, guns4isOpen = false, guns3isOpen = false, guns2isOpen = false;

    public Text message;
    /// <summary>
    /// Enemy names waiting for a kill notice. While ShowMessage runs, the front entry is the one on
    /// screen.
    /// </summary>
    Queue<string> kills;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // The restore button starts hidden whatever the ad state. The no-ads button is hidden only
        // when ads were already removed.
        restoreBtn.SetActive(false);
        if (Items.IsNoAds) { noAdsButton.SetActive(false); restoreBtn.SetActive(false); }
        isTutorial = false;
        kills = new Queue<string>();
    }

    public void UpgradeMainPlayer(int upgredeType)
    {
        // Available upgrade points are level minus usedUpGradeCount. With none left, the panel is
        // closed and nothing changes.
        if (GameManager.instance.myPlayer.myStats.usedUpGradeCount >= GameManager.instance.myPlayer.myStats.level) { SetUpGradePanel(false); return; }
        bool isUpgraded = false;
        // Each stat accepts at most 10 upgrades, the same cap the progress bars divide by. A stat
        // already at 10 leaves isUpgraded false.
        switch (upgredeType)
        {
            case (int)UpgradeTypes.MoveSpeed:
                if (GameManager.instance.myPlayer.myStats.upMoveSpeedCount < 10)
                {
                    GameManager.instance.myPlayer.myStats.Upgrade(upgredeType);
                    isUpgraded = true;
                }
                break;
            case (int)UpgradeTypes.BulletSpeed:
                if (GameManager.instance.myPlayer.myStats.upBulletSpeedCount < 10)
                {
                    GameManager.instance.myPlayer.myStats.Upgrade(upgredeType);
                    isUpgraded = true;
                }
                break;
            case (int)UpgradeTypes.FireTime:
                if (GameManager.instance.myPlayer.myStats.upFireTimeCount < 10)
                {
                    GameManager.instance.myPlayer.myStats.Upgrade(upgredeType);
                    isUpgraded = true;
                }
                break;
            case (int)UpgradeTypes.Damage:
                if (GameManager.instance.myPlayer.myStats.upDamageCount < 10)
                {
                    GameManager.instance.myPlayer.myStats.Upgrade(upgredeType);
                    isUpgraded = true;
                }
                break;
            case (int)UpgradeTypes.HealthGain:
                if (GameManager.instance.myPlayer.myStats.upHealthGainCount < 10)
                {
                    GameManager.instance.myPlayer.myStats.Upgrade(upgredeType);
                    isUpgraded = true;
                }
                break;
            case (int)UpgradeTypes.MaxHealth:
                if (GameManager.instance.myPlayer.myStats.upMaxHealthCount < 10)
                {
                   
                    GameManager.instance.myPlayer.myStats.Upgrade(upgredeType);
                    isUpgraded = true;
                }
                isUpgraded = true;
                break;
        }
        // There is nothing to refresh when the chosen stat was already capped.
        if (!isUpgraded) return;
        // Shows the points left, read after Upgrade has run. For example, level 5 with 4 points
        // used displays X 1.
        usableUpgradeTxt.text = "X " + (GameManager.instance.myPlayer.myStats.level - GameManager.instance.myPlayer.myStats.usedUpGradeCount).ToString();
        SetUpgradeProgresBars();
        // Six stats capped at 10 give 60 possible upgrades, so the panel also closes once all are
        // spent, even if levels remain.
        if ((GameManager.instance.myPlayer.myStats.level - GameManager.instance.myPlayer.myStats.usedUpGradeCount) <= 0 ||
            GameManager.instance.myPlayer.myStats.usedUpGradeCount >= 60) SetUpGradePanel(false);
    }

    /// <summary>
    /// Maps each stat's upgrade count (0 to 10) onto an image fill of 0 to 1, so 3 upgrades fill
    /// 0.3 of the bar.
    /// </summary>
    public void SetUpgradeProgresBars()
    {
        upMoveSpeedProgres.fillAmount = GameManager.instance.myPlayer.myStats.upMoveSpeedCount / 10f;
        upBulletSpeedProgres.fillAmount = GameManager.instance.myPlayer.myStats.upBulletSpeedCount / 10f;
        upFireTimeProgres.fillAmount = GameManager.instance.myPlayer.myStats.upFireTimeCount / 10f;
        upDamageProgres.fillAmount = GameManager.instance.myPlayer.myStats.upDamageCount / 10f;
        upMaxHealthProgres.fillAmount = GameManager.instance.myPlayer.myStats.upMaxHealthCount / 10f;
        upHealthGainProgres.fillAmount = GameManager.instance.myPlayer.myStats.upHealthGainCount / 10f;
    }

    public void UpgradeMainPlayerGun(int gunNumber)
    {
        // gunNumber is cast straight to GunTypes, so the int a button passes must match the enum
        // value.
        GameManager.instance.myPlayer.myStats.UpgradeGunType((GunTypes)gunNumber);
        // The sprite is looked up with the gun type read back from stats after the change, using
        // its enum value as the index into weaponPrefabs.
        GameManager.instance.myPlayer.sprite.sprite = GameManager.instance.weaponPrefabs[(int)GameManager.instance.myPlayer.myStats.gunType];
        // Closes every gun tier panel. Closing one whose flag is already false does nothing.
        SetUpGuns2Panel(false); SetUpGuns3Panel(false); SetUpGuns4Panel(false); SetUpGuns5Panel(false); SetUpGuns6Panel(false);
    }

    public void SetUpMenuOnStart(bool openIt)
    {
        if (openIt)
        {
            // Opening animates only when the menu was closed.
            if (!menuOnStartIsOpen) menuOnStart.PlayForward(); menuOnStartIsOpen = true;

        }
        else
        {
            if (menuOnStartIsOpen)
            {
                // Leaving the start menu brings in the in-game HUD.
                menuOnStart.PlayReverse();
                inGamePanel.PlayForward();
                // The joystick tutorial appears at most once per run, and only while the stored
                // counter is below 2, so at most two runs ever see it.
                if (!isTutorialJoystic && PlayerPrefs.GetInt("tutorialPanelJoystick", 0) < 2)
                {
                    isTutorialJoystic = true;
                    tutorialPanelJoystics.SetActive(true);
                    PlayerPrefs.SetInt("tutorialPanelJoystick", PlayerPrefs.GetInt("tutorialPanelJoystick", 0) + 1);
                    // Invoke calls by method name, so renaming CloseJoystickTutorialPanel breaks
                    // the five-second auto-hide without any compile error.
                    Invoke("CloseJoystickTutorialPanel", 5);
                }
            }
            menuOnStartIsOpen = false;
        }
    }

    void CloseJoystickTutorialPanel()
    {
        tutorialPanelJoystics.SetActive(false);
    }

    public void SetUpMenuOnReplay(bool openIt)
    {
        if (openIt)
        {
            if (!menuOnRePlayIsOpen)
            {
                // The rewarded-video button is shown only when an ad is available and
                // adController's time check passes.
                if (!adController.current.isIncentivizedAvailable() || !adController.current.timeCheckForIncentivized) incentivizedVideoButton.SetActive(false);
                else incentivizedVideoButton.SetActive(true);

                menuReplayTop.PlayForward();
                menuReplayTop.PlayForward();
                menuReplayBottom.PlayForward();

                // The replay menu replaces the HUD, so all in-game panels and tutorials are closed
                // and their flags reset.
                CloseAllInGameUI();
            }
            menuOnRePlayIsOpen = true;
        }
        else
        {
            if (menuOnRePlayIsOpen)
            {
                menuReplayTop.PlayReverse();
                menuReplayBottom.PlayReverse();
                // Closing the replay menu returns to the HUD.
                inGamePanel.PlayForward();
            }
            menuOnRePlayIsOpen = false;
        }
    }

    /// <summary>
    /// Plays reverse on every panel regardless of its flag, then clears all flags so the next open
    /// call animates again.
    /// </summary>
    public void CloseAllInGameUI()
    {
        inGamePanel.PlayReverse();
        gunsT2.PlayReverse(); gunsT3.PlayReverse();
        gunsT4.PlayReverse(); gunsT5.PlayReverse(); gunsT6.PlayReverse();
        upGradePanel.PlayReverse();
        guns2isOpen = false; guns3isOpen = false;
        guns4isOpen = false; guns5isOpen = false; guns6isOpen = false; upGradePasnelisOpen = false;
        tutorialPanel.SetActive(false);
        tutorialPanelJoystics.SetActive(false);
    }

    /// <summary>
    /// Same as CloseAllInGameUI, but leaves the HUD panel and the tutorials as they are.
    /// </summary>
    public void CloseAllUpgradePanels()
    {
        gunsT2.PlayReverse(); gunsT3.PlayReverse();
        gunsT4.PlayReverse(); gunsT5.PlayReverse(); gunsT6.PlayReverse();
        upGradePanel.PlayReverse();
        guns2isOpen = false; guns3isOpen = false;
        guns4isOpen = false; guns5isOpen = false; guns6isOpen = false; upGradePasnelisOpen = false;
    }
    public void SetUpGradePanel(bool openIt)
    {
        if (openIt)
        {
            // The upgrade panel stays closed while any gun tier panel is showing.
            if (guns2isOpen || guns3isOpen || guns4isOpen || guns5isOpen || guns6isOpen) return;
            if (!upGradePasnelisOpen)
            {
                
                upGradePanel.PlayForward();
                // The upgrade tutorial follows the same limits as the joystick one: once per run,
                // and only while the stored counter is below 2.
                if (!isTutorial && PlayerPrefs.GetInt("tutorialPanel", 0) < 2)
                {
                    isTutorial = true;
                    tutorialPanel.SetActive(true);
                    PlayerPrefs.SetInt("tutorialPanel", PlayerPrefs.GetInt("tutorialPanel", 0) + 1);
                }
            }
            
            upGradePasnelisOpen = true;
        }
        else
        {
            if (upGradePasnelisOpen)
            {
                upGradePanel.PlayReverse();
                // Hides the tutorial only if this run showed it.
                if (isTutorial) tutorialPanel.SetActive(false);
            }

            upGradePasnelisOpen = false;
        }
    }

    /// <summary>
    /// Gun tier panels 2 to 6 all follow this pattern. Opening first closes the upgrade panel and
    /// animates only if the panel was closed. Closing animates only if it was open.
    /// </summary>
    public void SetUpGuns6Panel(bool openIt)
    {
        if (openIt)
        {
            SetUpGradePanel(false);
            if (!guns6isOpen)
            {
                gunsT6.PlayForward();
            }
            guns6isOpen = true;
        }
        else
        {
            if (guns6isOpen) gunsT6.PlayReverse();
            guns6isOpen = false;
        }
    }

    public void SetUpGuns5Panel(bool openIt)
    {
        if (openIt)
        {
            SetUpGradePanel(false);
            if (!guns5isOpen)
            {
                gunsT5.PlayForward();
            }
            guns5isOpen = true;
        }
        else
        {
            if (guns5isOpen) gunsT5.PlayReverse();
            guns5isOpen = false;
        }
    }

    public void SetUpGuns4Panel(bool openIt)
    {
        if (openIt)
        {
            SetUpGradePanel(false);
            if (!guns4isOpen)
            {
                gunsT4.PlayForward();
            }
            guns4isOpen = true;
        }
        else
        {
            if (guns4isOpen) gunsT4.PlayReverse();
            guns4isOpen = false;
        }
    }

    public void SetUpGuns3Panel(bool openIt)
    {
        if (openIt)
        {
            SetUpGradePanel(false);
            if (!guns3isOpen)
            {
                gunsT3.PlayForward();
            }
            guns3isOpen = true;
        }
        else
        {
            if (guns3isOpen) gunsT3.PlayReverse();
            guns3isOpen = false;
        }
    }
    public void SetUpGuns2Panel(bool openIt)
    {
        if (openIt)
        {
            SetUpGradePanel(false);
            if (!guns2isOpen)
            {
                gunsT2.PlayForward();
            }
            guns2isOpen = true;
        }
        else
        {
            if (guns2isOpen) gunsT2.PlayReverse();
            guns2isOpen = false;
        }
    }

    public void OpenFacebookPage()
    {
        // Opens an external page through the platform's URL handler.
        Application.OpenURL("https://www.facebook.com/example-game-page");
    }


    /// <summary>
    /// Only the call that leaves exactly one name in the queue starts the coroutine. Later names
    /// wait, because the running coroutine chains itself until the queue is empty.
    /// </summary>
    public void SetMessageText(string enemyName)
    {
        
        kills.Enqueue(enemyName);
        if (kills.Count == 1)
            StartCoroutine(ShowMessage());
        
    }

    /// <summary>
    /// Shows the front name for two seconds and removes it, then either clears the text or starts a
    /// new run for the next name. Example: names A and B queued together show A for 2 s, then B for
    /// 2 s, then blank.
    /// </summary>
    IEnumerator ShowMessage()
    {
        message.text = "Killed " + kills.Peek();
        yield return new WaitForSeconds(2);
        // Dequeuing after the wait keeps the count above zero while a name is on screen, which is
        // what stops SetMessageText from starting a second coroutine.
        kills.Dequeue();
        if (kills.Count == 0)
        {
            message.text = string.Empty;
        }
        else
        {
            StartCoroutine(ShowMessage());
        }
    }
}
