/*
 * Tests of the race scene. Each test builds the race with Scenes.Race or StartRace, runs frames
 * and plays the physics by hand with Touch, Hit and Drive. It then checks the HUD, PlayerPrefs,
 * rigidbodies and the scene asked for. Times add up from the build, and StartRace leaves the race
 * 10.5 seconds in, past GO. PlayerPrefs persist between races built in one test, since only the
 * constructor clears them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest {
	[Fact]
	public void CountdownStartsTheDriftRaceWithCarsAtTheirSpawns () {
		PlayerPrefs.SetString ("Modes", "drift");
		PlayerPrefs.SetInt ("vehicleNum", 1);
		Race race = Scenes.Race ();
		Text countdown = race.manager.countdowntime;
		Scenes.Frames (0.2f);
		// At 0.2 s car 1, named by vehicleNum, is the only player car up. It sits at its spawn,
		// the camera follows it, and it is held kinematic through the countdown.
		Assert.True (race.player.activeSelf);
		Assert.False (race.players [0].activeSelf);
		Assert.Equal (-10f, race.player.transform.position.z);
		Assert.Same (race.player.transform, race.manager.CarCamera.GetComponent<RCC_Camera> ().playerCar);
		// Tag search goes in creation order, so index 3 is EnemySpawn 3 at (16,0,-25).
		Assert.Equal (GameObject.FindGameObjectsWithTag ("EnemySpwn") [3].transform.position, race.enemies [3].transform.position);
		Assert.Equal (RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
		Assert.True (race.player.GetComponent<Player> ().DriftBar.gameObject.activeSelf);
		Assert.True (race.player.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal ("4", countdown.text);

		// At 4.7 s the countdown reads 2 in yellow, and at 10.7 s it reads GO and the race runs.
		Scenes.Frames (4.5f);
		Assert.Equal ("2", countdown.text);
		Assert.Equal (Color.yellow, countdown.color);
		Assert.Equal ("CountDownTime", countdown.GetComponent<Animation> ().played);
		Assert.False (FinishLine.running);
		Scenes.Frames (6f);
		Assert.Equal ("GO...", countdown.text);
		Assert.True (FinishLine.running);
		Assert.True (race.manager.Pause.gameObject.activeSelf);
		Assert.False (race.player.GetComponent<Rigidbody> ().isKinematic);
		Scenes.Frames (1.1f);
		Assert.False (countdown.gameObject.activeSelf);

		// A second race in the same test keeps vehicleNum 1, and only the mode changes.
		race = StartRace ("racing");
		Assert.Equal (RCC_Settings.BehaviorType.Racing, RCC_Settings.Instance.behaviorType);
		Assert.False (race.player.GetComponent<Player> ().DriftBar.gameObject.activeSelf);
	}

	[Fact]
	public void PauseStopsTimersAndContinueRaces () {
		PlayerPrefs.SetString ("Modes", "racing");
		Race race = Scenes.Race ();
		Scenes.Frames (2f);
		race.manager.onPauseclick ();
		Assert.True (race.manager.PausePanel.activeSelf);
		// The pause comes at 2 s, and ten seconds of frames later the countdown still reads 3.
		Scenes.Frames (10f);
		Assert.Equal ("3", race.manager.countdowntime.text);
		// Continue is expected to set FinishLine.running at once, though GO comes only 9 s later.
		race.manager.onContinueClick ();
		Assert.True (FinishLine.running);
		Assert.False (race.manager.PausePanel.activeSelf);
		Scenes.Frames (9f);
		Assert.Equal ("GO...", race.manager.countdowntime.text);

		int ads = UnityAdsHelper.requests;
		race.manager.OnPauseHomeClick ();
		Assert.Equal ("mainScene", Application.levelAskedFor);
		Assert.Equal (ads + 1, UnityAdsHelper.requests);
		race.manager.onRestartClick ();
		Assert.Equal ("3", Application.levelAskedFor);
		race.manager.onNextLevelClick ();
		Assert.Equal ("4", Application.levelAskedFor);
		// Clearing the request and hiding Loading lets the home check see only onHomeclick's own
		// effects.
		Application.levelAskedFor = null;
		race.manager.Loading.gameObject.SetActive (false);
		race.manager.onHomeclick ();
		Assert.Equal ("mainScene", Application.levelAskedFor);
		Assert.True (race.manager.Loading.gameObject.activeSelf);
	}

	[Fact]
	public void PlayerMetersRunOutOfFuelCountDriftsAndShowNitro () {
		Race race = StartRace ();
		GameObject player = race.player;
		Player meters = player.GetComponent<Player> ();
		RCC_CarControllerV3 driver = player.GetComponent<RCC_CarControllerV3> ();
		driver.drifting = true;
		driver.NoS = 60f;
		Scenes.Frames (0.1f);
		Assert.True (meters.NOS.gameObject.activeSelf);
		driver.NoS = 30f;
		Scenes.Frames (0.1f);
		Assert.True (meters.NOS.gameObject.activeSelf);
		meters.NOS.GetComponent<RCC_UIController> ().pressing = true;
		// With the button held and nitro at 5, twelve seconds later the button is expected to be
		// hidden and released.
		driver.NoS = 5f;
		Scenes.Frames (12f);
		Assert.False (meters.NOS.gameObject.activeSelf);
		Assert.False (meters.NOS.GetComponent<RCC_UIController> ().pressing);

		Scenes.Touch (player, race.gas);
		// After the gas can and 7.5 s, one drift has been counted. Ten more seconds empty the
		// tank, which brings up the fuel panel, stops the race and makes the car kinematic again.
		Scenes.Frames (7.5f);
		Assert.Equal (1, meters.numberOfDrift);
		Assert.False (meters.FuelPanel.activeSelf);
		Scenes.Frames (10f);
		Assert.True (meters.FuelPanel.activeSelf);
		Assert.False (FinishLine.running);
		Assert.True (player.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void PickupsAndCollisions () {
		Race race = StartRace ();
		GameObject player = race.player;
		Image[] fuel = player.GetComponent<Player> ().Gas;
		Scenes.Frames (5f);
		Scenes.Touch (player, race.gas);
		Assert.False (race.gas.activeSelf);
		Assert.Equal (1f, fuel [0].fillAmount);
		Assert.Equal (1f, fuel [1].fillAmount);

		Scenes.Touch (player, race.coin);
		Assert.False (race.coin.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelEarning"));

		Scenes.Hit (player, race.hurdle);
		Assert.False (race.hurdle.activeSelf);
		Assert.True (player.GetComponent<Animator> ().enabled);
		Assert.NotEqual (RigidbodyConstraints.None, player.GetComponent<Rigidbody> ().constraints);
		Scenes.Frames (1.1f);
		Assert.Equal (RigidbodyConstraints.None, player.GetComponent<Rigidbody> ().constraints);
		Assert.False (player.GetComponent<Animator> ().enabled);
		// The player, never driven, is expected at the hurdle's (0,0,50) after the hit.
		Assert.Equal (race.hurdle.transform.position, player.transform.position);

		// The hit is expected to make enemy 0 dynamic and push it along +z.
		Scenes.Hit (player, race.enemies [0]);
		Rigidbody enemy = race.enemies [0].GetComponent<Rigidbody> ();
		Assert.False (enemy.isKinematic);
		Assert.True (enemy.velocity.z > 0f);
	}

	[Fact]
	public void PositionAndStandingsFollowTheRacers () {
		Race race = StartRace ();
		foreach (GameObject enemy in race.enemies) {
			Scenes.Drive (enemy, 1f);
		}
		Scenes.Frames (0.2f);
		// Every enemy has passed checkpoint 0 while the player waits at its spawn, so the player
		// is last of five.
		Assert.Equal ("Position: 5", race.positions.position.text);
		Assert.Equal ("5/5", race.hud.playerPositionText.text);
		Assert.Equal ("5   You", race.hud.positionText [4].text);
		Scenes.Drive (race.player, 1f);
		Scenes.Drive (race.player, 0.5f);
		Scenes.Frames (0.2f);
		// The player passes checkpoint 0 and goes halfway on, to (50,0,100). That leaves it 50
		// from checkpoint 1 against the enemies' 100, so it is first.
		Assert.Equal ("Position: 1", race.positions.position.text);
		Assert.Equal ("1/5", race.hud.playerPositionText.text);
		Assert.Equal ("1   You", race.hud.positionText [0].text);

		race = Scenes.Race ();
		race.positions.carObjects = new [] { race.player, race.enemies [0], race.enemies [1], race.enemies [2] };
		Scenes.Frames (0.2f);
		// At the spawns, the player's 110 to checkpoint 0 beats enemy 0's 110.07, enemy 1's 115.28
		// and enemy 2's 120.60.
		Assert.Equal ("Position: 1", race.positions.position.text);
	}

	[Fact]
	public void FencesTakeTheOldFencesPlaces () {
		Race race = StartRace ();
		for (int i = 0; i < race.oldFences.Length; i++) {
			Transform old = race.oldFences [i].transform, fence = race.newFences [i].transform;
			Assert.Equal (old.position, fence.position);
			Assert.Equal (old.rotation, fence.rotation);
			Assert.Equal (old.localScale, fence.localScale);
		}
	}

	/// <summary>
	/// Each car drives four full legs, passing every checkpoint and ending on the lap line. An
	/// eliminated car is moved but meets no trigger.
	/// </summary>
	static void Lap (params GameObject[] cars) {
		foreach (GameObject car in cars) {
			for (int checkPoint = 0; checkPoint < 4; checkPoint++) {
				Scenes.Drive (car, 1f);
			}
		}
	}

	[Fact]
	public void EliminationTakesTheLastCarAfterLapTwoAndPaysTheWinner () {
		Race race = StartRace ();
		GameObject[] all = { race.player, race.enemies [0], race.enemies [1], race.enemies [2], race.enemies [3] };
		Lap (all);
		Assert.Equal ("Lap Number1", race.lapLine.LapNumberText.text);
		Assert.True (race.lapLine.LapNumberText.gameObject.activeSelf);
		Scenes.Frames (2.1f);
		Assert.False (race.lapLine.LapNumberText.gameObject.activeSelf);
		Assert.False (race.lapLine.Position.gameObject.activeSelf);
		// Enemy 3 finishes lap 2 last and is expected to be taken out.
		Lap (all);
		Assert.False (race.enemies [3].activeSelf);
		Assert.Equal (2, race.lapLine.CurrentLap);
		Lap (all);
		Lap (all);
		Assert.False (race.lapLine.WinnerPanel.activeSelf);
		// The player's fifth crossing wins. It brings up the winner panel and pays 1000 into
		// LevelEarning and into the key named by the mode, drift.
		Lap (race.player);
		Assert.True (race.lapLine.WinnerPanel.activeSelf);
		Assert.True (race.enemies [0].activeSelf);
		Assert.Equal (1000, PlayerPrefs.GetInt ("LevelEarning"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("drift"));
		// After the win, enemy 0's crossing is expected to eliminate it, with no panel and no
		// further pay.
		Lap (race.player, race.enemies [0], race.player);
		Assert.True (race.player.activeSelf);
		Assert.False (race.enemies [0].activeSelf);
		Assert.False (race.lapLine.eliminationPanel.activeSelf);
		Assert.Equal (1000, PlayerPrefs.GetInt ("LevelEarning"));

		race = StartRace ();
		int ads = UnityAdsHelper.requests;
		// In the second race the enemies finish lap 2 before the player. The player is taken out
		// last, which stops the race and requests one ad.
		Lap (race.player, race.enemies [0], race.enemies [1], race.enemies [2], race.enemies [3]);
		Lap (race.enemies);
		Lap (race.player);
		Assert.False (race.player.activeSelf);
		Assert.True (race.lapLine.eliminationPanel.activeSelf);
		Assert.False (FinishLine.running);
		Assert.Equal (ads + 1, UnityAdsHelper.requests);
	}
}
