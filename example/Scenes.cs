/*
 * Builds each scene the runs use and drives it from outside. Garage, TestGarage and Race each
 * start with Engine.NewScene, which drops the previous scene. They then make objects through Make,
 * attach the game's components and fill their public fields with the other objects, keeping
 * handles for callers. A component on an active object gets Awake as soon as it is added, before
 * its fields are filled, while Start waits for the first Engine.Frame, so callers run a frame
 * before clicking. Frames advances time, Touch and Hit deliver contacts by SendMessage, Drive
 * moves a car toward its checkpoint and Show prints the active interface.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race scene's parts that a run drives or looks at.
/// </summary>
public class Race {
	public SceneManager manager;
	public GameObject[] players = new GameObject [Scenes.CarCount];
	public GameObject[] enemies = new GameObject [4];
	public Transform[] checkPoints = new Transform [4];
	public elimination lapLine;
	public PositionManager positions;
	public ManagerReference hud;
	public GameObject gas, coin, hurdle;
	public GameObject[] oldFences = new GameObject [2], newFences = new GameObject [2];

	/// <summary>
	/// Read on each access, so changing vehicleNum after the race is built gives another car, and a
	/// value outside 0 to 2 throws IndexOutOfRangeException.
	/// </summary>
	public GameObject player { get { return players [PlayerPrefs.GetInt ("vehicleNum")]; } }
}

/// <summary>
/// Plays Unity's part: builds each scene from the game's own classes, wired as the inspector would
/// wire them, runs frames and delivers triggers and collisions. Clicks call the handler that the
/// button's onClick names.
/// </summary>
public static class Scenes {
	public const int CarCount = 3;

	/// <summary>
	/// Every object gets a Collider, so Touch can hand any of them to a trigger handler. An object
	/// made inactive gets no Awake until it is activated.
	/// </summary>
	static GameObject Make (string name, bool active = true, string tag = "Untagged") {
		GameObject made = new GameObject (name);
		made.tag = tag;
		made.SetActive (active);
		made.AddComponent<Collider> ();
		return made;
	}

	/// <summary>
	/// T is added after SetActive, so on an active object its Awake runs here, before the caller
	/// fills its fields.
	/// </summary>
	static T Make<T> (string name, bool active = true) where T : Component, new() {
		return Make (name, active).AddComponent<T> ();
	}

	// A panel is an image that covers the screen.
	static GameObject Panel (string name) {
		return Make<Image> (name, false).gameObject;
	}

	public static VehicleManager Garage () {
		Engine.NewScene ();
		VehicleManager garage = Make<VehicleManager> ("Garage");
		garage.vehicles = new GameObject [CarCount];
		garage.vehicleStats = new Image [CarCount];
		for (int i = 0; i < CarCount; i++) {
			garage.vehicles [i] = Make ("Car " + i, i == 0);
			garage.vehicleStats [i] = Make<Image> ("Stats " + i, i == 0);
		}
		garage.SelectVehicle = Make<Button> ("Select");
		garage.CarPrice = Make<Text> ("Price", false);
		garage.PriceSpan = Make<Image> ("PriceSpan");
		garage.BuyVehicle = Make<Button> ("Buy");
		garage.earningCount = Make<Text> ("Earnings");
		garage.LockOnVehicles = Make<Image> ("Lock");
		garage.Loading = Panel ("Loading");
		return garage;
	}

	public static TestManager TestGarage () {
		Engine.NewScene ();
		TestManager garage = Make<TestManager> ("TestGarage");
		garage.VehicleParent = Make ("Turntable");
		garage.vehicles = new GameObject [CarCount];
		garage.vehicleStats = new Image [CarCount];
		for (int i = 0; i < CarCount; i++) {
			garage.vehicles [i] = Make ("Car " + i);
			garage.vehicleStats [i] = Make<Image> ("Stats " + i, i == 0);
		}
		garage.SelectVehicle = Make<Button> ("Select");
		garage.BuyVehicle = Make<Button> ("Buy");
		garage.LockOnVehicles = Make<Image> ("Lock");
		garage.TotalEarning = Make<Text> ("Earnings");
		garage.CarPrice = Make<Text> ("Price");
		garage.PriceSpan = Make<Image> ("PriceSpan", false);
		garage.FailedPanel = Panel ("NoMoneyPanel");
		garage.Loading = Panel ("Loading");
		return garage;
	}

	// The race is level 3 of the build; "Modes" and "vehicleNum" must be saved before it is made.
	public static Race Race () {
		Engine.NewScene ();
		// The restart and next-level handlers build on loadedLevel 3; RaceTests expects them to
		// ask for "3" and "4".
		Application.loadedLevel = 3;
		Race race = new Race ();

		// The track: four checkpoints round a square; the last is the lap line.
		for (int i = 0; i < 4; i++) {
			race.checkPoints [i] = Make ("CheckPoint " + i).transform;
			// The four values of i give (0,0,100), (100,0,100), (100,0,0) and (0,0,0). These form
			// a 100-unit square whose last corner, the lap line, is the origin.
			race.checkPoints [i].position = new Vector3 (i == 1 || i == 2 ? 100f : 0f, 0f, i < 2 ? 100f : 0f);
		}
		Make ("PlayerSpawn", true, "PlayerSpwn").transform.position = new Vector3 (0f, 0f, -10f);
		for (int i = 0; i < race.enemies.Length; i++) {
			// Enemy spawns 0 to 3 land at (4,0,-10), (8,0,-15), (12,0,-20) and (16,0,-25), beside
			// the player spawn at (0,0,-10).
			Make ("EnemySpawn " + i, true, "EnemySpwn").transform.position = new Vector3 (4f * (i + 1), 0f, -10f - 5f * i);
		}
		race.gas = Make ("GasCan", true, "Gas");
		race.coin = Make ("Coin", true, "coin");
		race.hurdle = Make ("Hurdle", true, "hurdles");
		race.hurdle.transform.position = new Vector3 (0f, 0f, 50f);

		// The HUD.
		Text countdown = Make<Text> ("Countdown");
		countdown.gameObject.AddComponent<Animation> ();
		Button nos = Make<Button> ("NOS", false);
		nos.gameObject.AddComponent<RCC_UIController> ();
		Image[] fuel = new Image [4];
		for (int i = 0; i < fuel.Length; i++) {
			fuel [i] = Make<Image> ("Fuel " + i);
		}
		Image driftBar = Make<Image> ("DriftBar", false);
		driftBar.fillAmount = 0f;
		Text driftScore = Make<Text> ("DriftScore");
		GameObject fuelPanel = Panel ("FuelPanel");

		// Every player car starts inactive with its own Player meters, all pointing at the same
		// HUD objects. RaceTests expects the race to activate the one that vehicleNum names.
		for (int i = 0; i < CarCount; i++) {
			GameObject car = race.players [i] = Make ("Player " + i, false, "MyCar");
			car.AddComponent<Rigidbody> ();
			car.AddComponent<Animator> ().enabled = false;
			car.AddComponent<RCC_CarControllerV3> ();
			car.AddComponent<Cars> ().checkPoints = race.checkPoints;
			Player meters = car.AddComponent<Player> ();
			meters.NOS = nos;
			meters.Gas = fuel;
			meters.DriftBar = driftBar;
			meters.DriftScore = driftScore;
			meters.FuelPanel = fuelPanel;
		}
		for (int i = 0; i < race.enemies.Length; i++) {
			GameObject car = race.enemies [i] = Make ("Enemy " + i, false, "Enemy");
			car.AddComponent<Rigidbody> ().isKinematic = true;
			car.AddComponent<Cars> ().checkPoints = race.checkPoints;
		}
		// Slot 0 holds players[0] whatever vehicleNum is. Each component given this list is also
		// given all of race.players.
		GameObject[] racers = { race.players [0], race.enemies [0], race.enemies [1], race.enemies [2], race.enemies [3] };

		GameObject camera = Make ("Camera");
		camera.AddComponent<RCC_Camera> ();
		SceneManager manager = race.manager = Make<SceneManager> ("SceneManager");
		manager.PlayerVehicles = race.players;
		manager.EnemyVehicles = race.enemies;
		manager.PausePanel = Panel ("PausePanel");
		manager.CarCamera = camera;
		manager.ScoreBoard = Panel ("ScoreBoard");
		manager.FinishPoint = race.checkPoints [3].gameObject;
		manager.Levels = Make ("Level", false);
		manager.Loading = Make<Image> ("Loading", false);
		manager.count = countdown.gameObject;
		manager.countdowntime = countdown;
		manager.Pause = Make<Button> ("Pause", false);

		race.positions = Make<PositionManager> ("PositionManager");
		// Each component gets its own shallow copy, so one that changes or reorders its array
		// leaves racers and the others as they are.
		race.positions.carObjects = (GameObject[])racers.Clone ();
		race.positions.PlayerCar = race.players;
		race.positions.position = Make<Text> ("Position");

		// The elimination script sits on checkpoint 3, so a Drive that reaches the lap line also
		// sends the car's collider to it.
		race.lapLine = race.checkPoints [3].gameObject.AddComponent<elimination> ();
		race.lapLine.Vehicles = (GameObject[])racers.Clone ();
		race.lapLine.PlayerVehicles = race.players;
		race.lapLine.LapNumberText = Make<Text> ("LapNumber", false);
		race.lapLine.Position = Make<Text> ("LapPosition", false);
		race.lapLine.eliminationPanel = Panel ("EliminationPanel");
		race.lapLine.WinnerPanel = Panel ("WinnerPanel");

		racedata data = Make<racedata> ("RaceData");
		data.numberOfRacers = new [] { racers.Length };
		data.raceLaps = new [] { 4 };
		race.hud = Make<ManagerReference> ("HUD");
		race.hud.playerPositionText = Make<Text> ("PlayerPosition");
		race.hud.playerLapText = Make<Text> ("PlayerLap");
		race.hud.positionText = new Text [racers.Length];
		newPosition standings = Make<newPosition> ("Standings");
		standings.raceData = data;
		standings.managerReference = race.hud;
		standings.PlayerCar = race.players;
		standings.carObjects = (GameObject[])racers.Clone ();
		standings.racerInfo = new RacerInfo [racers.Length];
		for (int i = 0; i < racers.Length; i++) {
			race.hud.positionText [i] = Make<Text> ("Standing " + (i + 1));
			// Names run You, then Enemy 0 to Enemy 3. Slot 0's racer is race.player read now, so
			// vehicleNum must already be saved.
			standings.racerInfo [i] = new RacerInfo { racerName = i == 0 ? "You" : "Enemy " + (i - 1), racer = i == 0 ? race.player : racers [i] };
		}

		for (int i = 0; i < race.oldFences.Length; i++) {
			race.oldFences [i] = Make ("OldFence " + i, true, "oldFence");
			// The old fences stand at (-5,0,0) and (-5,0,30), turned 90 degrees about Y and
			// stretched to (1,2,10). The new fences keep the default transform, which
			// FencesTakeTheOldFencesPlaces expects setfence to overwrite.
			race.oldFences [i].transform.position = new Vector3 (-5f, 0f, 30f * i);
			race.oldFences [i].transform.rotation = Quaternion.Euler (new Vector3 (0f, 90f, 0f));
			race.oldFences [i].transform.localScale = new Vector3 (1f, 2f, 10f);
			race.newFences [i] = Make ("NewFence " + i, true, "NewFence");
		}
		Make<setfence> ("Fences");
		return race;
	}

	public static void Frames (float seconds) {
		// Runs the given seconds in 0.1-second frames, and the 0.01 slack absorbs float drift in
		// t. For example, 0.1 gives one frame, 1.5 gives 15, and 0 or less gives none.
		for (float t = 0f; t < seconds - 0.01f; t += 0.1f) {
			Engine.Frame (0.1f);
		}
	}

	// The physics' part: each of the two meets the other's trigger, if both are active.
	public static void Touch (GameObject a, GameObject b) {
		// If either object is inactive nothing happens, so collected pickups and eliminated cars
		// meet no trigger. The handlers of a run before those of b.
		if (a.activeSelf && b.activeSelf) {
			a.SendMessage ("OnTriggerEnter", b.GetComponent<Collider> ());
			b.SendMessage ("OnTriggerEnter", a.GetComponent<Collider> ());
		}
	}

	public static void Hit (GameObject a, GameObject b) {
		// Unlike Touch, there is no active check, and each side's Collision names the other
		// object.
		a.SendMessage ("OnCollisionEnter", new Collision (b));
		b.SendMessage ("OnCollisionEnter", new Collision (a));
	}

	// Moves the car that part of the way to the checkpoint it heads for; all the way meets its trigger.
	public static void Drive (GameObject car, float part) {
		// The car's Cars component picks the checkpoint from how many it has passed. Part is
		// capped at 1, and only a part of 1 or more triggers the checkpoint. From (0,0,-10), a
		// part of 0.5 toward (0,0,100) reaches (0,0,45). An inactive car is still moved.
		Transform next = car.GetComponent<Cars> ().GetNextCheckPoint ();
		car.transform.position = car.transform.position + (next.position - car.transform.position) * Math.Min (part, 1f);
		if (part >= 1f) {
			Touch (car, next.gameObject);
		}
	}

	/// <summary>Prints what the screen shows: its texts, the panels, bars and buttons that are up, and the scene asked for.</summary>
	public static void Show (string step) {
		Console.WriteLine ("-- " + step);
		string texts = "", up = "";
		// FindObjectsOfType gives only components on active objects, in creation order, and empty
		// texts are left out.
		foreach (Text t in GameObject.FindObjectsOfType<Text> ()) {
			if (t.text != "") {
				texts += "  " + t.gameObject.name + " [" + t.text + "]";
			}
		}
		foreach (Image i in GameObject.FindObjectsOfType<Image> ()) {
			// Only a fill below 1 is printed, with two decimals, so the empty drift bar shows as
			// DriftBar 0.00.
			up += "  " + i.gameObject.name + (i.fillAmount < 1f ? " " + i.fillAmount.ToString ("0.00") : "");
		}
		foreach (Button b in GameObject.FindObjectsOfType<Button> ()) {
			up += "  " + b.gameObject.name;
		}
		Console.WriteLine ("   texts:" + texts);
		Console.WriteLine ("   up:" + up);
		if (Application.levelAskedFor != null) {
			Console.WriteLine ("   scene asked for: " + Application.levelAskedFor);
		}
	}
}
