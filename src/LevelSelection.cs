/*
 * Runs the level selection screen: it hides the lock overlay of each unlocked level, lets a button
 * record the chosen level, and loads other scenes. The unlocked count lives in PlayerPrefs, so the
 * overlays and selectLevel read the same value. The purchase callback raises that count and
 * refreshes the overlays. Choosing a level that is not unlocked opens the store dialog instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {


	public AudioSource btnSound;
    public GameObject loading;
    public GameObject[] locks;
    public GameObject selectionBtn;
    public GameObject storeDialog;
	public GameObject storePanel;

    public Slider loadslider;
    AsyncOperation async;


	void Start () {

        checkLevelsAreLocked();
        Time.timeScale = 1;

        Analytics.LogScreen("LevelSelection");

	}

    public void storeActive()
    {
        storePanel.SetActive(true);
    }

	public void storeDeactive(){
		storePanel.SetActive(false);
		storeDialog.SetActive(false);
	}

    public void checkLevelsAreLocked()
    {
        // Hides locks[i] for every i below the stored unlocked count, which defaults to 1. With 3
        // unlocked, locks 0 to 2 are hidden and the rest keep their state. Overlays are only
        // hidden here, never shown again.
        for(int i =0; i<locks.Length;i++)
        {
            if(i < PlayerPrefs.GetInt(GameConstants.unlockedLevels,1))
            {
                locks[i].SetActive(false);
            }
        }
    }

    public void LoadScreen()
    {
        StartCoroutine(loadedScreen());
    }

    /// <summary>
    /// Coroutine that shows the loading panel and loads GamePlay asynchronously. It copies the load
    /// progress into the slider once per frame until the operation reports done.
    /// </summary>
    IEnumerator loadedScreen()
    {
        loading.SetActive(true);
        
        async = SceneManager.LoadSceneAsync("GamePlay");
        async.allowSceneActivation = true;
        while (!async.isDone)
        {
            loadslider.value = async.progress;
            Debug.Log("slider: " + async.progress);
            Debug.Log("1");
            // At progress 0.9 the slider is set to full rather than left at 0.9.
            if (async.progress == 0.9f)
            {
                loadslider.value = 1;
                Debug.Log("slider1: " + loadslider.value);
                async.allowSceneActivation = true;
                Debug.Log("1");
            }
            yield return null;
        }
    }

	// Update is called once per frame
	void Update () {
		// Forces landscape orientation again on every frame.
		Screen.orientation = ScreenOrientation.Landscape;
	}

	/// <summary>
	/// Loads GamePlay directly, using whatever level is already in GameConstants.activeLevel.
	/// </summary>
	public void toGamePlay()
	{
		btnSound.Play();
		loading.SetActive(true);
        Application.LoadLevel("GamePlay");
	}

	public void toCharacterSelection()
	{
		btnSound.Play();
		Advertisement.Show();
		Application.LoadLevel("CharacterSelection");

	}

	public void toVehicleSelection()
	{
		btnSound.Play();
		Application.LoadLevel("VehicleSelection");
	}

	public void toModeSelection()
	{
		btnSound.Play();
		Application.LoadLevel("ModeSelection");
	}
	
	public void toMainMenu()
	{
		btnSound.Play();
		Application.LoadLevel("MainMenu");
	}

    /// <summary>
    /// Returns true when the level is playable, not when it is locked. With 3 unlocked, level 4
    /// gives 4 &gt; 3, so the store dialog opens, the selection button hides and the method returns
    /// false; levels 1 to 3 show the button and return true.
    /// </summary>
    public bool checkIfLocked(int leveltoCheck)
    {
        if (leveltoCheck > PlayerPrefs.GetInt(GameConstants.unlockedLevels,1))
        {
            storeDialog.SetActive(true);
            selectionBtn.SetActive(false);
            return false;

        }
        else
        {
            selectionBtn.SetActive(true);
            return true;
        }
    }

	/// <summary>
	/// Records the level only when checkIfLocked allows it; a locked choice keeps the previous
	/// activeLevel.
	/// </summary>
	public void selectLevel(int num)
	{
		btnSound.Play();
        if(checkIfLocked(num))
        {
            GameConstants.activeLevel = num;
        }

	}

    /// <summary>
    /// Store purchase callback that grants rewards by product id and saves each PlayerPrefs change
    /// straight away. Level unlocks set the count to 10 and then call checkLevelsAreLocked, so the
    /// overlays update without reloading the screen.
    /// </summary>
    public void onSuccess(Sdkbox.Product product)
    {
        Debug.Log("onSuccess: " + product.name);
		switch (product.id)
		{
		case "android.test.purchased":
			PlayerPrefs.SetInt (GameConstants.removeAds, 1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob ();
			Debug.Log ("unlockall Complete: ");
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, 10);
			PlayerPrefs.Save();
			checkLevelsAreLocked ();
			storeDeactive();
			Analytics.LogEvent ("InAppPurchase", "test", 1f);
			break;
			
		case "calvavex.da.removeads":
			PlayerPrefs.SetInt (GameConstants.removeAds, 1);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob ();
			Debug.Log ("removeAd Complete: ");
			Analytics.LogEvent ("InAppPurchase", "removeAds", 1f);
			break;
			
		case "calvavex.da.unlocklevels":
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, 10);
			PlayerPrefs.Save();
			checkLevelsAreLocked();
			storeDeactive();
			Debug.Log ("unlocklevel Complete: ");
			Analytics.LogEvent ("InAppPurchase", "missile", 1f);
			break;
		case "calvavex.da.unlockall":
			PlayerPrefs.SetInt (GameConstants.removeAds, 1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob ();
			Debug.Log ("unlockall Complete: ");
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, 10);
			PlayerPrefs.Save();
			checkLevelsAreLocked();
			storeDeactive();
			break;
		// Any other product id is treated as an ad removal.
		default:
			PlayerPrefs.SetInt(GameConstants.removeAds, 1);
			PlayerPrefs.Save();
			Debug.Log("default removeAds");
			break;
		}
    }
}
