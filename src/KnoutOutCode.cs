/*
 * Runs knockout elimination from a trigger on the track. Each Player or Opponent collider that
 * enters adds to one shared static counter, and the target is one more than the "SETOPPONENTS"
 * value in PlayerPrefs. If the player's entry reaches the target, failboolcheck is raised and
 * GameManagerF schedules game over. If an opponent's entry reaches it, that opponent is removed,
 * the counter restarts and "SETOPPONENTS" drops by one.
 */
using UnityEngine;

public class KnoutOutCode : MonoBehaviour {

	/// <summary>
	/// Static, so all instances of this script share one count; Start resets it along with the
	/// flags.
	/// </summary>
	public static int counter;
	public static bool boolcheck;
	/// <summary>
	/// GameManagerF.Update reads this flag and clears it.
	/// </summary>
	public static bool failboolcheck;
	// Use this for initialization
	void Start () {
		counter = 0;
		boolcheck = false;
		failboolcheck = false;
		PlayerPrefs.SetInt ("UpdateOpponentNumber", 0);

			}

	/// <summary>
	/// Tags other than Player and Opponent are ignored.
	/// </summary>
	public void OnTriggerEnter (Collider c) {

		switch(c.gameObject.tag) {

		case "Player":
			counter = counter + 1;
			
			// For example, with "SETOPPONENTS" at 3 the player fails on the fourth entry since the
			// last reset. Values outside 2 to 10 never fail the player.
			if(PlayerPrefs.GetInt("SETOPPONENTS") == 2){
				if(counter == 3) {
					failboolcheck = true;
				}	
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 3){
				if(counter == 4) {
					failboolcheck = true;
				}	
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 4){
				if(counter == 5) {
					failboolcheck = true;
				}	
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 5){
				if(counter == 6) {
					failboolcheck = true;
				}	
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 6){
				if(counter == 7) {
					failboolcheck = true;
				}	
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 7){
				if(counter == 8) {
					failboolcheck = true;
				}	
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 8){
				if(counter == 9) {
					failboolcheck = true;
				}	
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 9){
				if(counter == 10) {
					failboolcheck = true;
				}	
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 10){
				if(counter == 11) {
					failboolcheck = true;
				}	
			}
			print ("counter value when car trigger : " + counter);
			break;

		case "Opponent":
			// For example, with "SETOPPONENTS" at 3, if the fourth entry since the last reset is
			// an opponent's, that car is eliminated, the counter goes back to 0 and 2 is stored,
			// so the next round needs three entries.
			counter = counter + 1;
			
			if(PlayerPrefs.GetInt("SETOPPONENTS") == 2){
				if(counter == 3) {
					// The text and sound are reached through GameManagerF.instance, so that
					// manager must exist in the scene.
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					// Hides the collider's grandparent, so the collider must sit two levels below
					// the opponent's root object.
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			// The checks for 2, 3 and 4 are separate ifs, but the counter is 0 after an
			// elimination and a lowered value is never tested again further down, so each entry
			// eliminates at most one car.
			if(PlayerPrefs.GetInt("SETOPPONENTS") == 3){
				if(counter == 4) {
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			if(PlayerPrefs.GetInt("SETOPPONENTS") == 4){
				if(counter == 5) {
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 5){
				if(counter == 6) {
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 6){
				if(counter == 7) {
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 7){
				if(counter == 8) {
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 8){
				if(counter == 9) {
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 9){
				if(counter == 10) {
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			else if(PlayerPrefs.GetInt("SETOPPONENTS") == 10){
				if(counter == 11) {
					GameManagerF.instance.hideText.SetActive (true);
					GameManagerF.instance.enemyeliminatedSound.GetComponent<AudioSource>().Play();
					c.transform.parent.parent.gameObject.SetActive (false);
					counter = 0;
					PlayerPrefs.SetInt ("SETOPPONENTS", PlayerPrefs.GetInt ("SETOPPONENTS")-1);
				}
			}
			print ("counter value when opponent trigger : " + counter);
			break;
		}
	}
}
