/*
 * Drives the GamePlay scene through scripted commands and checks the rules its objects enforce:
 * which level and cars appear, coin rewards and penalties from checks and road-sign zones, timed
 * pop-ups and panels, end-of-level unlocking, rating and ad prompts, and pausing. Coins, unlocked
 * levels and the rating tally live in PlayerPrefs or shared statics, so within one test they carry
 * across each "load GamePlay". Only the GameTest constructor resets them between tests. Waits come
 * in pairs around a threshold, so each pair pins down when a timer fires.
 */
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
	[Fact]
	public void StartShowsTheActiveLevelWithItsHintCarAndAnalytics()
	{
		// Each pass reloads the scene for one level, and the analytics list is not cleared between
		// passes, so events are checked with Contains.
		for (int level = 1; level <= 10; level++) {
			GameConstants.activeLevel = level;
			Run("load GamePlay");
			// The expected sequence is true only at the active level's index, so exactly one of
			// level1 to level10 may show. For level 3 it reads false, false, true, false and so
			// on.
			Assert.Equal(Enumerable.Range(1, 10).Select(i => i == level), Enumerable.Range(1, 10).Select(i => Shown("level" + i)));
			Assert.Equal(Find("startingPoint" + level).transform.position, Find("player").transform.position);
			Assert.Equal(level != 1, Shown("trafficCar3") && Shown("trafficCar4"));
			// Across levels 1 to 10, the guidance arrow is hidden on levels 4, 6 and 7 and shown
			// on the rest.
			Assert.Equal(level != 4 && level != 6 && level != 7, Shown("arrow"));
			Assert.NotEqual("Follow the Road Signs!", TextOf("dialogText"));
			Assert.Null(Find("finish"));
			Assert.Contains("Start:GamePlay:Level:" + level, GameAnalytics.events);
		}
		// These checks run after the loop, so they see the level 10 scene with the default active
		// car.
		Assert.StartsWith("Lets See How Much", TextOf("dialogText"));
		Assert.True(Shown("largeCar") && !Shown("smallCar"));
		// The hint panel is still up at 4.4 s and gone by 4.6 s, so it closes in that window.
		Run("wait 4.4");
		Assert.True(Shown("hintPanel"));
		Run("wait 0.2");
		Assert.False(Shown("hintPanel"));

		GameConstants.activeCar = 2;
		Run("load GamePlay");
		Assert.True(!Shown("largeCar") && Shown("smallCar"));
	}

	[Fact]
	public void SeatBeltAndFirstCheckPayOnceAndPopUpHides()
	{
		// Two clicks on each check show it charges or pays once. From the fresh balance of 0, the
		// initial check takes 100 a single time.
		Run("load GamePlay", "click GamePlayManager initialCheck", "click GamePlayManager initialCheck");
		Assert.Equal(-100, Coins);
		Assert.Equal("-100 Coins Deducted", TextOf("popUpText2"));
		Assert.Equal(Color.red, Get<Text>("popUpText2").color);
		// The seat belt then pays 300 once, so -100 + 300 = 200.
		Run("click GamePlayManager seatBelt", "click GamePlayManager seatBelt");
		Assert.Equal(200, Coins);
		Assert.Equal("200", TextOf("playerCurrency"));
		Assert.Equal("Seat Belts are On!", TextOf("popUpText1"));
		// The pop-up box hides between 2.8 s and 3.0 s after it opens.
		Run("wait 2.8");
		Assert.True(Shown("popUpBox"));
		Run("wait 0.2");
		Assert.False(Shown("popUpBox"));

		// With the seat belt buckled first, the initial check charges nothing, so the carried
		// balance goes from 200 to 500.
		Run("load GamePlay", "click GamePlayManager seatBelt", "click GamePlayManager initialCheck");
		Assert.Equal(500, Coins);
	}

	[Fact]
	public void ResetCheckClearsTheFlagOfItsCode()
	{
		Run("load GamePlay");
		for (int code = 1; code <= 6; code++) {
			// The indicator clicks leave both flags true, as the code 6 pass requires. The other
			// three flags are set directly, so each reset starts from all five true.
			Run("click GamePlayManager leftIndicator", "click GamePlayManager rightIndicator");
			GameConstants.engineCheck = GameConstants.middleLaneCheck = GameConstants.trafficStopCheck = true;
			Run("click GamePlayManager resetCheck " + code);
			var flags = new[] { GameConstants.leftIndicatorCheck, GameConstants.rightIndicatorCheck, GameConstants.engineCheck, GameConstants.middleLaneCheck, GameConstants.trafficStopCheck };
			// Codes 1 to 5 clear, in order, the left indicator, right indicator, engine, middle
			// lane and traffic stop flags. Code 6 matches none and leaves every flag true.
			Assert.Equal(Enumerable.Range(1, 5).Select(i => i != code), flags);
		}
	}

	[Fact]
	public void StopZoneShowsTheDestinationWhichCompletesTheLevel()
	{
		GameConstants.activeLevel = 2;
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 2);
		Run("load GamePlay");
		// Off below 1e-4 means the arrow points within about 0.8 degrees of the stop zone.
		Assert.True(Off(Find("arrow"), Find("stopZone").transform.position) < 1e-4);
		// Leaving the zone restarts its timer. The two 1.5 s stays add up to 3 s, yet the
		// destination stays hidden, and it appears between 1.5 s and 2.1 s of one unbroken stay.
		Run("enter stopZone", "wait 1.5", "exit stopZone", "enter stopZone", "wait 1.5");
		Assert.False(Shown("nextDestination"));
		Run("wait 0.6");
		Assert.True(Shown("nextDestination") && !Shown("stopZone"));
		Assert.Equal("Stop Sign Followed", TextOf("popUpText1"));
		// The stop zone pays 300 from 0, and a later pass over the stop sign charges nothing.
		Assert.Equal(300, Coins);
		Run("wait 0.1", "enter stopSign", "wait 0.1");
		Assert.Equal(300, Coins);
		Assert.True(Off(Find("arrow"), Find("nextDestination").transform.position) < 1e-4);

		// The destination trigger opens the complete panel between 0.9 s and 1.1 s after entry.
		// Since level 2 was the highest unlocked level, the unlock moves to 3.
		Run("enter nextDestination", "wait 0.9");
		Assert.False(Shown("levelCompletePanel"));
		Run("wait 0.2");
		Assert.True(Shown("levelCompletePanel"));
		Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
	}

	[Fact]
	public void StopZoneGivesEachLevelItsMessage()
	{
		for (int level = 4; level <= 10; level++) {
			GameConstants.activeLevel = level;
			Run("load GamePlay", "enter stopZone", "wait 2.1");
			// Levels 4 to 9 show the objective box, while level 10 shows the pop-up box instead.
			// Levels 5 to 8 also show their own arrow set.
			Assert.Equal(level != 10, Shown("objectiveBox"));
			Assert.Equal(level == 10, Shown("popUpBox"));
			if (level >= 5 && level <= 8) Assert.True(Shown("level" + level + "Arrows"));
		}
	}

	[Fact]
	public void MiddleLaneAndGameOverZoneFailTheLevel()
	{
		// Entering the middle lane twice charges 100 once, and the fail panel opens between 1.4 s
		// and 1.6 s later.
		Run("load GamePlay", "enter middleLane", "enter middleLane");
		Assert.Equal(-100, Coins);
		Run("wait 1.4");
		Assert.False(Shown("levelFailPanel"));
		Run("wait 0.2");
		Assert.True(Shown("levelFailPanel"));

		Run("load GamePlay", "enter gameOverZone", "wait 1.1");
		Assert.True(Shown("levelFailPanel"));
	}

	[Fact]
	public void RunningTheStopSignCostsCoinsUnlessTheRightIndicatorWasOn()
	{
		Run("load GamePlay", "enter stopSign", "wait 2.1");
		Assert.Equal(-100, Coins);
		Assert.Equal("Stop Sign Not Followed!", TextOf("popUpText1"));

		// The balance carries -100 from the first run. With the right indicator on, the sign still
		// charges at once, giving -200 at 1.9 s, then pays 300 by 2.1 s, ending at 100.
		Run("load GamePlay", "click GamePlayManager rightIndicator", "enter stopSign", "wait 1.9");
		Assert.Equal(-200, Coins);
		Run("wait 0.2");
		Assert.Equal(100, Coins);
		Assert.Equal("Right Indicator Followed", TextOf("popUpText1"));
	}

	[Fact]
	public void YieldZoneRewardsASlowPassAndFailsAFastOne()
	{
		Run("load GamePlay", "speed 10", "enter yieldZone", "wait 0.5", "exit yieldZone", "wait 1.1");
		Assert.Equal(300, Coins);
		Assert.False(Shown("levelFailPanel"));

		// Reaching speed 40 inside the zone counts even though the car is back at 10 when it
		// leaves. The carried 300 drops to 200, and the level fails within 1.1 s.
		Run("load GamePlay", "speed 10", "enter yieldZone", "speed 40", "wait 0.5", "speed 10", "wait 0.1", "exit yieldZone");
		Assert.Equal(200, Coins);
		Assert.Equal("Yield Sign Not Followed!", TextOf("popUpText1"));
		Run("wait 1.1");
		Assert.True(Shown("levelFailPanel"));
	}

	[Fact]
	public void TrafficCarCrashPlaysTheSoundThenFails()
	{
		Run("load GamePlay", "hit trafficCar1");
		Assert.Contains("[sound] crashSound", Printed);
		Run("wait 1.4");
		Assert.False(Shown("levelFailPanel"));
		Run("wait 0.2");
		Assert.True(Shown("levelFailPanel"));
	}

	[Fact]
	public void EndPanelsFreezeTimeLogAndUnlockOnlyFromTheHighestLevel()
	{
		Run("load GamePlay", "click GamePlayManager GameOver");
		Assert.True(Shown("levelFailPanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Fail:GamePlay:Level:1", GameAnalytics.events);

		// Completing level 3 while 3 is the highest unlocked level moves both the active level and
		// the unlock to 4.
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 3);
		GameConstants.activeLevel = 3;
		Run("load GamePlay", "click GamePlayManager LevelComplete");
		Assert.True(Shown("levelCompletePanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Complete:GamePlay:Level:3", GameAnalytics.events);
		Assert.Equal((4, 4), (GameConstants.activeLevel, PlayerPrefs.GetInt(GameConstants.unlockedLevels)));

		// Completing level 1 advances only the active level, to 2. The unlock stays at 4.
		GameConstants.activeLevel = 1;
		Run("load GamePlay", "click GamePlayManager LevelComplete");
		Assert.Equal((2, 4), (GameConstants.activeLevel, PlayerPrefs.GetInt(GameConstants.unlockedLevels)));
	}

	[Fact]
	public void EveryFifthEndAsksForARatingUntilRated()
	{
		// Ends alternate between complete and fail, and both feed one tally that survives reloads.
		// The fifth end opens the rate panel.
		for (int end = 1; end <= 5; end++) {
			Run("load GamePlay", "click GamePlayManager " + (end % 2 == 0 ? "GameOver" : "LevelComplete"));
			Assert.Equal(end == 5, Shown("rateUsPanel"));
		}
		Run("click GamePlayManager RateUs");
		Assert.Contains("OpenURL " + GameConstants.rateUsLink, Printed);
		Assert.False(Shown("rateUsPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.rateUs));
		for (int end = 1; end <= 5; end++) Run("load GamePlay", "click GamePlayManager GameOver");
		Assert.False(Shown("rateUsPanel"));
	}

	[Fact]
	public void EndPanelButtonsToggleAndLoadScenes()
	{
		Run("load GamePlay", "click GamePlayManager GameOver", "click GamePlayManager toggleConfirmPanel true");
		Assert.True(Shown("confirmPanel") && !Shown("levelFailPanel"));
		Run("click GamePlayManager toggleConfirmPanel false");
		Assert.True(!Shown("confirmPanel") && Shown("levelFailPanel"));

		foreach (var (method, scene) in new[] { ("restartGame", "GamePlay"), ("restartGameWithAd", "GamePlay"), ("toMainMenu", "MainMenu"), ("toMainMenuWithAd", "MainMenu"), ("gotoNextLevel", "VehicleSelection") }) {
			Run("load GamePlay", "click GamePlayManager GameOver", "click GamePlayManager " + method);
			Assert.Equal(scene, Scene);
			// Scenes without the fail panel return null from Find, which counts here as not shown.
			Assert.False(Find("levelFailPanel")?.activeSelf ?? false);
		}
	}

	[Fact]
	public void PauseHoldsTimersUntilResumed()
	{
		// Pausing freezes both timers. After 6 s, the hint panel (normally gone by 4.6 s) and the
		// seat belt pop-up (gone by 3.0 s) are still up.
		Run("load GamePlay", "click GamePlayManager seatBelt", "click GamePlayManager pauseGame", "wait 6");
		Assert.True(Shown("pausePanel") && Shown("hintPanel") && Shown("popUpBox"));
		// After resuming, 3 s closes the pop-up but not the hint. 1.5 s more, for 4.5 s of running
		// time, closes the hint.
		Run("click GamePlayManager resumeGame", "wait 3");
		Assert.False(Shown("pausePanel") || Shown("popUpBox"));
		Assert.True(Shown("hintPanel"));
		Run("wait 1.5");
		Assert.False(Shown("hintPanel"));
	}

	[Fact]
	public void RewardedSkipNeedsAFinishedAd()
	{
		Run("load GamePlay", "click GamePlayManager GameOver", "click GamePlayManager ShowRewardedAd");
		Assert.Equal("No Reward At the Moment", TextOf("rewardText"));
		Assert.True(!Shown("skipBtn1") && !Shown("skipBtn2") && Shown("closeSkipBtn"));

		// Skipped and failed results give the same message and grant nothing.
		foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			Run("load GamePlay", "click GamePlayManager GameOver");
			Advertisement.MakeReady("rewardedVideo", result);
			Run("click GamePlayManager ShowRewardedAd");
			Assert.Equal("No Reward At the Moment Or No Internet!", TextOf("rewardText"));
			Assert.True(!Shown("skipBtn1") && Shown("closeSkipBtn"));
		}
		Assert.Contains("RewardedVideo:failed:1", GameAnalytics.events);

		Run("load GamePlay", "click GamePlayManager GameOver");
		Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
		Run("click GamePlayManager ShowRewardedAd");
		// A finished ad skips level 1 the way completing it would, so the active level and the
		// unlock both become 2.
		Assert.Equal((2, 2), (GameConstants.activeLevel, PlayerPrefs.GetInt(GameConstants.unlockedLevels)));
		Assert.Contains("RewardedVideo:shown:2", GameAnalytics.events);
	}

	[Fact]
	public void ParkingSpotTurnsGreenWithAllFourWheelsIn()
	{
		// Three wheel entries leave the sprite white, the fourth turns it green, and one exit
		// turns it back.
		Run("load GamePlay", "enter parkingSpot", "enter parkingSpot", "enter parkingSpot");
		Assert.Equal(Color.white, Get<SpriteRenderer>("parkingSprite").color);
		Run("enter parkingSpot");
		Assert.Equal(Color.green, Get<SpriteRenderer>("parkingSprite").color);
		Run("exit parkingSpot");
		Assert.Equal(Color.white, Get<SpriteRenderer>("parkingSprite").color);
	}
}
