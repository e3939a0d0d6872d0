using UnityEngine;
using UnityEngine.UI;
using System.Linq;

[System.Serializable]

public class RacerInfo
{
	public string racerName;  // Racer's name
	public GameObject racer; // Racer's actual object
	public bool finishedRace; // Bool that turns true if the racer has finished the race

	public int position = 1; // Starting position of racer
	public int lap = 1; // Starting lap of racer

	public int finalStanding; // When racer finishes this becomes there standing
	public float finishTime; // Time that the racer finishes

	public Transform currentWaypoint; // Waypoint that the racer has reached
	public int nextWP; // Next waypoint
	public float checkpointDistance; // Distance until next checkpoint

	public float positionScore; // How many waypoints the racer has gone through
	public float distanceScore; // How close the racer is to the next waypoint

	public float totalScore; // positionScore + distanceScore
}


/// <summary>
/// Scores racers by waypoints passed minus a penalty for distance to the current waypoint.
/// racerInfo[0] is the player.
/// </summary>
public class newPosition : MonoBehaviour {

	public GameObject[] carObjects; // All the racers on the track
	public racedata raceData; // Field that pulls the racedata script
	public RacerInfo[] racerInfo; // Array that pulls all the stats for the RacerInfo

	public GameObject[] PlayerCar;
	public Cars[] allCars;
	public Cars[] carOrder;

	public Text position;


	int playerCar; // number that represents the vehicle a player is using
	FinishLine finish; // Field pulling the FinishLine script
	public ManagerReference managerReference;

	int[] toSort;
	float[] toSort2;


	public void Start () {
		finish = new FinishLine (); // Storing the addresss of the FinishLine class into a field so it can access it
		playerCar = 0; // Setting playerCar = 0. This is neccesary to spawn player vehicle into race
		carObjects [0] = PlayerCar [playerCar]; // Spawning player vehicle
		toSort = new int[raceData.numberOfRacers [raceData.raceNumber]];
		toSort2 = new float[raceData.numberOfRacers [raceData.raceNumber]];
	}


	public void Update () { // Checks per frame
		calculatePosition ();
		// Shown as position over the current race's racer count.
		managerReference.playerPositionText.text = racerInfo [0].position.ToString() + "/" + raceData.numberOfRacers [raceData.raceNumber].ToString();  // displays the player's position
		managerReference.playerLapText.text = "Lap     " + racerInfo [0].lap.ToString() + " / " + raceData.raceLaps [raceData.raceNumber].ToString (); // displays the player's lap count
	}


	void calculatePosition(){ // Function that scores every racer and writes the position list
		for (int i = 0; i < racerInfo.Length; i++) { // calculates score until checkpoints
			Cars progress = racerInfo [i].racer.GetComponent<Cars> ();
			racerInfo [i].positionScore = progress.totalCheckPointPassed;
			racerInfo [i].currentWaypoint = progress.GetNextCheckPoint ();
			racerInfo [i].checkpointDistance = Vector3.Distance (racerInfo [i].racer.transform.position, racerInfo [i].currentWaypoint.position);
			// Distance is scaled by 500 and squared as a penalty: 250 units gives -0.25, and 1000
			// units gives -4.
			float distanceScore = racerInfo [i].checkpointDistance / 500f;
			racerInfo [i].distanceScore = -(distanceScore * distanceScore);
			racerInfo [i].totalScore = racerInfo [i].positionScore + racerInfo [i].distanceScore;

			// toSort, toSort2 and racerInfo each need at least numberOfRacers[raceNumber] entries
			// for the current race.
			for (int j = 0; j < raceData.numberOfRacers [raceData.raceNumber]; j++) {
				toSort [j] = racerInfo [j].position;
			}
			// Inline method with linq sorting
			foreach (int number in toSort.OrderBy(sorted => sorted)) {
				if (racerInfo [i].position == number) {
					// Positions are 1-based, and each must lie between 1 and the number of
					// positionText slots.
					managerReference.positionText [number - 1].text = number + "   " + racerInfo [i].racerName;
				}
			}
		}

		for (int j = 0; j < raceData.numberOfRacers[raceData.raceNumber]; j++) {
			toSort2 [j] = racerInfo [j].totalScore;
		}
		// Highest score first: each racer's position is its rank, from 1.
		int rank = 1;
		foreach (int j in Enumerable.Range (0, toSort2.Length).OrderByDescending (racer => toSort2 [racer])) {
			racerInfo [j].position = rank++;
		}
	}


	Cars[] resizeArray(){ // returns the car order without its last entry
		// An empty carOrder gives a size of -1, and creating the array then throws
		// OverflowException.
		Cars[] newResult = new Cars[carOrder.Length - 1];
		for (int x = 0; x < newResult.Length; x++) {
			newResult[x] = carOrder[x];
		}
		return newResult;
	}
}
