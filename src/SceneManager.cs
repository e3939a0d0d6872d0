/*
 * Sets up and runs a race scene. Awake reads the saved mode; Start sets the shared drift flag and
 * RCC behavior, places the chosen player car and the enemies on tagged spawn objects, and starts a
 * countdown that ends by setting FinishLine.running, which Player checks before the car can move.
 * Pause and continue change Time.timeScale, and the other handlers show the loading image and load
 * a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class SceneManager : MonoBehaviour {

	public GameObject[] PlayerVehicles;
	public GameObject[] EnemyVehicles;
	public GameObject PausePanel;
	public GameObject CarCamera;
	public GameObject ScoreBoard;
	public GameObject FinishPoint;
	public GameObject Levels;
	public Image Loading;
	public GameObject count;
	/// <summary>
	/// Static so Player.Start can read it to decide whether to show the drift bar.
	/// </summary>
	public static bool drift;
	public Text countdowntime;
	public Button Pause;

	private int levelCount;
	private int vehicleNum;
	private GameObject playerSpawn;
	private GameObject TrackSpawn;
	private GameObject[] EnemySpawns;
	private int levelEarning;
	private float time;
	private bool scoreadd;
	private string mode;

	private  RCC_Settings RCCSettings { get { return RCC_Settings.Instance; } }
	void Awake ()
	{
		mode = PlayerPrefs.GetString ("Modes");
	}
	// Use this for initialization
	void Start () {
		if (mode == "drift") 
		{
			drift = true;
			RCCSettings.behaviorType = RCC_Settings.BehaviorType.Drift;
		} else {
			drift = false;
			RCCSettings.behaviorType = RCC_Settings.BehaviorType.Racing;
		}
		Time.timeScale = 1f;
		time = 4f;
		// countdown first runs after 1 second and then every 3 seconds; time starts at 4, so the
		// race starts on the fourth call, at 10 seconds.
		InvokeRepeating("countdown", 1.0f, 3f);
		scoreadd = true;
		vehicleNum = PlayerPrefs.GetInt ("vehicleNum");
		Levels.gameObject.SetActive (true);
		PlayerVehicles[vehicleNum].gameObject.SetActive (true);
		CarCamera.GetComponent<RCC_Camera> ().playerCar = PlayerVehicles[vehicleNum].transform;
		playerSpawn = GameObject.FindGameObjectWithTag ("PlayerSpwn");
		PlayerVehicles[vehicleNum].transform.position = playerSpawn.transform.position;
		PlayerVehicles[vehicleNum].transform.rotation = playerSpawn.transform.rotation;
		EnemySpawns = GameObject.FindGameObjectsWithTag ("EnemySpwn");
		for(int i=0;i<EnemyVehicles.Length;i++)
		{
			EnemyVehicles [i].gameObject.SetActive (true);
			// Enemies are paired with spawn objects by index, so there must be at least as many
			// EnemySpwn objects as enemy vehicles.
			EnemyVehicles [i].transform.position = EnemySpawns [i].transform.position;
			EnemyVehicles [i].transform.rotation = EnemySpawns [i].transform.rotation;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		countdowntime.text = "" + time;
		if (time <= 0f) {
			// Once time reaches 0, this queues another turnoff every frame; the first one hides
			// the text a second later.
			Invoke ("turnoff", 1f);
			if (FinishLine.running) {
				countdowntime.text = "GO...";
				Invoke ("turnoff", 1);
			}
		}
	}

	//click Pause Button
	public void onPauseclick()
	{
		// With timeScale at 0, Time.deltaTime is 0, so Player's gas and drift gauges stop
		// changing.
		Time.timeScale = 0f;
		PausePanel.gameObject.SetActive (true);
	}
	//clickPausePanel Continue Button
	public void onContinueClick()
	{
		Time.timeScale = 1f;
		FinishLine.running = true;
		PausePanel.gameObject.SetActive (false);
	}

	//clickPausePanel HomeButton
	public void OnPauseHomeClick()
	{
		UnityAdsHelper.ShowAd();
		Loading.gameObject.SetActive (true);
		Application.LoadLevel ("mainScene");
	}
	//clickPausePanel ReStart Button
	public void onRestartClick()
	{
		Loading.gameObject.SetActive (true);
		Application.LoadLevel (Application.loadedLevel);
	}

	//clickScoreBoard HomeButton
	public void onHomeclick()
	{
		Loading.gameObject.SetActive (true);
		Application.LoadLevel ("mainScene");
	}
	// next level raceClick
	public void onNextLevelClick()
	{ 
		Loading.gameObject.SetActive (true);
		// Loads the scene with the next build index.
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	//click Done Button  
	public void onDoneclick()
	{
		ScoreBoard.gameObject.SetActive (false);
	}

	//faildPanel Home Button
	public void onFailedHome()
	{
	  
		Loading.gameObject.SetActive (true);
		Application.LoadLevel ("mainScene");
	}

	void turnoff()
	{
		countdowntime.gameObject.SetActive (false);
	}

	void countdown(){
		if (time > 0) {
			time = time - 1;
		} 
		// Trace: the calls give 3, then 2 (yellow), then 1 (green), then 0.
		if (time == 2f) {
			countdowntime.color = Color.yellow;
		}
		if (time == 1f) {
			countdowntime.color = Color.green;
		}
		if (time <= 0f) {
			countdowntime.color = Color.green;
			// CancelInvoke with no argument stops every pending Invoke on this component, ending
			// the repeating countdown.
			CancelInvoke ();
			FinishLine.running = true;
			Pause.gameObject.SetActive (true);
		}
		// The animation plays on every tick, including the final one.
		count.GetComponent<Animation>().Play("CountDownTime");
	}
}
