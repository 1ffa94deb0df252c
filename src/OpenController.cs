/*
 * Counts app launches in PlayerPrefs. On the second launch it signs in the social user and posts
 * the stored high score to the leaderboard. On the first game over of a session, after more than
 * two launches, it shows a rate prompt unless isRate is set. Choosing to rate or to decline sets
 * isRate, so the prompt does not come back.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

public class OpenController : MonoBehaviour
{
	private int openCount;
	private int gameOverCount;
	public static OpenController instance;

	private void Awake()
	{
		instance = this;
	}

	private IEnumerator Start()
	{
		gameOverCount = 0;
		openCount = PlayerPrefs.GetInt("gameOpenCount", 0);
		openCount++;
		PlayerPrefs.SetInt("gameOpenCount", openCount);
		// Waits a tenth of a second before the sign-in check.
		yield return new WaitForSeconds(0.1f);
		if(openCount == 2)
		{
			Social.localUser.Authenticate((success) =>
			{
				if(success)
					GameServicesController.PostScoreToLeaderboard(Items.HighScore);
			});
		}
	}

	public void GameOver()
	{
		gameOverCount++;
		// Later game overs in the same session skip the prompt, because gameOverCount is never
		// reset here.
		if(gameOverCount > 1)
			return;
	
		if(openCount > 2 && PlayerPrefs.GetInt("isRate", 0) == 0)
		{
			MobileNativeRateUs rateUs = new MobileNativeRateUs(LanguageTexts.GetText("RateTitle"),				// title
			                                                   LanguageTexts.GetText("RateMessage"),		// message
			                                                   LanguageTexts.GetText("YesTitle"),					// yes
			                                                   LanguageTexts.GetText("LaterTitle"),				// later
			                                                   LanguageTexts.GetText("NoTitle"));					// never
			rateUs.SetAppleId("YOUR_APPLE_APP_ID");
			rateUs.SetAndroidAppUrl("market://details?id=com.example.ion");
			rateUs.OnComplete += OnRatePopUpClose;
			rateUs.Start();
		}
	}

	void OnRatePopUpClose (MNDialogResult result) 
	{
		switch(result) 
		{
			case MNDialogResult.RATED:
				PlayerPrefs.SetInt("isRate",1);
				break;
			// Remind leaves isRate at 0, so the prompt can appear again in a later session.
			case MNDialogResult.REMIND:
				break;
			case MNDialogResult.DECLINED:
				PlayerPrefs.SetInt("isRate",1);
				break;
		}
	}
}
