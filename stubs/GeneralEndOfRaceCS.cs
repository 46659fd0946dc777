// Stand-in for the lap system's end of race: the race's finish line. It counts the cars that cross
// it; when the player crosses, it stores the player's place and ends the race through the scene's
// game manager: finished when first or in free mode (SHOWONGUI 1), else game over.
using UnityEngine;

public class GeneralEndOfRaceCS : MonoBehaviour {
	public static int showPosOnGameManager;
	public GameObject gameManager;
	int crossed;

	void OnTriggerEnter (Collider c) {
		if (c.gameObject.tag != "Player" && c.gameObject.tag != "Opponent") {
			return;
		}
		crossed++;
		if (c.gameObject.tag == "Player") {
			showPosOnGameManager = crossed;
			gameManager.SendMessage (crossed == 1 || PlayerPrefs.GetInt ("SHOWONGUI") == 1 ? "InvokeGameFinished" : "InvokeGameOver");
		}
	}
}
