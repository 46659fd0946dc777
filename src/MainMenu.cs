using UnityEngine;

using UnityEngine.UI; // Provides access to UI functionality


/// <summary>
/// Runs the menu scene: shows the chosen car, changes it with the side buttons, and takes the mode,
/// level and opponent count that the race scene reads from these statics.
/// </summary>
public class MainMenu : MonoBehaviour {

	public static MainMenu instance;

	public static int forCountriesTournamentSelect = 1;
	// The race scene holds this many opponent cars.
	public static int opponentstotal = 10;
	public static int opponentforNextScene = 2;
	public static int counterCars;
	public static int AllModesValues = 1;

	public GameObject startCar;
	public GameObject stopCar;
	public GameObject endCar;
	public GameObject leftcarbtn;
	public GameObject rightcarbtn;
	public GameObject[] allFormulaOneCars;


	void Awake () {
		// Static handle so the car movers can reach the poses and the car buttons.
		instance = this;
		allFormulaOneCars [counterCars].SetActive (true);
	}

	void Start () {
		// NEXT in the race raises one of these flags before loading the menu; the race's Start
		// clears them again.
		if (GameManagerF.nextLevelShow || GameManagerF.nextLevelShowFreeMode) {
			levelSelect (forCountriesTournamentSelect + 1);
			AllBtnFunctions ("PLAY");
		}
	}

	/// <summary>
	/// Free mode opens every level; tournament and knockout open one level past their own unlock.
	/// </summary>
	public void levelSelect (int level) {
		if (level < 1 || level > 21) {
			return;
		}
		if (AllModesValues == 1 || (AllModesValues == 2 && level <= PlayerPrefs.GetInt ("UNLOCKLEVELS") + 1) || (AllModesValues == 3 && level <= PlayerPrefs.GetInt ("UNLOCKLEVELSKO") + 1)) {
			forCountriesTournamentSelect = level;
		}
	}

	public void opponentsSelect (int number) {
		if (number >= 2 && number <= opponentstotal) {
			opponentforNextScene = number;
		}
	}

	/// <summary>
	/// Sends the shown car on to endCar and shows the next car one way or the other, wrapping over
	/// the cars; the buttons stay off until that car reaches the StopPos trigger.
	/// </summary>
	void changeCar (int step) {
		leftcarbtn.GetComponent<Button> ().interactable = false;
		rightcarbtn.GetComponent<Button> ().interactable = false;
		allFormulaOneCars [counterCars].GetComponent<MainMenuCarsMove> ().enabled = false;
		allFormulaOneCars [counterCars].GetComponent<MainMenuCarsMoveForward> ().enabled = true;
		counterCars = (counterCars + step + allFormulaOneCars.Length) % allFormulaOneCars.Length;
		allFormulaOneCars [counterCars].SetActive (true);
	}

	public void AllBtnFunctions (string param) {

		switch (param) {

		case "LEFTCAR":
			changeCar (-1);
			break;

		case "RIGHTCAR":
			changeCar (1);
			break;

		case "FREEMODE":
			AllModesValues = 1;
			PlayerPrefs.SetInt ("SHOWONGUI", 1);
			break;

		case "TOURNAMENT":
			AllModesValues = 2;
			PlayerPrefs.SetInt ("SHOWONGUI", 2);
			break;

		case "KNOCKOUT":
			AllModesValues = 3;
			PlayerPrefs.SetInt ("SHOWONGUI", 3);
			break;

		case "PLAY":
			// KnoutOutCode counts the knockout thresholds down from this value.
			PlayerPrefs.SetInt ("SETOPPONENTS", opponentforNextScene);
			Application.LoadLevel ("Race");
			break;
		}
	}
}
