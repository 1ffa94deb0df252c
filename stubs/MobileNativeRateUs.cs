// Stand-in for the native rate-dialog plug-in: Start() shows the dialog's title, message and three
// answers on the console and waits; the host answers it, which raises OnComplete.
using System;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MobileNativeRateUs
{
    /// <summary>The dialog on screen, waiting for the player's answer.</summary>
    public static MobileNativeRateUs current;

    public readonly string title, message, yes, later, never;
    string appleId, androidAppUrl;

    public event Action<MNDialogResult> OnComplete;

    public MobileNativeRateUs(string title, string message, string yes, string later, string never)
    {
        this.title = title;
        this.message = message;
        this.yes = yes;
        this.later = later;
        this.never = never;
    }

    public void SetAppleId(string id) => appleId = id;
    public void SetAndroidAppUrl(string url) => androidAppUrl = url;

    public void Start()
    {
        current = this;
        Console.WriteLine("[" + title + "] " + message + " (" + yes + " / " + later + " / " + never + ")");
    }

    /// <summary>The player's answer; rating opens the store page.</summary>
    public void Answer(MNDialogResult result)
    {
        current = null;
        if (result == MNDialogResult.RATED)
            Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? "itms-apps://itunes.apple.com/app/id" + appleId : androidAppUrl);
        OnComplete?.Invoke(result);
    }
}
