/*
 * Works out the player's race position. Start puts the car chosen by the saved "vehicleNum" into
 * slot 0 of carObjects, then every 0.1 seconds Position compares slot 0 with each other car, first
 * by checkpoints passed and, on a tie, by GetCarDistance, and writes the rank to the text.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PositionManager : MonoBehaviour {
    public GameObject[] carObjects;
    public GameObject[] PlayerCar;
    private Cars[] allCars;
    public Cars[] carOrder;
    private int playerCar;
    public Text position;
    private FinishLine finish;
   

    public void Start() { 
        playerCar = PlayerPrefs.GetInt("vehicleNum");
        // Must come before the loop below, which reads the Cars component of every slot.
        carObjects[0] = PlayerCar[playerCar];
        allCars = new Cars[carObjects.Length];
        carOrder = new Cars[carObjects.Length];
     
        for (int i = 0; i < carObjects.Length; i++)
        {
            
            allCars[i] = carObjects[i].GetComponent<Cars>();
        }
        
        InvokeRepeating("Position", 0.1f, 0.1f);
    }
    public void Update()
    {
        
    }

    Cars[] resizeArray()
    {
        // Copies every entry of carOrder except the last one.
        Cars[] newArray = new Cars[carOrder.Length - 1];
        for (int i = 0; i < newArray.Length; i++)
        {
          
            newArray[i] = carOrder[i];
        }
        return newArray;
    }

    //postion as per vehicle progress.....
    public void Position()
    {
        // Starts at the number of cars and counts down once for each car behind the player.
        int point = carObjects.Length;
        int playerCheckPoints = carObjects[0].gameObject.GetComponent<Cars>().totalCheckPointPassed;
        float playerDistance = carObjects[0].gameObject.GetComponent<Cars>().distance;

        for (int i = 1; i < carObjects.Length; i++) 
        {
            if (playerCheckPoints>carObjects[i].gameObject.GetComponent<Cars>().totalCheckPointPassed) 
            {
                point = point - 1;

            }
            else if (playerCheckPoints == carObjects[i].gameObject.GetComponent<Cars>().totalCheckPointPassed)
            {
                
                // On equal checkpoints the player counts as ahead when its GetCarDistance is
                // smaller. Example: four cars, others at 3, 5 and 6 checkpoints against the
                // player's 5, and the tied car's distance larger, gives position 4 - 2 = 2.
                if (carObjects[0].gameObject.GetComponent<Cars>().GetCarDistance() < carObjects[i].gameObject.GetComponent<Cars>().GetCarDistance())
                {
                    point = point - 1;

                }
            }
        }
        position.text ="Position: "+ point;
    }
}
