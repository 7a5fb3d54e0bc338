/*
 * Main menu screen: it stores a level count on first run, keeps the remove-ads button hidden once
 * ad removal is stored, and opens other scenes or links from button presses. Each scene change
 * plays the button sound, shows an interstitial and requests the next one before loading. The
 * Escape key opens an exit panel only while GameConstants.policyPanelOn is set; the privacy panel
 * clears that flag while it is showing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {

    public AudioSource btnSound;
    public GameObject exitPanel;
    public GameObject removeAdsBtn;

    // Use this for initialization
    void Start () {
        // Restores normal time flow on entering the menu.
        Time.timeScale = 1;
        // On first run there is no stored count, so it is set to 1, which leaves only the first
        // level open on the selection screen.
        if (PlayerPrefs.HasKey(GameConstants.unlockedLevels))
        {

        }
        else
        {
            PlayerPrefs.SetInt(GameConstants.unlockedLevels, 1);
        }

        if(PlayerPrefs.GetInt(GameConstants.removeAds,0)==1)
        {
            removeAdsBtn.SetActive(false);
        }

        // Analytics is initialised before the first screen is logged.
        Analytics.init();
        Analytics.LogScreen("MainMenu");
    }
	
	// Update is called once per frame
	void Update () {

        // Checked every frame, so the button disappears as soon as the flag is stored by a
        // purchase.
        if(PlayerPrefs.GetInt(GameConstants.removeAds,0)==1)
        {
            removeAdsBtn.SetActive(false);
        }

        // Escape is ignored while the privacy panel is up, because PrivacyPolicy clears this flag
        // while the panel is shown.
        if (GameConstants.policyPanelOn)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                TsAdsManager.ShowChartboost();
                toggleExitScreen(true);
            }
        }
	}

    public void toCharacterSelection()
    {
        btnSound.Play();
        // Shows the loaded interstitial, then requests a new one for the next navigation.
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        Application.LoadLevel("CharacterSelection");
    }

	public void toLevelSelection()
	{
		btnSound.Play();
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("LevelSelection");
	}

	public void toVehicleSelection()
	{
		btnSound.Play();
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("VehicleSelection");
	}

	public void RateUs()
	{
		btnSound.Play();
		Application.OpenURL(GameConstants.rateUsLink);
	}

	public void Marketing()
	{
		btnSound.Play();
	}

	public void MoreApps()
	{
		btnSound.Play();
		Application.OpenURL(GameConstants.moreAppsLink);
	}

    /// <summary>
    /// Shows the exit panel for true and hides it for false.
    /// </summary>
    public void toggleExitScreen(bool val)
    {
        if(val)
        {
            exitPanel.SetActive(true);
        }
        else
        {
            exitPanel.SetActive(false);
        }
    }

    public void YesExit()
    {
        Application.Quit();
    }

    public void NoResumePlay()
    {
        toggleExitScreen(false);
    }

    /// <summary>
    /// Purchase callback with the same product ids as the level selection screen. It hides the
    /// remove-ads button instead of refreshing lock overlays, and the unlock-all branch sets both
    /// flags before a single Save.
    /// </summary>
    public void onSuccess(Sdkbox.Product product)
    {
        Debug.Log("onSuccess: " + product.name);
        switch (product.id)
        {
            case "android.test.purchased":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                Debug.Log("unlockall Complete: ");
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 10);
                PlayerPrefs.Save();
                Analytics.LogEvent("InAppPurchase", "testPurchased", 1f);
                break;

            case "calvavex.da.removeads":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                Debug.Log("removeAd Complete: ");
                removeAdsBtn.SetActive(false);
                Analytics.LogEvent("InAppPurchase", "removeAds", 1f);
                break;

            case "calvavex.da.unlocklevels":
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 10);
                PlayerPrefs.Save();
                Debug.Log("unlock levels Complete: ");
                Analytics.LogEvent("InAppPurchase", "unlockLevels", 1f);
                break;

            case "calvavex.da.unlockall":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 10);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                removeAdsBtn.SetActive(false);
                Debug.Log("unlock ALll Complete: ");
                Analytics.LogEvent("InAppPurchase", "unlockAll", 1f);
                break;
            // Unknown product ids still store ad removal.
            default:
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                Debug.Log("default removeAds");
                break;
        }
    }

}
