/*
 * Runs the player car's race-time gauges and pickups. While FinishLine.running is set, each frame
 * fills the drift bar, drains the gas gauges in order and shows or hides the NOS button from the
 * controller's NoS value; otherwise the body is made kinematic so the car holds still. A hurdle
 * hit freezes the car until DefaultConstraint moves it to the hurdle's transform one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
    public Button NOS;
    public Image[] Gas;
    public Image DriftBar;
    public int numberOfDrift;
	/// <summary>
	/// These statics are reset in Start because static values outlive a scene reload.
	/// </summary>
	public static int TakeDownCounts;
	public static bool powerBoost;
	public Text DriftScore;
	public GameObject FuelPanel;
	public RCC_CarControllerV3 rcc;
	public bool myGear;
	private float BoostTime;
	/// <summary>
	/// Index of the gauge now draining; gauges before it are already empty, and reaching Gas.Length
	/// means no fuel is left.
	/// </summary>
	private int CurrentGasIndex;
	private Transform position;
	// Use this for initialization
	void Start () 
	{
		CurrentGasIndex = 0;
	    rcc = gameObject.GetComponent<RCC_CarControllerV3>();
		powerBoost = false;
		BoostTime = 0;
		TakeDownCounts = 0;
		myGear = false;
		if (SceneManager.drift) 
		{
			DriftBar.gameObject.SetActive (true);
		}
	}

	
	void Update () 
	{
		if (FinishLine.running)
		{
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;

		// gauges .
		if (gameObject.GetComponent<RCC_CarControllerV3>().DriftVariables())
		{
			// At 0.0515 per second the bar fills after about 19.4 seconds of drifting; fillAmount
			// is clamped to 1, so the equality test below is reached exactly.
			DriftBar.fillAmount += 0.0515f * Time.deltaTime;
		
			if(DriftBar.fillAmount == 1f )
			{
				numberOfDrift++;
				DriftBar.fillAmount = 0f;
			}
		}

		//Gas Bar
		if (CurrentGasIndex < Gas.Length)
		{
			// A full gauge empties in 4 seconds, so three gauges would last 12 seconds without a
			// pickup.
			Gas [CurrentGasIndex].fillAmount -= 0.25f * Time.deltaTime;
			if (Gas [CurrentGasIndex].fillAmount <= 0f) {
				if (CurrentGasIndex < Gas.Length)
				{
					CurrentGasIndex++;
				}
				if (CurrentGasIndex > Gas.Length - 1)
				{
					FinishLine.running = false;
					FuelPanel.gameObject.SetActive(true);
				}
			}
		}
	
		//NOS
		if(gameObject.GetComponent<RCC_CarControllerV3>().NoS>50f)
		{
			NOS.gameObject.SetActive(true);
		}
		// Between 10 and 50 the button keeps its state, so it does not flicker as NoS drains;
		// hiding it also clears the UI controller's pressing flag.
		if(gameObject.GetComponent<RCC_CarControllerV3>().NoS<10f)
		{
			NOS.gameObject.SetActive(false);
			NOS.GetComponent<RCC_UIController>().pressing = false;
		}
		}
		//game pause
		else
		{
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		}

	}

    void OnCollisionEnter(Collision collision)
	{
		//colliding with Hurdles.....
		if (collision.gameObject.tag == "hurdles" )
		{
			collision.gameObject.SetActive(false);
			position = collision.gameObject.transform;
			gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            // DefaultConstraint relies on position having been set above.
            Invoke("DefaultConstraint",1f);
		}
		//colliding with enemy.....
		if (collision.gameObject.tag == "Enemy")
		{
			collision.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			collision.gameObject.GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * 20000000f * Time.deltaTime);
		}
	}
	//meathod for setting Default Constarint of Rigid body after hurdle collision......
	void DefaultConstraint()
	{
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        gameObject.GetComponent<Animator>().enabled = false;
		gameObject.transform.position = position.position;
		gameObject.transform.rotation = position.rotation;
	}
	public void MyGearFalse()
	{
		myGear = true;
	}

	void OnTriggerEnter( Collider other)
	{
		//collecting Gas. ..
		if(other.gameObject.tag == "Gas")
		{
			other.gameObject.SetActive(false);
			// Example: at index 2, gauges 2 and 1 are refilled and the index becomes 1; at index 0
			// only gauge 0 is refilled.
			Gas[CurrentGasIndex].fillAmount = 1f;
			if(CurrentGasIndex >0)
			{
				CurrentGasIndex--;
			}
			Gas[CurrentGasIndex].fillAmount = 1f;
		}
		if(other.gameObject.tag == "coin")
		{
			other.gameObject.SetActive(false);
			// Each coin adds 2 to the saved LevelEarning total straight away.
			PlayerPrefs.SetInt ("LevelEarning",PlayerPrefs.GetInt("LevelEarning") + 2 );
		}
	}
}
