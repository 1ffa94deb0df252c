/*
 * Localizes fixed UI labels. On start it maps the device's system language to a Languages value,
 * falling back to English for any language not listed. ChangeLanguage switches LanguageTexts to
 * that language, then refills each label by its text key.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiLanguageControl : MonoBehaviour
{
    public Text moveSpeedText;
    public Text bulletSpeedText;
    public Text reloadbulletText;
    public Text bulletDamageText;
    public Text healthRegainText;
    public Text maxHealthText;
    public Text rewardedVideoText;
    public Text upgradeTankText;
    public Text moveJoysticTutorialText;
    public Text rotateJoystickTutorialText;
    public Text scoreText;

    public Languages language;

    void Start()
    {
        // All three Chinese system languages share the ZH texts.
        if (Application.systemLanguage == SystemLanguage.Turkish) ChangeLanguage(Languages.TR);
        else if (Application.systemLanguage == SystemLanguage.Portuguese) ChangeLanguage(Languages.PT);
        else if (Application.systemLanguage == SystemLanguage.Korean) ChangeLanguage(Languages.KR);
        else if (Application.systemLanguage == SystemLanguage.French) ChangeLanguage(Languages.FR);
        else if (Application.systemLanguage == SystemLanguage.German) ChangeLanguage(Languages.DE);
        else if (Application.systemLanguage == SystemLanguage.Spanish) ChangeLanguage(Languages.ES);
        else if (Application.systemLanguage == SystemLanguage.Russian) ChangeLanguage(Languages.RU);
        else if (Application.systemLanguage == SystemLanguage.Italian) ChangeLanguage(Languages.IT);
        else if (Application.systemLanguage == SystemLanguage.Arabic) ChangeLanguage(Languages.AR);
        else if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified
            || Application.systemLanguage == SystemLanguage.ChineseTraditional) ChangeLanguage(Languages.ZH);
        else ChangeLanguage(Languages.EN);
    }

    /// <summary>
    /// Can be called at runtime to switch languages. Only the labels listed below are rewritten, so
    /// a new label needs both a field here and its own line below.
    /// </summary>
    public void ChangeLanguage(Languages lan)
    {
        // The language code passed is the enum member's name, so Languages.TR becomes TR.
        LanguageTexts.SetLanguage(lan.ToString());
        moveSpeedText.text = LanguageTexts.GetText("MoveSpeed");
        bulletSpeedText.text = LanguageTexts.GetText("BulletSpeed");
        reloadbulletText.text = LanguageTexts.GetText("ReloadBullet");
        bulletDamageText.text = LanguageTexts.GetText("BulletDamage");
        healthRegainText.text = LanguageTexts.GetText("HealthRegain");
        maxHealthText.text = LanguageTexts.GetText("MaxHealth");
        rewardedVideoText.text = LanguageTexts.GetText("RewardedVideo");
        upgradeTankText.text = LanguageTexts.GetText("UpgradeTank");
        moveJoysticTutorialText.text = LanguageTexts.GetText("toMove");
        rotateJoystickTutorialText.text = LanguageTexts.GetText("toRotate");
        scoreText.text = LanguageTexts.GetText("score");
    }
}
