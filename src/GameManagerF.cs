/*
 * Runs a single race scene. Start reads the menu's static selections and PlayerPrefs to pick track
 * textures, tune car top speeds, activate opponents and choose the opening panel by the
 * "SHOWONGUI" mode: 1 goes straight to the HUD, 2 runs a countdown, and 3 shows instructions
 * first. Update mirrors lap and position text, polls the elimination flag in KnoutOutCode and
 * drives the race button from the brake button. Race end runs through InvokeGameOver or
 * InvokeGameFinished, which after a delay show the matching panel, run ads and freeze time, and on
 * a win store the score and unlock progress. UI buttons route through AllBtnFunctions, and every
 * panel switch goes through forAllPanels.
 */
using UnityEngine;

using UnityEngine.UI; // Provides access to UI functionality
using UnityEngine.Advertisements; // Provides access to UnityAds functionality

// Import the following two namespaces for Google Play Services.
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class GameManagerF : MonoBehaviour {

	public GameObject fireworks_finish;
	public GameObject hideText;
	public Text showPosition;
	public Text showlap;
	public Text showFirstPosition;
	public Text showRestPositions;
	public GameObject getTextLaps;
	public GameObject leftSign;
	public GameObject rightSign;
	/// <summary>
	/// Update hides entries 0 and 1 in knockout mode (3), so the array needs at least two.
	/// </summary>
	public GameObject[] hidetextOnGameOver;
	public GameObject changeText;

	public GameObject hudPanel;
	public GameObject gameOverPanel;
	public GameObject gameFinishedPanel;
	public GameObject pausePanel;
	public GameObject getReadyGo;
	public GameObject instructionPanel;

	public GameObject PlayerCarMeshForMatrial;
	public Material[] forNumberCars;

	/// <summary>
	/// Start indexes this up to MainMenu.opponentstotal and MainMenu.opponentforNextScene, and uses
	/// index 5 for the player's start spot, so it must hold at least as many entries as either
	/// count.
	/// </summary>
	public GameObject[] opponents;
	public GameObject playerCar;
	public Material roadEnv;
	public Material grassEnv;
	public Material crowdsideroad;
	/// <summary>
	/// Indexed by tournament number minus 1 (tournaments 1 to 12) or minus 12 (13 to 21), so the
	/// highest index used is 11 and twelve entries are needed; newGrass follows the same rule.
	/// </summary>
	public Texture[] roadsNew;
	public Texture[] newGrass;

	/// <summary>
	/// Static, so it survives the scene load done by the NEXT button; Start clears it again.
	/// </summary>
	public static bool nextLevelShow;
	public static bool nextLevelShowFreeMode;
	public GameObject cameraLast;
	public GameObject rcccamera;
	public GameObject audioClick;
	public AudioSource[] gamePlayS;

	public GameObject winFreeAndTornamentsResults;
	public GameObject showLapsImage;
	public GameObject showOpponentsImage;
	public GameObject knockoutTrigger;

	public static int totalscoreAchieved;
	public Text showRewardOnWinText;

	/// <summary>
	/// Set in Awake so other scripts, such as KnoutOutCode, can reach this scene's manager; a later
	/// instance would replace it.
	/// </summary>
	public static GameManagerF instance;

	/// <summary>
	/// Countdown step for calling_counter; Start resets it to 1 before any countdown begins.
	/// </summary>
	public static int counter_for_go;
	public GameObject[] readyGo;

	public GameObject race_button;
	public GameObject break_button;

	public GameObject scriptsForAudio;

	public GameObject enemyeliminatedSound;


	public GameObject hideMiniMap;

	/// <summary>
	/// Together with isaccelometer, this tracks the steering mode cycled by CHANGECONTROL; both
	/// start true, which that case handles by turning both off.
	/// </summary>
	public bool issteering = true;
	public bool isaccelometer = true;


	void Awake () {

		instance=this;
	}

	// Use this for initialization
	void Start () {
		// When ads are not removed (flag 0), the banner is hidden for the race; callAds and PAUSE
		// show it again.
		if (PlayerPrefs.GetInt ("REMOVEADS") == 0) {
			AdsManager.Instance.hideBanner ();
				}

		counter_for_go = 1;
		nextLevelShow = false;
		nextLevelShowFreeMode = false;
		fireworks_finish.SetActive (false);

		// Tournaments 13 to 21 reuse texture sets from index n minus 12, so tournament 13 gets
		// index 1 and 21 gets index 9. The crowd material takes the grass texture. Any other value
		// leaves the materials' current textures.
		if (MainMenu.forCountriesTournamentSelect >= 1 && MainMenu.forCountriesTournamentSelect <= 12) {
			roadEnv.mainTexture = roadsNew [(MainMenu.forCountriesTournamentSelect -1)];
			grassEnv.mainTexture = newGrass [(MainMenu.forCountriesTournamentSelect -1)];
			crowdsideroad.mainTexture = newGrass [(MainMenu.forCountriesTournamentSelect -1)];
		} else if (MainMenu.forCountriesTournamentSelect >= 13 && MainMenu.forCountriesTournamentSelect <= 21) {
			roadEnv.mainTexture = roadsNew [(MainMenu.forCountriesTournamentSelect -12)];
			grassEnv.mainTexture = newGrass [(MainMenu.forCountriesTournamentSelect -12)];
			crowdsideroad.mainTexture = newGrass [(MainMenu.forCountriesTournamentSelect -12)];
		}


		// Higher tournament bands add more top speed, more to the player than to opponents; for
		// example 6 to 10 adds 8 to the player and 5 to each opponent. Only the first
		// MainMenu.opponentstotal opponents are tuned, a count that can differ from the one
		// activated below.
		if (MainMenu.forCountriesTournamentSelect >= 3 && MainMenu.forCountriesTournamentSelect <= 5) {
			playerCar.GetComponent<RCC_CarControllerV3> ().maxspeed += 5f;
			for (int i = 0; i < MainMenu.opponentstotal; i++) {
				opponents[i].GetComponent<RCC_CarControllerV3> ().maxspeed += 3f;
			}
		} else if (MainMenu.forCountriesTournamentSelect >= 6 && MainMenu.forCountriesTournamentSelect <= 10) {
			playerCar.GetComponent<RCC_CarControllerV3> ().maxspeed += 8f;
			for (int i = 0; i < MainMenu.opponentstotal; i++) {
				opponents[i].GetComponent<RCC_CarControllerV3> ().maxspeed += 5f;
			}
		} else if (MainMenu.forCountriesTournamentSelect >= 11 && MainMenu.forCountriesTournamentSelect <= 15) {
			playerCar.GetComponent<RCC_CarControllerV3> ().maxspeed += 11f;
			for (int i = 0; i < MainMenu.opponentstotal; i++) {
				opponents[i].GetComponent<RCC_CarControllerV3> ().maxspeed += 7f;
			}
		} else if (MainMenu.forCountriesTournamentSelect >= 16 && MainMenu.forCountriesTournamentSelect <= 21) {
			playerCar.GetComponent<RCC_CarControllerV3> ().maxspeed += 13f;
			for (int i = 0; i < MainMenu.opponentstotal; i++) {
				opponents[i].GetComponent<RCC_CarControllerV3> ().maxspeed += 10f;
			}
		}

		// Mode 1 enables the player car at once and hides the knockout trigger and counters. Mode
		// 2 starts the countdown at once. Mode 3 waits on the instruction panel until
		// INSTRUCTIONPANELSTART starts the countdown, and it is the only mode that enables the
		// knockout trigger.
		if (PlayerPrefs.GetInt ("SHOWONGUI") == 1) {
			forAllPanels (hudPanel);
			playerCar.GetComponent<RCC_CarControllerV3> ().enabled = true;
			knockoutTrigger.SetActive(false);
			showLapsImage.SetActive(false);
			showOpponentsImage.SetActive(false);
		}

		else if (PlayerPrefs.GetInt ("SHOWONGUI") == 2) {
			forAllPanels (getReadyGo);
			// Fires immediately and then once a second; calling_counter cancels it on its fifth
			// step.
			InvokeRepeating("calling_counter",0f,1f);
			knockoutTrigger.SetActive(false);
			showLapsImage.SetActive(true);
			showOpponentsImage.SetActive(true);
		}
		
		else if (PlayerPrefs.GetInt ("SHOWONGUI") == 3) {
			forAllPanels (instructionPanel);
			knockoutTrigger.SetActive(true);
			showLapsImage.SetActive(true);
			showOpponentsImage.SetActive(true);
		}


		// counterCars picks both the body material and the top speed, so it must be a valid index
		// into forNumberCars.
		PlayerCarMeshForMatrial.GetComponent<MeshRenderer>().material = forNumberCars [MainMenu.counterCars];

		// These absolute values run after the tournament boost above, so for counterCars 0 to 9
		// they replace the player's boosted speed with 220 plus 3 per car; car 4 gets 232.
		// Opponents keep their boosts. Any other value leaves the boosted speed.
		if (MainMenu.counterCars == 0) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 220f;
				} else if (MainMenu.counterCars == 1) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 223f;
				} else if (MainMenu.counterCars == 2) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 226f;
				} else if (MainMenu.counterCars == 3) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 229f;
				} else if (MainMenu.counterCars == 4) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 232f;
				} else if (MainMenu.counterCars == 5) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 235f;
				} else if (MainMenu.counterCars == 6) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 238f;
				} else if (MainMenu.counterCars == 7) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 241f;
				} else if (MainMenu.counterCars == 8) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 244f;
				} else if (MainMenu.counterCars == 9) {
			playerCar.GetComponent<RCC_CarControllerV3>().maxspeed = 247f;
		}

		// Only the first opponentforNextScene opponents are activated, and the same count gets its
		// AI enabled when the countdown ends.
		for (int i = 0; i < MainMenu.opponentforNextScene; i++) {
			opponents [i].SetActive (true);
				
		}

		// With 5 to 9 opponents, the player starts 10 units along x and 0.9 units up from opponent
		// 5, facing the same way.
		if (MainMenu.opponentforNextScene >= 5 && MainMenu.opponentforNextScene <= 9) {
			playerCar.transform.position = new Vector3 (opponents [5].transform.position.x + 10f, opponents [5].transform.position.y +0.9f, opponents [5].transform.position.z);
			playerCar.transform.rotation = opponents [5].transform.rotation;
		}
	}
	


	// Update is called once per frame
	void Update () {
		// Copies the lap counter from a legacy GUIText every frame.
		showlap.text = getTextLaps.GetComponent<GUIText> ().text;

		if (showFirstPosition.gameObject.activeSelf) {
			showFirstPosition.text = GeneralEndOfRaceCS.showPosOnGameManager.ToString ();
						}
		
		if (showRestPositions.gameObject.activeSelf) {

			// In mode 3 no position is written; instead the two texts are hidden and the knockout
			// loss message replaces the text.
			if (PlayerPrefs.GetInt ("SHOWONGUI") == 2) {
				showRestPositions.text = GeneralEndOfRaceCS.showPosOnGameManager.ToString ();
			} else if (PlayerPrefs.GetInt ("SHOWONGUI") == 3) {

				hidetextOnGameOver [0].SetActive (false);
				hidetextOnGameOver [1].SetActive (false);
				changeText.GetComponent<Text> ().text = "Oh dear, you lose the game. You couldn't cross the check point before the opponents.";
			}

						
		}

		// The flag is cleared right after, so one knockout schedules game over only once.
		if(KnoutOutCode.failboolcheck){
			InvokeGameOver();
			KnoutOutCode.failboolcheck = false;
		}

		// The race button's pressing is always set to the opposite of the brake's, so the car
		// accelerates on its own unless braking.
		if (break_button.GetComponent<RCC_UIController> ().pressing) {
			race_button.GetComponent<RCC_UIController> ().pressing = false;

		} else{
        print("when race button bool checked!!!");
			race_button.GetComponent<RCC_UIController> ().pressing = true;
		}

	}

	/// <summary>
	/// Called once a second. Steps 1 to 3 show readyGo 0 to 2 with sound 0, step 4 shows readyGo 3
	/// with sound 1, and step 5 hides them all, enables the player and AI cars, shows the HUD and
	/// stops the repeat. The counter rises after every call, so it ends at 6.
	/// </summary>
	void calling_counter () {

		if (counter_for_go <= 5) {
			if (counter_for_go == 1)
			{
				readyGo [0].SetActive (true);
				readyGo [1].SetActive (false);
				readyGo [2].SetActive (false);
				readyGo [3].SetActive (false);
				gamePlayS [0].Play ();
			} else if (counter_for_go == 2) {
				readyGo [0].SetActive (false);
				readyGo [1].SetActive (true);
				readyGo [2].SetActive (false);
				readyGo [3].SetActive (false);
				gamePlayS [0].Play ();
			}
			else if (counter_for_go == 3) {
				readyGo [0].SetActive (false);
				readyGo [1].SetActive (false);
				readyGo [2].SetActive (true);
				readyGo [3].SetActive (false);
				gamePlayS [0].Play ();
			}
			else if (counter_for_go == 4) {
				readyGo [0].SetActive (false);
				readyGo [1].SetActive (false);
				readyGo [2].SetActive (false);
				readyGo [3].SetActive (true);
				gamePlayS [1].Play ();
			}
			
			else if (counter_for_go == 5) {
				readyGo [0].SetActive (false);
				readyGo [1].SetActive (false);
				readyGo [2].SetActive (false);
				readyGo [3].SetActive (false);

				playerCar.GetComponent<RCC_CarControllerV3> ().enabled = true;
				for (int i = 0; i < MainMenu.opponentforNextScene; i++) {
					opponents [i].GetComponent<RCC_AICarController> ().enabled = true;
				}


				forAllPanels (hudPanel);

				CancelInvoke ("calling_counter");

				}
			
				}

		counter_for_go = counter_for_go + 1;

	}

	/// <summary>
	/// Invoke runs on scaled time: game over shows 3 seconds later, and a win shows 6 seconds after
	/// the fireworks start.
	/// </summary>
	public void InvokeGameOver () {
		Invoke ("GameOverShow", 3f);
	}

	public void InvokeGameFinished () {
		fireworks_finish.SetActive (true);
		Invoke ("GameFinishedShow", 6f);
	}

	public void GameOverShow () {


		callAds ();
		hideMiniMap.SetActive (false);

		// A near-zero time scale all but stops physics and scaled timers while the panels stay
		// usable; RESUME, HOME, RESTART and NEXT restore it to 1.
		Time.timeScale = 0.0001f;

		forAllPanels (gameOverPanel);
	}

	public void GameFinishedShow () {

		// Tournaments 1 to 7 each report one achievement as fully complete, and higher ones report
		// none; on success Play Games popups move to the top.
		if (MainMenu.forCountriesTournamentSelect == 1) {
			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_1",100.0, (bool success) => 
			                       {
				if (success) 
				{
					(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.TOP);
				}
			});
		} else if (MainMenu.forCountriesTournamentSelect == 2) {
			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_2",100.0, (bool success) => 
			                       {
				if (success) 
				{
					(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.TOP);
				}
			});
		}


		else if (MainMenu.forCountriesTournamentSelect == 3) {

			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_3",100.0, (bool success) => 
			                       {
				if (success) 
				{
					(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.TOP);
				}
			});
		}
		else if (MainMenu.forCountriesTournamentSelect == 4) {
			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_4",100.0, (bool success) => 
			                       {
				if (success) 
				{
					(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.TOP);
				}
			});
		}
		else if (MainMenu.forCountriesTournamentSelect == 5) {
			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_5",100.0, (bool success) => 
			                       {
				if (success) 
				{
					(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.TOP);
				}
			});
		}
		else if (MainMenu.forCountriesTournamentSelect == 6) {
			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_6",100.0, (bool success) => 
			                       {
				if (success) 
				{
					(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.TOP);
				}
			});
		}

		else if (MainMenu.forCountriesTournamentSelect == 7) {
			Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_7",100.0, (bool success) => 
			                       {
				if (success) 
				{
					(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.TOP);
				}
			});
		}

		callAds ();

		// Only modes 2 and 3 give a reward: 2000 for tournament 1, otherwise 2000 + 500 × (n − 1),
		// so tournament 4 gives 3500, which is added to the stored "TOTALSCORE". In mode 1 the
		// static totalscoreAchieved keeps its earlier value and is still shown below.
		if (PlayerPrefs.GetInt ("SHOWONGUI") == 2 || PlayerPrefs.GetInt ("SHOWONGUI") ==3) {
			print("check either it comes in the tournament mode before condition");
			winFreeAndTornamentsResults.SetActive (true);
			totalscoreAchieved = 2000;

			if(MainMenu.forCountriesTournamentSelect == 1)
			{
				totalscoreAchieved = 2000;
			}else{
				totalscoreAchieved += (500 *(MainMenu.forCountriesTournamentSelect -1 ));
			}
			PlayerPrefs.SetInt ("TOTALSCORE", PlayerPrefs.GetInt ("TOTALSCORE") + totalscoreAchieved);

			print ("check to see unlock levels : " + PlayerPrefs.GetInt ("UNLOCKLEVELS") +"check to see the level number : "+MainMenu.forCountriesTournamentSelect);
			print ("check to see unlock levels KO : " + PlayerPrefs.GetInt ("UNLOCKLEVELSKO"));

			// Unlock progress only moves forward, and only when the GUI mode and
			// MainMenu.AllModesValues agree: mode 2 raises "UNLOCKLEVELS" and mode 3 raises
			// "UNLOCKLEVELSKO" to the current tournament number.
			if (PlayerPrefs.GetInt ("SHOWONGUI") == 2 && MainMenu.AllModesValues == 2) {
				if (PlayerPrefs.GetInt ("UNLOCKLEVELS") < MainMenu.forCountriesTournamentSelect ) {
					print ("check either it comes in the tournament mode in the condition");

					PlayerPrefs.SetInt ("UNLOCKLEVELS", MainMenu.forCountriesTournamentSelect);
				}
			}

			else if (PlayerPrefs.GetInt ("SHOWONGUI") == 3 && MainMenu.AllModesValues == 3) {
				if (PlayerPrefs.GetInt ("UNLOCKLEVELSKO") < MainMenu.forCountriesTournamentSelect) {
					print ("check either it comes in the tournament mode in the condition");
	
					PlayerPrefs.SetInt ("UNLOCKLEVELSKO", MainMenu.forCountriesTournamentSelect);
				}
			}
		}
		
		else {
			winFreeAndTornamentsResults.SetActive (false);
		}

		hideMiniMap.SetActive (false);
		showRewardOnWinText.text = totalscoreAchieved.ToString ();
		Time.timeScale = 0.0001f;
		forAllPanels (gameFinishedPanel);


		// Posts the stored running total, not this race's reward, in every mode.
		Social.ReportScore (PlayerPrefs.GetInt ("TOTALSCORE"), "YOUR_LEADERBOARD_ID", (bool success) =>
		                    {
			// handle success or failure
			if (success) {
				(Social.Active as PlayGamesPlatform).SetGravityForPopups (Gravity.TOP);
			}
		});

	}

	/// <summary>
	/// Hides the six panels and then shows p, so p ends up the only visible one of them. If p was
	/// already active it is switched off first, so its disable and enable callbacks run again.
	/// </summary>
	public void forAllPanels (GameObject p) {
		if (p.activeSelf) {
			p.SetActive(false);
		}
		hudPanel.SetActive (false);
		gameOverPanel.SetActive (false);
		gameFinishedPanel.SetActive (false);
		pausePanel.SetActive (false);
		getReadyGo.SetActive (false);
		instructionPanel.SetActive (false);
		p.SetActive (true);
	}

	/// <summary>
	/// Does nothing once ads are removed; otherwise it shows the banner and a Unity Ads placement
	/// when one is ready, falling back to the AdsManager interstitial.
	/// </summary>
	void callAds () {

		if (PlayerPrefs.GetInt ("REMOVEADS") == 0) {
			AdsManager.Instance.showBanner ();
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			}
			
			else {
				AdsManager.Instance.ShowInterstitail();
			}
		}
	}

	/// <summary>
	/// Receives button names from the UI; an unknown string does nothing.
	/// </summary>
	public void AllBtnFunctions (string param) {

		switch (param) {
			
		case "PAUSE":
			if (PlayerPrefs.GetInt ("REMOVEADS") == 0) {
				AdsManager.Instance.showBanner ();
			}
			callAds();
			hideMiniMap.SetActive (false);
			audioClick.GetComponent<AudioSource>().Play();
			forAllPanels(pausePanel);
			Time.timeScale = 0.0001f;
			break;

		case "RESUME":
			if (PlayerPrefs.GetInt ("REMOVEADS") == 0) {
				AdsManager.Instance.hideBanner ();
			}
			hideMiniMap.SetActive (true);
			audioClick.GetComponent<AudioSource>().Play();
			forAllPanels(hudPanel);
			Time.timeScale = 1.0f;
			break;

		case "HOME":
			audioClick.GetComponent<AudioSource>().Play();
			Time.timeScale = 1.0f;
			Application.LoadLevel("MainMenu");
			break;

		case "RESTART":
			audioClick.GetComponent<AudioSource>().Play();
			Time.timeScale = 1.0f;
			Application.LoadLevel(Application.loadedLevel);
			break;

		// Mode 1 raises nextLevelShowFreeMode and the other modes raise nextLevelShow; both are
		// statics, so they survive loading the menu scene.
		case "NEXT":
			audioClick.GetComponent<AudioSource>().Play();
			Time.timeScale = 1.0f;
			if(PlayerPrefs.GetInt("SHOWONGUI") == 1){
				nextLevelShowFreeMode = true;
			}else{
				nextLevelShow = true;
			}
			Application.LoadLevel("MainMenu");
			break;

		// Cycles the steering input from both off to steering wheel to accelerometer and back to
		// both off. From the initial true/true state, the first press turns both off.
		case "CHANGECONTROL":
			audioClick.GetComponent<AudioSource>().Play();
			if(!issteering && !isaccelometer){
				issteering = true;
				RCC_Settings.Instance.useSteeringWheelForSteering = true;
				RCC_Settings.Instance.useAccelerometerForSteering = false;
			}
			else if(issteering && !isaccelometer)
			{
				isaccelometer = true;
				RCC_Settings.Instance.useSteeringWheelForSteering = false;
				RCC_Settings.Instance.useAccelerometerForSteering = true;
			}
			else 
			{
				issteering = false;
				isaccelometer = false;
				RCC_Settings.Instance.useSteeringWheelForSteering = false;
				RCC_Settings.Instance.useAccelerometerForSteering = false;
			}
			break;
		// In mode 3 this leaves the instructions and starts the same countdown that mode 2 starts
		// in Start.
		case "INSTRUCTIONPANELSTART":
			audioClick.GetComponent<AudioSource>().Play();
			forAllPanels (getReadyGo);
			InvokeRepeating("calling_counter",0f,1f);
			break;
		}
	}
}
