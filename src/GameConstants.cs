/// <summary>
/// Static game state and PlayerPrefs key names shared by every scene. Because the fields are
/// static, they keep their values across scene loads until code resets them.
/// </summary>
public static class GameConstants
{
	/// <summary>
	/// 1-based level number, read by DialogScript's switch and incremented by
	/// GamePlayManager.nextLevel.
	/// </summary>
	public static int activeLevel = 1;
	public static int parkingCount = 0;
	public static int carDestructionCount = 0;
	public static int activeCar = 1;


	public static int privacyCount = 1;

	//Rider counts on each level
	public static int[] riderCount = { 1, 1, 2, 1, 2, 2, 3, 2, 3, 2, 3, 1, 4, 5, 5 };
	/// <summary>
	/// PlayerPrefs key for the highest unlocked level, which reads 0 when unset.
	/// </summary>
	public static string unlockedLevels = "unlockedLevels";
	/// <summary>
	/// PlayerPrefs key for the coin total, which showPopUp changes and Update displays.
	/// </summary>
	public static string currency = "currency";

	public static string privacy = "privacy";

	public static string removeAds = "removeAds";

	//link info
	public static string packageName = "com.example.driving.academy.parking.simulator";
	public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Example+Studio";
	/// <summary>
	/// Built from packageName when the class first loads.
	/// </summary>
	public static string rateUsLink = "market://details?id=" + packageName;

	public static string rateUs = "rateUs";

	/// <summary>
	/// Counts rate-us prompts from 1 to 5 in toggleRateUsPanel.
	/// </summary>
	public static int rateUsCount = 1;


	public static string car1 = "car1";
	public static string car2 = "car2";
	public static string car3 = "car3";
	public static string car4 = "car4";

	public static bool isLevelComplete = false;
	public static bool policyPanelOn = false;
	public static bool isLevelFail = false;

	public static int enemyDeadCount = 0;

	/// <summary>
	/// GamePlayManager.Start clears these checks at each level start.
	/// </summary>
	public static bool seatBeltCheck = false;
	public static bool leftIndicatorCheck = false;
	public static bool rightIndicatorCheck = false;
	public static bool engineCheck = false;

	public static bool middleLaneCheck = false;
	public static bool trafficStopCheck = false;

	public static bool firstObjectiveCleared = false;
	public static bool secondObjectiveCleared = false;

	public static bool yieldCheck = false;

}
