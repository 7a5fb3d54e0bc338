/*
 * Wraps the GameAnalytics SDK: init calls its Initialize, design events are sent as colon-joined
 * strings, and level start, complete and fail are progression events under GamePlay/Level with the
 * level number.
 */
using GameAnalyticsSDK;

public static class Analytics {

	public static void init(){
		GameAnalytics.Initialize ();
	}

	public static void LogScreen(string screenName)
	{
		GameAnalytics.NewDesignEvent("screenName:" + screenName); 
	}

	public static void LogEvent(string eventCategory, string eventName, float value)
	{
		// The float is appended as text, so ("RewardedVideo", "shown", 3) becomes
		// RewardedVideo:shown:3.
		GameAnalytics.NewDesignEvent(eventCategory + ":" + eventName + ":" + value); 
	}

	public static void LogLevelStart(int levelNo){
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "GamePlay", "Level",levelNo);
	}

	public static void LogLevelComplete(int levelNo){
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, "GamePlay", "Level",levelNo);
	}

	public static void LogLevelFail(int levelNo){
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Fail, "GamePlay", "Level",levelNo);
	}

}
