using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race HUD texts that newPosition writes.
/// </summary>
public class ManagerReference : MonoBehaviour {
	public Text playerPositionText;
	public Text playerLapText;
	public Text[] positionText;
}
