using UnityEngine;

public class FinishLine : MonoBehaviour {
	// True while the race runs: set when the countdown ends, cleared when fuel runs out or the player is eliminated.
	public static bool running;
}
