/*
 * Holds the shared setup and the garage tests. xUnit builds a fresh SceneTest for each test, so
 * each test starts with empty PlayerPrefs and FinishLine.running false. StartRace saves the mode
 * and car 1 before building the race, then runs 10.5 seconds of frames. The garage tests click
 * through VehicleManager and TestManager and check the buttons, the saved prefs and the scene
 * asked for.
 */
using UnityEngine;
using Xunit;

// The game keeps its state in statics (PlayerPrefs, Time, the race flags), so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class SceneTest {
	public SceneTest () {
		PlayerPrefs.DeleteAll ();
		FinishLine.running = false;
	}

	// Builds the race with the player in car 1 and runs it past the countdown's GO.
	protected static Race StartRace (string mode = "drift") {
		PlayerPrefs.SetString ("Modes", mode);
		PlayerPrefs.SetInt ("vehicleNum", 1);
		Race race = Scenes.Race ();
		Scenes.Frames (10.5f);
		return race;
	}
}

public class GarageTests : SceneTest {
	[Fact]
	public void VehicleManagerBrowsesBuysSelectsAndGainsEnergyOnQuit () {
		VehicleManager garage = Scenes.Garage ();
		Engine.Frame (0.1f);
		garage.NextVehicle ();
		garage.ButtonsOnVehicleChange ();
		Assert.True (garage.BuyVehicle.gameObject.activeSelf);
		Assert.False (garage.SelectVehicle.gameObject.activeSelf);
		garage.OnBuyClick ();
		// With nothing earned, the buy is expected to unlock nothing.
		Assert.Equal (0, PlayerPrefs.GetInt ("ActiveVehicles"));

		garage.NextVehicle ();
		garage.NextVehicle ();
		garage.ButtonsOnVehicleChange ();
		Assert.True (garage.vehicles [2].activeSelf);
		Assert.False (garage.BuyVehicle.gameObject.activeSelf);
		Assert.True (garage.LockOnVehicles.gameObject.activeSelf);

		garage.PreviousVehicle ();
		// Starting from 250, the buy leaves "50 $", so car 1 is expected to cost 200.
		PlayerPrefs.SetInt ("LevelEarning", 250);
		garage.OnBuyClick ();
		Engine.Frame (0.1f);
		Assert.Equal ("50 $", garage.earningCount.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("ActiveVehicles"));
		garage.OnSelectClick ();
		Assert.Equal (1, PlayerPrefs.GetInt ("vehicleNum"));
		Assert.Equal ("ModeSelection", Application.levelAskedFor);

		// Quitting is expected to add 10 energy once, turning 115 into 125, and a second quit
		// leaves it there.
		PlayerPrefs.SetInt ("Energy", 115);
		garage.gameObject.SendMessage ("OnApplicationQuit");
		Assert.Equal (125, PlayerPrefs.GetInt ("Energy"));
		garage.gameObject.SendMessage ("OnApplicationQuit");
		Assert.Equal (125, PlayerPrefs.GetInt ("Energy"));
	}

	[Fact]
	public void TestManagerBrowsesPricesBuysAndSelects () {
		PlayerPrefs.SetInt ("LevelEarning", 6000);
		TestManager garage = Scenes.TestGarage ();
		Engine.Frame (0.1f);
		Assert.Equal ("6000 $", garage.TotalEarning.text);
		garage.OnClickNext ();
		garage.OnClickNext ();
		Assert.Equal (1, garage.CurrentVehCount);
		Assert.Equal ("5000 $", garage.CarPrice.text);
		Scenes.Frames (1.1f);
		// A precision of 1 means one decimal place, so the turntable is expected to face 290
		// degrees.
		Assert.Equal (290f, garage.VehicleParent.transform.localEulerAngles.y, 1);
		garage.OnClickPrevious ();
		Scenes.Frames (1.1f);
		garage.OnClickNext ();
		Scenes.Frames (1.1f);
		Assert.Equal ("5000 $", garage.CarPrice.text);

		garage.ButtonsOnVehicleChange ();
		Assert.True (garage.BuyVehicle.gameObject.activeSelf);
		garage.OnBuyClick ();
		// The 6000 earned, less the 5000 price, leaves 1000.
		Assert.Equal (1000, PlayerPrefs.GetInt ("LevelEarning"));
		Assert.True (garage.SelectVehicle.gameObject.activeSelf);
		garage.OnSelectClick ();
		Assert.Equal (1, PlayerPrefs.GetInt ("vehicleNum"));
		Assert.Equal ("ModeSelection", Application.levelAskedFor);

		garage.OnClickNext ();
		garage.ButtonsOnVehicleChange ();
		// 1000 cannot buy the next car, so the no-money panel shows, and GotNoMoney closes it.
		garage.OnBuyClick ();
		Assert.True (garage.FailedPanel.activeSelf);
		garage.GotNoMoney ();
		Assert.False (garage.FailedPanel.activeSelf);
		garage.onClickBack ();
		Assert.Equal ("mainScene", Application.levelAskedFor);
		Assert.True (garage.Loading.activeSelf);
	}
}
