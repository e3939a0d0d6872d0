using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Garage screen: steps through the cars, shows stats and price, and buys or selects a car using
/// saved LevelEarning.
/// </summary>
public class TestManager : MonoBehaviour {
    
	public GameObject[] vehicles;
	public Image[] vehicleStats;
	public Image LockOnVehicles;
	public Button SelectVehicle;
	public Button BuyVehicle;
	public int CurrentVehCount;
	public Text TotalEarning;
	public Text CarPrice;
	public Image PriceSpan;
	private int VehiclePrice;
	public GameObject FailedPanel;
	public GameObject Loading;
	private bool next;
	private bool previous;
	float right;
	float left;
	public GameObject VehicleParent;
  

	// Use this for initialization
	void Start () 
	{
		next = false;
		previous = false;
		right = 100f;
		left = 20f;
		CarPrice.gameObject.active = false;
		CurrentVehCount = 0;
		BuyVehicle.gameObject.active = false;
		LockOnVehicles.gameObject.active = false;
		// The price shown is worked out from this start as you browse: each next step adds 3000
		// and each previous step takes it off again.
		VehiclePrice =2000;
	}
	// Update is called once per frame
	void Update () 
	{
		TotalEarning.text = "" + PlayerPrefs.GetInt ("LevelEarning") + " $";
	}

	//on click of next, previously and done Buttons
	public void OnClickNext()
	{
		// The next and previous flags block new clicks while the 1 second rotation coroutine is
		// still running.
		if (!next) 
		{
			BuyVehicle.gameObject.active = false;
			// Stops at the last car so CurrentVehCount + 1 stays inside both arrays.
			if (CurrentVehCount <= vehicles.Length - 2) {
				vehicleStats [CurrentVehCount].gameObject.SetActive (false);
				CurrentVehCount = CurrentVehCount + 1;
				vehicleStats [CurrentVehCount].gameObject.SetActive (true);
				StartCoroutine (Right ());
				VehiclePrice = VehiclePrice+3000;
				CarPrice.text = "" + VehiclePrice + " $";
			}
		}
	}

	public void OnClickPrevious()
	{
		if (!previous) 
		{
			BuyVehicle.gameObject.active = false;
			if (CurrentVehCount >= 1) 
			{
				vehicleStats [CurrentVehCount].gameObject.SetActive (false);
				CurrentVehCount = CurrentVehCount - 1;
				vehicleStats [CurrentVehCount].gameObject.SetActive (true);
				StartCoroutine (Left ());
				VehiclePrice = VehiclePrice-3000;
				CarPrice.text = "" + VehiclePrice + " $";
			}
		}
	}
	//changing possition of buttons as per vehicle selection
	public void ButtonsOnVehicleChange() 
	{
		// ActiveVehicles is the highest owned index. Only the car right after it can be bought;
		// cars further on show as locked with no Buy button.
		if (CurrentVehCount > PlayerPrefs.GetInt ("ActiveVehicles")) {
			if (CurrentVehCount == PlayerPrefs.GetInt ("ActiveVehicles") + 1) 
			{
				BuyVehicle.gameObject.active = true;
			}
			PriceSpan.gameObject.SetActive(true);
			CarPrice.gameObject.active = true;
			SelectVehicle.gameObject.active = false;
			LockOnVehicles.gameObject.active = true;

		} else if (CurrentVehCount <= PlayerPrefs.GetInt("ActiveVehicles")) 
		{
			PriceSpan.gameObject.SetActive(false);
			CarPrice.gameObject.active = false;
			BuyVehicle.gameObject.active = false;
			LockOnVehicles.gameObject.active = false;
			SelectVehicle.gameObject.active = true;
		}
	}

	//clicking on Select of Vehicle
	public void OnSelectClick() {
		PlayerPrefs.SetInt ("vehicleNum", CurrentVehCount);
		Application.LoadLevel ("ModeSelection");
		Loading.SetActive (true);
	}

	//clicking of Buy Buttons
	public void OnBuyClick(){
		// A purchase takes the price from LevelEarning and unlocks one more car index.
		if (PlayerPrefs.GetInt ("LevelEarning") >= VehiclePrice) {
			PlayerPrefs.SetInt ("LevelEarning", (PlayerPrefs.GetInt ("LevelEarning") - VehiclePrice));
			PlayerPrefs.SetInt("ActiveVehicles",PlayerPrefs.GetInt("ActiveVehicles")+1);
			CarPrice.gameObject.active = false;
			BuyVehicle.gameObject.active = false;
			SelectVehicle.gameObject.active = true;
			LockOnVehicles.gameObject.active = false;
		} 
		else {
			FailedPanel.SetActive (true);
		}
	}
	//noMoney panel done Button
	public void GotNoMoney()
	{
		FailedPanel.SetActive (false);
	}

	//pozition change of Buttons
	IEnumerator Right() {
		next = true;
		float elapsedTime = 0;
		float time = 1f;
		Quaternion startingRotation = VehicleParent.transform.rotation;
		// Each step turns the vehicle parent 70 degrees about Y over about one second.
		Quaternion targetRotation = Quaternion.Euler(new Vector3(0,VehicleParent.transform.localEulerAngles.y-70f,0));
		while(elapsedTime < time)
		{
			elapsedTime += Time.deltaTime;
			VehicleParent.transform.rotation = Quaternion.Slerp(startingRotation, targetRotation, (elapsedTime / time));
			yield return new WaitForEndOfFrame();
		}
		next = false;

	}
	IEnumerator Left() {
		previous = true;
		float elapsedTime = 0;
		float time = 1f;
		Quaternion startingRotation = VehicleParent.transform.rotation;
		Quaternion targetRotation = Quaternion.Euler(new Vector3(0,VehicleParent.transform.localEulerAngles.y+70f,0));
		while(elapsedTime < time)
		{
			elapsedTime += Time.deltaTime;
			VehicleParent.transform.rotation = Quaternion.Slerp(startingRotation, targetRotation, (elapsedTime / time));
			yield return new WaitForEndOfFrame();
		}
		previous = false;
	}
	//click Back button
	public void onClickBack()
	{ 	
		Loading.gameObject.SetActive (true); 
		Application.LoadLevel("mainScene");
	}
}
