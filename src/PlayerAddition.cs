/*
 * Reacts to tagged trigger zones the player car drives through. Turn zones show a left or right
 * sign for five seconds, and a braking zone sets a shared flag and cuts high speed. Speed-breaker
 * zones throttle speed and change the rigidbody mass while the car is inside, and the mass goes
 * back to 1700 on exit. The static flags are reset when a car starts, and instance points at the
 * copy that woke most recently.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAddition : MonoBehaviour {

	public GameObject playerlegs;
	public GameObject completePlayer;
	public Transform objTrans;
    public static bool finishPanelForFreeMode;
    public static bool CarBreaksOnTurn;
    public static PlayerAddition instance;
    private void Awake()
    {
        instance = this;
    }
	void Start () {
        finishPanelForFreeMode = false;
        CarBreaksOnTurn = false;
	
	}
	
	void Update () {
	}
	public void OnTriggerEnter(Collider col)
	{
		 
		switch (col.gameObject.tag) {

		case "PlayerCarSpeedBreaker":
			break;
        case "LeftTurnOn":
               GameManagerF.instance.leftSign.SetActive(true);
               // Invoke finds hideLeftTurn by its name string, so renaming that method silently
               // stops the sign from hiding.
               Invoke("hideLeftTurn", 5f);
            break;
        case "RightTurnOn":
            GameManagerF.instance.rightSign.SetActive(true);
            Invoke("hideRightTurn", 5f);
            break;
        case "CarBreaksTrig":
            CarBreaksOnTurn = true;
                // Example: entering at 80 drops the speed to 5, while entering at 40 leaves it
                // unchanged.
                if(GetComponent<RCC_CarControllerV3>().speed > 50)
                {
                    GetComponent<RCC_CarControllerV3>().speed = 5;
                }
                print("check the speed of the player car : " + GetComponent<RCC_CarControllerV3>().speed);
                
             
            break;

		}
         


	}

	void hideLeftTurn()
	{
		GameManagerF.instance.leftSign.SetActive (false);
	}
	void hideRightTurn()
	{   
		GameManagerF.instance.rightSign.SetActive(false);
	}
	 
	public void OnTriggerStay(Collider col)
	{
		switch (col.gameObject.tag) {
            case "PlayerCarSpeedBreaker":
                if (gameObject.GetComponent<RCC_CarControllerV3>().speed > 100)
                {
                    // Runs every physics step while inside, so the clamp applies again whenever
                    // speed climbs past 100.
                    gameObject.GetComponent<RCC_CarControllerV3>().speed = 60;
                    gameObject.GetComponent<Rigidbody>().mass = 2800f;
                }
                break;

            case "PlayerCarSpeedBreaker1":
                if (gameObject.GetComponent<Rigidbody>().mass >= 1700)
                {
                    gameObject.GetComponent<Rigidbody>().mass = 1300;
                }
			break;
		}
	}
			
	 
	public void OnTriggerExit(Collider col)
	{
		switch (col.gameObject.tag) {
		case "PlayerCarSpeedBreaker":
			gameObject.GetComponent<Rigidbody> ().mass = 1700f;
			break;
		case "PlayerCarSpeedBreaker1":
			gameObject.GetComponent<Rigidbody> ().mass = 1700f;
			break;

        case "CarBreaksTrig":
                CarBreaksOnTurn = false;
            break;
		}
	}

}
