/*
 * Runs one scripted play-through in order. Each step calls a game handler directly, as a button
 * click would. Scenes.Frames then lets simulated time pass in 0.1-second frames, so Start, Update,
 * Invoke timers and coroutines run, and Scenes.Show prints the screen. Each Scenes builder begins
 * a new scene, so the garage, race and test garage share only PlayerPrefs. That is why "Modes" is
 * saved before the race is built, and why what the race saves is still there for the second
 * garage.
 */
using UnityEngine;

/// <summary>
/// Goes once through the garage, a drift race, back to the garage and the test garage, printing the screen after each step.
/// </summary>
public static class Program {
	public static void Main () {
		VehicleManager garage = Scenes.Garage ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Garage");
		garage.NextVehicle ();
		// ButtonsOnVehicleChange is what sets the Buy and Select buttons for the car now shown, as
		// GarageTests checks, so it follows every browse here.
		garage.ButtonsOnVehicleChange ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Garage: Next");
		garage.OnBuyClick ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Garage: Buy with no earnings");
		garage.PreviousVehicle ();
		garage.ButtonsOnVehicleChange ();
		garage.OnSelectClick ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Garage: Previous, Select");

		// What the ModeSelection scene saves.
		PlayerPrefs.SetString ("Modes", "drift");
		Race race = Scenes.Race ();
		GameObject player = race.player;
		RCC_CarControllerV3 driver = player.GetComponent<RCC_CarControllerV3> ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Race (drift)");
		for (int tick = 0; tick < 4; tick++) {
			Scenes.Frames (tick == 0 ? 1.5f : 3f);
			Scenes.Show ("Countdown");
		}
		Scenes.Frames (1f);
		Scenes.Show ("One second later");

		driver.drifting = true;
		driver.NoS = 60f;
		for (int second = 1; second <= 4; second++) {
			foreach (GameObject enemy in race.enemies) {
				Scenes.Drive (enemy, 0.4f);
			}
			// The player's part grows 0.3, 0.6, 0.9, 1.2. From (0, 0, -10) toward checkpoint 0 at
			// (0, 0, 100) it reaches z 23, then 69.2, then 96.92, then arrives and passes that
			// checkpoint. The enemies' part of 0.4 never arrives.
			Scenes.Drive (player, second * 0.3f);
			Scenes.Frames (1f);
			Scenes.Show ("Driving, drifting with nitro, second " + second);
		}
		Scenes.Touch (player, race.gas);
		Scenes.Touch (player, race.coin);
		Scenes.Hit (player, race.hurdle);
		Scenes.Frames (1.1f);
		Scenes.Show ("Gas and coin picked up, a hurdle hit");
		race.manager.onPauseclick ();
		Scenes.Frames (2f);
		Scenes.Show ("Pause, two seconds");
		race.manager.onContinueClick ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Continue");

		// Each round, every car still in the race drives a lap, the player first.
		GameObject[] racers = { player, race.enemies [0], race.enemies [1], race.enemies [2], race.enemies [3] };
		// Ends once the winner panel is up or the player has been eliminated (made inactive). Cars
		// already out are still moved by Drive but meet no trigger, because Touch skips inactive
		// objects.
		for (int round = 1; !race.lapLine.WinnerPanel.activeSelf && player.activeSelf; round++) {
			foreach (GameObject car in racers) {
				for (int checkPoint = 0; checkPoint < 4; checkPoint++) {
					Scenes.Drive (car, 1f);
				}
			}
			Scenes.Frames (0.5f);
			Scenes.Show ("Lap round " + round + ", cars still racing: " + System.Array.FindAll (racers, car => car.activeSelf).Length);
			Scenes.Frames (2f);
			Scenes.Show ("Two seconds later");
		}
		// The winner drives on over the line once more.
		for (int checkPoint = 0; checkPoint < 4; checkPoint++) {
			Scenes.Drive (player, 1f);
		}
		Scenes.Show ("Winner drives one more lap");
		race.manager.onHomeclick ();
		Scenes.Show ("Home");

		garage = Scenes.Garage ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Garage again");
		garage.NextVehicle ();
		garage.ButtonsOnVehicleChange ();
		garage.OnBuyClick ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Garage: Next, Buy");

		TestManager testGarage = Scenes.TestGarage ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Test garage");
		for (int car = 1; car <= 2; car++) {
			testGarage.OnClickNext ();
			testGarage.ButtonsOnVehicleChange ();
			Scenes.Frames (1.1f);
			Scenes.Show ("Test garage: Next");
		}
		testGarage.OnBuyClick ();
		Scenes.Frames (0.1f);
		Scenes.Show ("Test garage: Buy");
	}
}
