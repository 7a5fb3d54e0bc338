/*
 * Runs one driving level. Start clears the static per-level flags in GameConstants and logs the
 * level start, and Update mirrors the coin total and watches for a failure flag raised elsewhere.
 * Player actions such as the seat belt and indicators set GameConstants flags and add or remove
 * coins through showPopUp. The level ends through GameOver or LevelComplete, which show their
 * panel, freeze time and log analytics. LevelComplete and a finished rewarded ad both advance
 * activeLevel through nextLevel, while scene loads happen only in the button methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {

	public GameObject player, mainCam, arrow, mainCanvas, handBrake;
	public GameObject[] trafficCars;
	public GameObject nextBtn, closeSkipBtn;
	public GameObject[] skipBtns;
	public GameObject pausePanel,levelFailPanel,levelCompletePanel,confirmPanel;
	public GameObject rateUsPanel;
	public LevelManager lm;
	public DialogScript dialogScript;
	public Text rewardText;
	public Text playerCurrency;
	public Text popUpText1, popUpText2;
	public GameObject popUpBox,objectiveBox;
	public Text objectiveText;
	public AudioSource hornSound,crashSound;
	/// <summary>
	/// Update's fail check and LevelComplete share this flag, so whichever sets it first blocks the
	/// other's guarded step for this scene.
	/// </summary>
	bool oneTimeCheck;
	bool initialOneTimeCheck;
	// Use this for initialization
	void Start () {
		Destroy (GameObject.FindGameObjectWithTag ("Finish"));
		// These flags are static and outlive scene loads, so each level start clears them.
		GameConstants.isLevelComplete = false;
		GameConstants.isLevelFail = false;
		GameConstants.seatBeltCheck = false;
		GameConstants.leftIndicatorCheck = false;
		GameConstants.rightIndicatorCheck = false;
		GameConstants.engineCheck = false;
		GameConstants.firstObjectiveCleared = false;
		GameConstants.yieldCheck = false;
		// Restores normal time in case an earlier scene left it frozen.
		Time.timeScale = 1;

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		Analytics.LogScreen ("GamePlay");
		Analytics.LogLevelStart (GameConstants.activeLevel);
	}
	
	// Update is called once per frame
	void Update () {

		playerCurrency.text = PlayerPrefs.GetInt (GameConstants.currency).ToString ();

		// Forces the hand brake object hidden on every frame, overriding anything that showed it.
		handBrake.SetActive (false);

		// When another script raises isLevelFail, the fail screen opens 1 second later, and only
		// once.
		if (GameConstants.isLevelFail && !oneTimeCheck) {
			Invoke ("GameOver", 1f);
			oneTimeCheck = true;
		}

	}

	public void ShowRewardedAd()
	{
		// If no ad is ready, nothing is shown; the skip buttons are replaced by a close button and
		// a message.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show("rewardedVideo", options);

		} else {
			rewardText.text = "No Reward At the Moment";
			skipBtns [0].SetActive (false);
			skipBtns [1].SetActive (false);
			closeSkipBtn.SetActive (true);
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");

			// This only advances activeLevel and unlock progress; gotoNextLevel does the scene
			// load.
			nextLevel();

			Analytics.LogEvent ("RewardedVideo", "shown",GameConstants.activeLevel);

			break;
		// Skipped and Failed give the same UI outcome, but only Failed is logged.
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			rewardText.text = "No Reward At the Moment Or No Internet!";
			skipBtns [0].SetActive (false);
			skipBtns [1].SetActive (false);
			closeSkipBtn.SetActive (true);

			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");

			rewardText.text = "No Reward At the Moment Or No Internet!";
			skipBtns [0].SetActive (false);
			skipBtns [1].SetActive (false);
			closeSkipBtn.SetActive (true);

			Analytics.LogEvent ("RewardedVideo", "failed",GameConstants.activeLevel);

			break;
		}
	}

	public void initialCheck(){
		if (!initialOneTimeCheck) {
			if (!GameConstants.seatBeltCheck) {
				// Passing -100 takes 100 coins from the saved total and shows "-100 Coins
				// Deducted" in red.
				showPopUp ("You Have to Put the SeatBelt On!", " Coins Deducted", true, -100);
			}

			initialOneTimeCheck = true;
		}
	}

	public void showPopUp(string sentence,string sentence2,bool isRed,int value){
		popUpText1.text = sentence;
		popUpText2.text = value.ToString() + sentence2;

		if (isRed) {
			popUpText2.color = Color.red;
		} else {
			popUpText2.color = Color.green;
		}

		popUpBox.SetActive (true);

		// The value is added as given, so a negative value subtracts coins.
		PlayerPrefs.SetInt (GameConstants.currency, PlayerPrefs.GetInt (GameConstants.currency) + value);

		// Invoke counts scaled time, so the popup stays up while the game is frozen.
		Invoke ("hidePopUp", 3f);
	}
	public void hidePopUp(){
		popUpBox.SetActive (false);

	}

	public void showObjBox(string objText){
		objectiveBox.SetActive (true);
		objectiveText.text = objText;

		Invoke ("hideObjBox", 3f);
	}

	public void hideObjBox(){
		objectiveBox.SetActive (false);
	}

	/// <summary>
	/// This guard is separate from GameConstants.seatBeltCheck, so the 300-coin reward is paid at
	/// most once per scene load.
	/// </summary>
	bool seatBeltCheck;
	public void seatBelt(){
		if (!seatBeltCheck) {
			GameConstants.seatBeltCheck = true;
			GameConstants.firstObjectiveCleared = true;
			showPopUp ("Seat Belts are On!", " Coins Added", false, 300);
			seatBeltCheck = true;
		
		}
	}
	bool leftIndiCheck, rightIndiCheck;
	public void leftIndicator(){
		GameConstants.leftIndicatorCheck = true;

	}
	public void rightIndicator(){
		GameConstants.rightIndicatorCheck = true;

	}
	public void horn(){
		hornSound.Play ();
	}

	public void resetCheck(int val){

		// Values 1 to 5 each clear one flag; any other value does nothing.
		switch (val) {
		case 1:
			GameConstants.leftIndicatorCheck = false;
			break;
		case 2:
			GameConstants.rightIndicatorCheck = false;
			break;
		case 3:
			GameConstants.engineCheck = false;
			break;
		case 4:
			GameConstants.middleLaneCheck = false;
			break;

		case 5 :
			GameConstants.trafficStopCheck = false;
			break;
		}

	}
	public void pauseGame(){
		// A time scale of 0 freezes physics and scaled Invokes until something sets it back to 1.
		Time.timeScale = 0;
		pausePanel.SetActive (true);
	}
	public void resumeGame(){
		Time.timeScale = 1;
		pausePanel.SetActive (false);
	}
	public void toMainMenu(){
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");

	}
	public void restartGame(){
		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}
	public void toMainMenuWithAd(){
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");

	}
	public void restartGameWithAd(){
		Time.timeScale = 1;
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}
	public void nextLevel(){
		Time.timeScale = 1;
		// Unlock progress moves only when the newest level is played. At activeLevel 3 with 3
		// unlocked, both become 4; replaying level 2 with 4 unlocked only moves activeLevel to 3.
		if (GameConstants.activeLevel >= PlayerPrefs.GetInt(GameConstants.unlockedLevels, 0))
		{
			GameConstants.activeLevel++;
			PlayerPrefs.SetInt(GameConstants.unlockedLevels, GameConstants.activeLevel);
			PlayerPrefs.Save();
		}
		else
		{
			GameConstants.activeLevel++;
		}

	}
	public void gotoNextLevel(){
		Application.LoadLevel ("VehicleSelection");

	}

	public void toggleConfirmPanel(bool val){
		// Swaps the fail panel and the confirm panel so that only one of them is visible.
		if (val) {
			levelFailPanel.SetActive (false);
			confirmPanel.SetActive (true);
		} else {
			confirmPanel.SetActive (false);
			levelFailPanel.SetActive (true);
		}
	}

	public void toggleRateUsPanel(bool val){
		if (val) {
			// The first four calls count from 1 up to 5, and the fifth call shows the panel and
			// resets the count to 1. Once rateUs is saved as 1, the count stays at 5 and the panel
			// never shows.
			if (GameConstants.rateUsCount == 5) {
				if (PlayerPrefs.GetInt (GameConstants.rateUs, 0) != 1) {
					rateUsPanel.SetActive (true);
					GameConstants.rateUsCount = 1;
				}

			} else {
				GameConstants.rateUsCount++;
			}
		} else {
			rateUsPanel.SetActive (false);
		}
	}
	public void RateUs(){
		Application.OpenURL (GameConstants.rateUsLink);
		// Marks the game as rated, which stops toggleRateUsPanel from showing the panel again.
		PlayerPrefs.SetInt (GameConstants.rateUs, 1);
		toggleRateUsPanel (false);
		PlayerPrefs.Save ();
	}

	public void GameOver(){
		TsAdsManager.ShowChartboost();
		levelFailPanel.SetActive (true);
		// Freezes the game behind the fail panel; the restart and menu methods set time back to 1.
		Time.timeScale = 0 ;
		toggleRateUsPanel (true);
		Debug.Log ("Game Over");

		Analytics.LogLevelFail (GameConstants.activeLevel);
	}
	public void LevelComplete(){
		TsAdsManager.ShowChartboost();
		levelCompletePanel.SetActive (true);
		toggleRateUsPanel (true);
		Debug.Log ("Level Complete");
		if (!oneTimeCheck) {
			oneTimeCheck = true;
			nextLevel ();
			// nextLevel has already incremented activeLevel, so 1 is subtracted to log the
			// finished level, for example 3 after moving to 4.
			Analytics.LogLevelComplete (GameConstants.activeLevel-1);
		}
		// After nextLevel, which sets the time scale back to 1.
		Time.timeScale = 0 ;
	}
	public void saveScore(){
	}
}
