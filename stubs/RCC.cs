// Stand-in for the car controller package, which is not here; it is not that package. It drives
// nothing: whether the car drifts and its nitro are the driver's input, set by the example or a test.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public bool drifting;
	public float NoS;

	public bool DriftVariables () {
		return drifting;
	}
}

public class RCC_UIController : MonoBehaviour {
	public bool pressing;
}

public class RCC_Camera : MonoBehaviour {
	public Transform playerCar;
}

public class RCC_Settings {
	public enum BehaviorType { Racing, Drift }
	public static RCC_Settings Instance = new RCC_Settings ();
	public BehaviorType behaviorType;
}
