/*
 * Handles laps and eliminations as cars tagged "Enemy" or "MyCar" cross this trigger. Each
 * crossing raises that car's lap and, for the player, shows lap text for two seconds. When the
 * crossing count reaches allowedVehicle, a lap closes and allowedVehicle drops by one. From the
 * second lap on, the next car to cross is disabled, and for the player this shows an ad and the
 * elimination panel. The player wins when crossing with allowedVehicle at 1 or less, earning 1000
 * in "LevelEarning" and under the saved mode key.
 */
using UnityEngine;
using UnityEngine.UI;

public class elimination : MonoBehaviour {
	public GameObject[] Vehicles;
	public GameObject[] PlayerVehicles;
	public Text LapNumberText;
	public Text Position;

	public GameObject eliminationPanel;

	public GameObject WinnerPanel;
   


    public int vehicleCounter;
    private bool eliminate;
    private string mode;

    public int allowedVehicle;
    public int CurrentLap;
    private int NumberOflaps;
    private int vehicleNum;
	void Start () {
		eliminate = false;
		vehicleNum = PlayerPrefs.GetInt ("vehicleNum");
		// Slot 0 takes the player vehicle chosen by index "vehicleNum" from the selection screen.
		Vehicles[0] = PlayerVehicles[vehicleNum];
        allowedVehicle = Vehicles.Length;
		NumberOflaps = Vehicles.Length - 1;
        CurrentLap = 0;
        mode = PlayerPrefs.GetString("Modes");  
	}
	
	// Update is called once per frame
	void Update () {

      
   
	}



    void OnTriggerEnter(Collider other)
    {            
    
		if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "MyCar")
		     {

                // While the flag is set, the crossing is not counted, because that car is the one
                // removed below.
                if (eliminate == false)
                {

                   
                    vehicleCounter++;

                    if (other.gameObject.tag == "MyCar")
                    {
                         // The active-panel check keeps the 1000 reward from being paid again on a
                         // later crossing.
                         if (allowedVehicle <= 1 && !WinnerPanel.activeSelf)
                            {
                                WinnerPanel.gameObject.SetActive(true);
                                PlayerPrefs.SetInt("LevelEarning", PlayerPrefs.GetInt("LevelEarning") + 1000);
                                Position.text = "Total Earning : 1000$";
                                PlayerPrefs.SetInt(mode, PlayerPrefs.GetInt(mode) + 1000);
                            }
                    }
                    
                }

                // The lap rises on every crossing, even the one that eliminates the car, and the
                // collider needs a Cars component.
                other.gameObject.GetComponent<Cars>().currentLap++;

                if (other.gameObject.tag == "MyCar" && eliminate == false)
                {
                    Position.gameObject.SetActive(true);
                    LapNumberText.gameObject.SetActive(true);
                    LapNumberText.text = "Lap Number" + other.gameObject.GetComponent<Cars>().currentLap;
                    Invoke("off", 2);

                }
            // Only the first car to cross after the flag is set is removed, and the flag clears at
            // once. A player who has already won is not removed.
            if (eliminate == true && !(other.gameObject.tag == "MyCar" && WinnerPanel.activeSelf))
            {
                 
                    eliminate = false;

                    if (other.gameObject.tag == "MyCar")
                    {
                        UnityAdsHelper.ShowAd();
                        eliminationPanel.gameObject.SetActive(true);
						FinishLine.running = false;
                    }

                    other.gameObject.SetActive(false);

                }

          
            // With 4 vehicles, 4 counted crossings make CurrentLap 1 and allowedVehicle 3. Three
            // more make CurrentLap 2 and allowedVehicle 2 and set the flag, so the next car to
            // cross is removed.
            if (vehicleCounter == allowedVehicle)
              {
					
                    CurrentLap++;
					vehicleCounter = 0;
                    allowedVehicle--;

                    if (CurrentLap >= 2)
                    {
                        eliminate = true;
                    }
                }
                    


             }
            
    }



    /// <summary>
    /// Invoked two seconds after the player crosses, to hide the lap and position text again.
    /// </summary>
    void off()
    {
        LapNumberText.gameObject.SetActive(false);
        Position.gameObject.SetActive(false);
    }


}
