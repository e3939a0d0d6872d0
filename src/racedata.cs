using UnityEngine;

/// <summary>
/// Every per-race array is read at raceNumber, so each needs an entry for every race number in use.
/// </summary>
public class racedata : MonoBehaviour {
	public int numberOfRaces; // Number of races created in the game
	public string[] raceNames; // Name of the race
	public bool[] raceLocked; // Bool determining if the race is locked or not
	public int[] unlockAmount; // Currency needed to unlock the race

	public int[] firstPrize; // Currency prize when you win first
	public int[] secondPrize; // Currency prize when you place second
	public int[] thirdPrize; // Currency prize when you place third

	public int raceNumber; // Race number so it knows what race you are in

	public int[] raceLaps; // Number of laps per race
	public int[] lapLimit; // Maximum amount of laps per race
	public int[] raceRewards; // Currency gained after race is finished

	/// <summary>
	/// Unity applies this range to each element in the inspector.
	/// </summary>
	[Range(1,64)] // Minimum racer is 1, maximum is 64
	public int[] numberOfRacers; // Current amount of vehicles allowed in your race
	[Range(1,64)]
	public int[] racerLimit; // Maximum amount of vehicles allowed in your race

	public int vehicleNumber;

	public float bestTime;

	public int currency;
}
