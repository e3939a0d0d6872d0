using UnityEngine;

/// <summary>
/// A car's progress along the track: the checkpoints passed in order, the distance to the one it
/// heads for, and the laps counted by the lap line.
/// </summary>
public class Cars : MonoBehaviour {
	public Transform[] checkPoints;
	public int totalCheckPointPassed;
	public float distance;
	public int currentLap;

	void Update () {
		distance = GetCarDistance ();
	}

	public Transform GetNextCheckPoint () {
		return checkPoints [totalCheckPointPassed % checkPoints.Length];
	}

	public float GetCarDistance () {
		return Vector3.Distance (transform.position, GetNextCheckPoint ().position);
	}

	void OnTriggerEnter (Collider other) {
		if (other.transform == GetNextCheckPoint ()) {
			totalCheckPointPassed++;
		}
	}
}
