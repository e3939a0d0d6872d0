/*
 * Runs a vehicle selection screen. NextVehicle and PreviousVehicle step an index through the
 * vehicle objects and their stat images, showing one at a time. ButtonsOnVehicleChange compares
 * that index with the "ActiveVehicles" count in PlayerPrefs to show Select, Buy or a lock. Buying
 * spends "LevelEarning" and raises the unlocked count. Selecting stores the index in "vehicleNum"
 * and loads "ModeSelection".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class VehicleManager: MonoBehaviour {
   


	public GameObject[] vehicles;
	public Image[] vehicleStats;

	public Button SelectVehicle;

	public Text CarPrice;

	public Image PriceSpan;


	public Button BuyVehicle;

	public Text earningCount;

	public Image LockOnVehicles;

	public GameObject Loading;

	int CurrentVehCount;


	int VehiclePrice;

	void Start () {

		// One fixed price of 200, used for each purchase and shown every frame by Update.
		VehiclePrice = 200;


		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		CurrentVehCount = 0;
		BuyVehicle.gameObject.active = false;
		LockOnVehicles.gameObject.active = false;
		PriceSpan.gameObject.SetActive (false);

		// Seeding 0 leaves vehicle index 0 usable, because an index at or below "ActiveVehicles"
		// counts as owned.
		if (!PlayerPrefs.HasKey ("ActiveVehicles")) {
			PlayerPrefs.SetInt ("ActiveVehicles" , 0);
		}

	}



	void Update () {

		
			earningCount.text = "" + PlayerPrefs.GetInt ("LevelEarning") + " $";
		CarPrice.text = ""  + VehiclePrice  + " $";

	}

	public void NextVehicle(){
		// Stops at the last index with no wrap-around.
		if (CurrentVehCount < vehicles.Length - 1) {
			vehicles [CurrentVehCount].SetActive (false);
			vehicleStats [CurrentVehCount].gameObject.active = false;
			CurrentVehCount = CurrentVehCount + 1;
			vehicles [CurrentVehCount].SetActive (true);
			vehicleStats [CurrentVehCount].gameObject.active = true;
		}

	}

	public void PreviousVehicle(){

		// The stat image is switched off before the bounds check and back on after it, so at index
		// 0 the same image stays shown.
		vehicleStats [CurrentVehCount].gameObject.active = false;
		if (CurrentVehCount >= 1) {
			vehicles [CurrentVehCount].SetActive (false);
			CurrentVehCount = CurrentVehCount - 1;
			vehicles [CurrentVehCount].SetActive (true);
		}
		vehicleStats [CurrentVehCount].gameObject.active = true;

	}


	public void ButtonsOnVehicleChange(){
		// With ActiveVehicles = 1, indexes 0 and 1 show Select, index 2 shows price and Buy, and
		// index 3 or higher shows only price and lock. Only the vehicle right after the owned ones
		// can be bought.
		if (CurrentVehCount > PlayerPrefs.GetInt ("ActiveVehicles") + 1) {
			CarPrice.gameObject.active = true;
			PriceSpan.gameObject.active = true;
			BuyVehicle.gameObject.active = false;
			SelectVehicle.gameObject.active = false;
			LockOnVehicles.gameObject.active = true;
			

		} else {

			if (CurrentVehCount > PlayerPrefs.GetInt ("ActiveVehicles")) {
				CarPrice.gameObject.active = true;
				PriceSpan.gameObject.active = true;
				BuyVehicle.gameObject.active = true;
				SelectVehicle.gameObject.active = false;
				LockOnVehicles.gameObject.active = true;
				
			} else {
				if (CurrentVehCount <= PlayerPrefs.GetInt ("ActiveVehicles")) {
					CarPrice.gameObject.active = false;
					PriceSpan.gameObject.active = false;
					BuyVehicle.gameObject.active = false;
					LockOnVehicles.gameObject.active = false;
					SelectVehicle.gameObject.active = true;
				}

			}

		}
	}





	public void OnSelectClick(){
		PlayerPrefs.SetInt ("vehicleNum",CurrentVehCount);
		Loading.gameObject.SetActive (true);
		Application.LoadLevel ("ModeSelection");
	}

	public void OnBuyClick(){
		// If earnings fall short, nothing changes. On success only Select is switched on here; the
		// other buttons keep their state until ButtonsOnVehicleChange runs again.
		if (PlayerPrefs.GetInt ("LevelEarning") >= VehiclePrice) {
			PlayerPrefs.SetInt ("LevelEarning", PlayerPrefs.GetInt ("LevelEarning") - VehiclePrice);
			PlayerPrefs.SetInt ("ActiveVehicles", PlayerPrefs.GetInt ("ActiveVehicles") + 1);
			SelectVehicle.gameObject.active = true;
			
		} 
		else {
		}
	}
	void OnApplicationQuit() {		
		// Adds 10 on quit while below 120, so 119 becomes 129.
		if (PlayerPrefs.GetInt ("Energy") < 120) {
			PlayerPrefs.SetInt ("Energy", PlayerPrefs.GetInt ("Energy") + 10);
		}
	}

}
