/*
 * Checks the menu scenes: first-start saving, the privacy consent panel, main-menu navigation with
 * interstitial ads and links, the Escape exit flow, level locks with the store, the loading
 * screen, and purchase handling in the main menu and level selection. Purchases go straight into
 * each scene's onSuccess handler. Results are read from PlayerPrefs, logged analytics events and
 * which objects are shown.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GameAnalyticsSDK;
using Sdkbox;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstStartSavesOneLevelStartsAnalyticsAndKeepsOneMusic()
	{
		Run("load MainMenu");
		// A first load stores one unlocked level and logs only initialization and the screen name.
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
		Assert.Equal(new[] { "Initialize", "screenName:MainMenu" }, GameAnalytics.events);
		Assert.True(Shown("removeAdsBtn"));
		var music = Find("music");

		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 4);
		PlayerPrefs.SetInt(GameConstants.removeAds, 1);
		Run("load LevelSelection", "load MainMenu");
		// A later load keeps the stored 4 rather than resetting it, and the stored remove-ads flag
		// hides the button.
		Assert.Equal(4, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
		Assert.False(Shown("removeAdsBtn"));
		// The music object from the first load is the only sound controller after two more loads,
		// so it outlives scene changes without being duplicated.
		Assert.Equal(new[] { music.GetComponent<BgSoundController>() }, UnityEngine.Object.FindObjectsOfType<BgSoundController>(true));
	}

	[Fact]
	public void PrivacyConsentIsAskedUntilAcceptedAndLinksToThePolicy()
	{
		Run("load MainMenu");
		Assert.True(Shown("privacyPanel"));
		// Declining hides the panel but leaves the next load asking again.
		Run("click PrivacyPolicy declinePolicy");
		Assert.False(Shown("privacyPanel"));
		Assert.Contains("TsAdsManager.initializeAllAdsWithoutConsent", Printed);

		Run("load MainMenu");
		Assert.True(Shown("privacyPanel"));
		Run("click PrivacyPolicy acceptPolicy");
		Assert.False(Shown("privacyPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.privacy));

		Run("load MainMenu", "click PrivacyPolicy visitWebsite");
		Assert.False(Shown("privacyPanel"));
		Assert.Contains("OpenURL " + Get<PrivacyPolicy>("PrivacyPolicy").privacyLink, Printed);
	}

	[Fact]
	public void MainMenuButtonsLoadScreensOpenLinksAndHandleBack()
	{
		foreach (var (method, scene) in new[] { ("toLevelSelection", "LevelSelection"), ("toVehicleSelection", "VehicleSelection"), ("toCharacterSelection", "CharacterSelection") }) {
			Run("load MainMenu", "click MainMenu " + method);
			Assert.Equal(scene, Scene);
			// The pattern requires the interstitial to be shown, then initialized again, and only
			// after that the log of loading the target scene.
			Assert.Matches("ShowAdmobInterstitial[^\\[]*\\n.*InitializeAdmobInterstitial\\s+\\[scene\\] " + scene, Printed);
		}

		// The privacy panel is still up on this fresh start, so Escape does not open the exit
		// panel.
		Run("load MainMenu", "click MainMenu RateUs", "click MainMenu MoreApps", "key Escape");
		Assert.Contains("OpenURL " + GameConstants.rateUsLink, Printed);
		Assert.Contains("OpenURL " + GameConstants.moreAppsLink, Printed);
		Assert.False(Shown("exitPanel"));

		Run("click PrivacyPolicy acceptPolicy", "key Escape");
		Assert.True(Shown("exitPanel"));
		Run("click MainMenu NoResumePlay");
		Assert.False(Shown("exitPanel"));
		bool quit = false;
		System.Action onQuit = () => quit = true;
		// Application.quitting is static, so the handler is removed before later tests run.
		Application.quitting += onQuit;
		Run("click MainMenu YesExit");
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Fact]
	public void LevelSelectionLocksStoreAndLoadingScreen()
	{
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 3);
		Run("load LevelSelection");
		Assert.Equal(Enumerable.Range(1, 10).Select(i => i > 3), Enumerable.Range(1, 10).Select(i => Shown("lock" + i)));

		Run("click LevelSelection selectLevel 3");
		Assert.Equal(3, GameConstants.activeLevel);
		// A locked level keeps the previous choice and swaps the selection button for the store
		// dialog.
		Run("click LevelSelection selectLevel 4");
		Assert.Equal(3, GameConstants.activeLevel);
		Assert.True(Shown("storeDialog"));
		Assert.False(Shown("selectionBtn"));
		Run("click LevelSelection selectLevel 2");
		Assert.Equal(2, GameConstants.activeLevel);
		Assert.True(Shown("selectionBtn"));

		Run("click LevelSelection storeActive");
		Assert.True(Shown("storePanel"));
		Run("click LevelSelection storeDeactive");
		Assert.False(Shown("storePanel") || Shown("storeDialog"));

		// The slider is fetched before loading because the scene change destroys it.
		var slider = Get<Slider>("loadslider");
		Run("click LevelSelection LoadScreen");
		Assert.True(Shown("loading"));
		Assert.Equal("LevelSelection", Scene);
		// The loading screen stays in LevelSelection until the next step, by which the slider is
		// full and GamePlay is active.
		Run("wait 0.1");
		Assert.Equal(1, slider.value);
		Assert.Equal("GamePlay", Scene);
	}

	[Theory]
	[InlineData("android.test.purchased", 1, 10, "InAppPurchase:testPurchased:1")]
	[InlineData("calvavex.da.removeads", 1, 1, "InAppPurchase:removeAds:1")]
	[InlineData("calvavex.da.unlocklevels", 0, 10, "InAppPurchase:unlockLevels:1")]
	[InlineData("calvavex.da.unlockall", 1, 10, "InAppPurchase:unlockAll:1")]
	[InlineData("unknown.product", 1, 1, null)]
	public void MainMenuPurchases(string id, int removeAds, int unlocked, string analyticsEvent)
	{
		Run("load MainMenu");
		Get<MainMenu>("MainMenu").onSuccess(new Product { id = id, name = id });
		Assert.Equal(removeAds, PlayerPrefs.GetInt(GameConstants.removeAds));
		Assert.Equal(unlocked, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
		// Skip(2) passes the two events logged on load, so the next event is the purchase event,
		// or null when the id matches nothing.
		Assert.Equal(analyticsEvent, GameAnalytics.events.Skip(2).FirstOrDefault());
		// Only the remove-ads and unlock-all ids hide the button, even where the data expect the
		// remove-ads flag set for another id.
		Assert.Equal(id == "calvavex.da.removeads" || id == "calvavex.da.unlockall", !Shown("removeAdsBtn"));
	}

	[Theory]
	[InlineData("android.test.purchased", 1, 10, "InAppPurchase:test:1")]
	[InlineData("calvavex.da.removeads", 1, 1, "InAppPurchase:removeAds:1")]
	[InlineData("calvavex.da.unlocklevels", 0, 10, "InAppPurchase:missile:1")]
	[InlineData("calvavex.da.unlockall", 1, 10, null)]
	[InlineData("unknown.product", 1, 1, null)]
	public void LevelSelectionPurchases(string id, int removeAds, int unlocked, string analyticsEvent)
	{
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 1);
		Run("load LevelSelection", "click LevelSelection storeActive");
		Get<LevelSelection>("LevelSelection").onSuccess(new Product { id = id, name = id });
		Assert.Equal(removeAds, PlayerPrefs.GetInt(GameConstants.removeAds));
		Assert.Equal(unlocked, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
		// Skip(1) passes the first logged event, leaving the purchase event or null.
		Assert.Equal(analyticsEvent, GameAnalytics.events.Skip(1).FirstOrDefault());
		// The last lock and the store panel stay shown only while fewer than 10 levels are
		// unlocked.
		Assert.Equal(unlocked < 10, Shown("lock10"));
		Assert.Equal(unlocked < 10, Shown("storePanel"));
	}
}
