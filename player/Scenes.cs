// The game's scenes, built on the engine stand-in as the editor would have laid them out: each script
// with the fields that it reads filled, and objects named after the script or field that holds them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each name maps to a builder that LoadScene runs after clearing the old objects.
	/// CharacterSelection and ModeSelection reuse the lock-free selection screen, and only
	/// LevelSelection gets locks.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("LevelSelection", () => Selection(true));
		Engine.AddScene("VehicleSelection", VehicleSelection);
		Engine.AddScene("CharacterSelection", () => Selection(false));
		Engine.AddScene("ModeSelection", () => Selection(false));
		Engine.AddScene("GamePlay", GamePlay);
	}

	/// <summary>
	/// The object is registered on creation even when inactive, so Host.Find can still reach a
	/// hidden panel. SetParent keeps its world position, and every parent used here is still at the
	/// origin when a child is attached.
	/// </summary>
	static GameObject Obj(string name, bool active = true, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static GameObject At(GameObject go, float x, float z)
	{
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	static Text Label(string name, string text, GameObject parent)
	{
		var label = Obj(name, true, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static AudioSource Sound(string name) { return Obj(name).AddComponent<AudioSource>(); }

	static void MainMenu()
	{
		// global:: is needed because the method named MainMenu hides the script class of the same
		// name. AddComponent runs Awake at once, before the fields below are set; Start waits for
		// the first frame, when all of them are filled.
		var menu = Obj("MainMenu").AddComponent<global::MainMenu>();
		menu.btnSound = Sound("btnSound");
		menu.exitPanel = Obj("exitPanel", false);
		menu.removeAdsBtn = Obj("removeAdsBtn");
		var privacy = Obj("PrivacyPolicy").AddComponent<PrivacyPolicy>();
		privacy.privacyPanel = Obj("privacyPanel");
		privacy.privacyLink = "https://example.com/privacy-policy";
		Obj("music").AddComponent<BgSoundController>();
	}

	/// <summary>LevelSelection also serves the navigation buttons of the other selection screens.</summary>
	static void Selection(bool withLocks)
	{
		// The object keeps the name LevelSelection on every selection screen, so the same click
		// commands reach its buttons there.
		var selection = Obj("LevelSelection").AddComponent<LevelSelection>();
		selection.btnSound = Sound("btnSound");
		selection.loading = Obj("loading", false);
		// The slider is a child of the hidden loading object, so it counts as inactive until
		// loading is shown.
		selection.loadslider = Obj("loadslider", true, selection.loading).AddComponent<Slider>();
		// Screens without locks get an empty array rather than null.
		selection.locks = withLocks ? Enumerable.Range(1, 10).Select(i => Obj("lock" + i)).ToArray() : new GameObject[0];
		selection.selectionBtn = Obj("selectionBtn");
		selection.storeDialog = Obj("storeDialog", false);
		selection.storePanel = Obj("storePanel", false);
	}

	static void VehicleSelection()
	{
		// Builds the same selection objects, plus a turning car at the origin and a camera six
		// units behind it on z.
		Selection(false);
		At(Obj("car"), 0, 0).AddComponent<RotateObject>();
		var camera = At(Obj("DemoCamera"), 0, -6).AddComponent<DemoCamera>();
		camera.rotatePivot = Obj("rotatePivot");
		camera.rotateSpeed = 20;
	}

	static void GamePlay()
	{
		var canvas = Obj("mainCanvas");
		var gpm = Obj("GamePlayManager").AddComponent<GamePlayManager>();
		var lm = Obj("LevelManager").AddComponent<LevelManager>();
		// The two managers refer to each other, and both links are in place before the frame that
		// runs their Start.
		gpm.lm = lm;
		lm.gpm = gpm;
		gpm.mainCam = Obj("mainCam");
		gpm.mainCanvas = canvas;
		gpm.handBrake = Obj("handBrake", true, canvas);

		// The Player tag is what Host finds as the car. The Collider is what the trigger commands
		// pass to OnTriggerEnter, OnTriggerStay and OnTriggerExit.
		gpm.player = Obj("player", tag: "Player");
		gpm.player.AddComponent<Collider>();
		gpm.player.AddComponent<RCCCarControllerV2>();
		var vehicle = gpm.player.AddComponent<SelectVehicle>();
		vehicle.largeCar = Obj("largeCar", true, gpm.player);
		vehicle.smallCar = Obj("smallCar", true, gpm.player);
		gpm.arrow = Obj("arrow");
		gpm.arrow.AddComponent<MyLookAt>();

		var path = Obj("path");
		// waypoint1 to waypoint3, at (0, 30), (30, 30) and (30, 0), become the first three
		// children of path in that order, which the GetChild(0..2) lookup below relies on.
		foreach (var (x, z, i) in new[] { (0, 30, 1), (30, 30, 2), (30, 0, 3) }) At(Obj("waypoint" + i, true, path), x, z);
		// trafficCar1 to trafficCar4 sit at x = 10, 20, 30 and 40, with z = -20.
		gpm.trafficCars = Enumerable.Range(1, 4).Select(i => At(Obj("trafficCar" + i), 10 * i, -20)).ToArray();
		// Only the first two traffic cars get GameOver and MyWayPoint, and only the second has
		// reverse set.
		foreach (var (car, reverse) in new[] { (gpm.trafficCars[0], false), (gpm.trafficCars[1], true) }) {
			car.AddComponent<GameOver>().gpm = gpm;
			var way = car.AddComponent<MyWayPoint>();
			way.path = path;
			way.waypoints = Enumerable.Range(0, 3).Select(i => path.transform.GetChild(i).gameObject).ToArray();
			way.minDistance = 1;
			way.speed = 10;
			way.reverse = reverse;
		}

		gpm.pausePanel = Obj("pausePanel", false, canvas);
		gpm.levelFailPanel = Obj("levelFailPanel", false, canvas);
		gpm.rewardText = Label("rewardText", "Watch a Video to Skip this Level", gpm.levelFailPanel);
		gpm.skipBtns = new[] { Obj("skipBtn1", true, gpm.levelFailPanel), Obj("skipBtn2", true, gpm.levelFailPanel) };
		gpm.closeSkipBtn = Obj("closeSkipBtn", false, gpm.levelFailPanel);
		gpm.levelCompletePanel = Obj("levelCompletePanel", false, canvas);
		gpm.nextBtn = Obj("nextBtn", true, gpm.levelCompletePanel);
		gpm.confirmPanel = Obj("confirmPanel", false, canvas);
		gpm.rateUsPanel = Obj("rateUsPanel", false, canvas);
		gpm.playerCurrency = Label("playerCurrency", "0", canvas);
		gpm.popUpBox = Obj("popUpBox", false, canvas);
		gpm.popUpText1 = Label("popUpText1", "", gpm.popUpBox);
		gpm.popUpText2 = Label("popUpText2", "", gpm.popUpBox);
		gpm.objectiveBox = Obj("objectiveBox", false, canvas);
		gpm.objectiveText = Label("objectiveText", "", gpm.objectiveBox);
		gpm.hornSound = Sound("hornSound");
		gpm.crashSound = Sound("crashSound");
		gpm.dialogScript = Obj("hintPanel", true, canvas).AddComponent<DialogScript>();
		gpm.dialogScript.gpm = gpm;
		gpm.dialogScript.dialogText = Label("dialogText", "Follow the Road Signs!", gpm.dialogScript.gameObject);

		// All ten levels start hidden. startingPoint i sits at x = 100 i, so startingPoint3 is at
		// (300, 0, 0).
		lm.levels = Enumerable.Range(1, 10).Select(i => Obj("level" + i, false)).ToArray();
		lm.startingPoints = Enumerable.Range(1, 10).Select(i => At(Obj("startingPoint" + i), 100 * i, 0)).ToArray();
		lm.level5Arrows = Obj("level5Arrows", false);
		lm.level6Arrows = Obj("level6Arrows", false);
		lm.level7Arrows = Obj("level7Arrows", false);
		lm.level8Arrows = Obj("level8Arrows", false);
		lm.level9Arrows = Obj("level9Arrows", false);

		Obj("finish", tag: "Finish");
		At(Obj("LookAtMe"), -50, 50).AddComponent<LookAtMe>().gpm = gpm;
		// nextDestination is made first so stopZone can hold it, then hidden. An inactive object's
		// behaviours get no Start or Update until it is shown.
		var destination = Checkpoint("nextDestination", "End", gpm, -100, 400);
		Checkpoint("stopZone", "Timer", gpm, 50, 200).nextDestination = destination.gameObject;
		destination.gameObject.SetActive(false);
		Checkpoint("stopSign", "Stop", gpm, 0, 250);
		Checkpoint("yieldZone", "Yield", gpm, 50, 300);
		Checkpoint("middleLane", "Middle", gpm, 0, 100);
		Checkpoint("gameOverZone", "GameOver", gpm, 0, 500);

		var parking = Obj("parkingSpot").AddComponent<ParkingColliders>();
		parking.parkingSprite = Obj("parkingSprite", true, parking.gameObject);
		parking.parking = parking.parkingSprite.AddComponent<SpriteRenderer>();
		var police = Obj("policeCar");
		police.AddComponent<SirenScript>().siren = Enumerable.Range(1, 4).Select(i => Obj("siren" + i, true, police)).ToArray();
		var blinking = Obj("blinkingLight");
		blinking.AddComponent<Light>();
		blinking.AddComponent<Blinking>();
		var rider = Obj("riderNearDoor", tag: "RideOn").AddComponent<RiderNearDoor>();
		rider.gpm = gpm;
		rider.lm = lm;

		// Two layers: grass on the half nearer x = 0, road on the far half.
		var terrain = Obj("terrain").AddComponent<Terrain>();
		terrain.terrainData = new TerrainData { size = new Vector3(100, 0, 100) };
		// Indexed [z, x, layer]: both rows hold (1, 0) in column x = 0 and (0.2, 0.8) in column x
		// = 1, so with a size of 100 each column spans 50 units.
		terrain.terrainData.SetAlphamaps(0, 0, new float[,,] { { { 1, 0 }, { 0.2f, 0.8f } }, { { 1, 0 }, { 0.2f, 0.8f } } });
	}

	/// <summary>
	/// Creates a tagged, placed ObjectivePosition wired to gpm, and returns it so a caller can link
	/// it to another checkpoint.
	/// </summary>
	static ObjectivePosition Checkpoint(string name, string tag, GamePlayManager gpm, float x, float z)
	{
		var checkpoint = At(Obj(name, tag: tag), x, z).AddComponent<ObjectivePosition>();
		checkpoint.gpm = gpm;
		return checkpoint;
	}
}
