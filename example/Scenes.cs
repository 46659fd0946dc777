// The engine's part that the Unity scenes play: the three scenes of the build, Splash, MainMenu and
// Race, made in code with the objects and references that the scripts use. Textures and materials
// are blank placeholders with names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load after the old scene's objects are cleared, creates named
/// objects, attaches the game's scripts, links their references and wires button clicks to handlers
/// through closures. No script runs during a build: Awake and Start come with the first frame after
/// the load, for objects active by then. obj, button and fill are the shared helpers; fill goes
/// after the explicit assignments, since it only fills fields still null.
/// </summary>
public static class Scenes {

	public static void register () {
		// Build order fixes the indices that Application.loadedLevel reports: Splash 0, MainMenu
		// 1, Race 2.
		Engine.scenes = new List<(string, Action)> { ("Splash", splash), ("MainMenu", menu), ("Race", race) };
	}

	static GameObject obj (string name, bool active = true, string tag = "Untagged", GameObject parent = null) {
		// The constructor adds the object to Engine.objects, so creation order is the order
		// Engine.Find sees; a hidden parent hides the child too.
		GameObject g = new GameObject (name) { tag = tag };
		g.SetActive (active);
		g.transform.parent = parent?.transform;
		return g;
	}

	/// <summary>
	/// An object of that name already in the scene gets the Button; otherwise a new active object
	/// is made.
	/// </summary>
	static void button (string name, Action click) {
		(Engine.Find (name) ?? obj (name)).AddComponent<Button> ().onClick.AddListener (click);
	}

	// Each GameObject or Text field that the scene left empty gets an object of the field's name.
	static void fill (Component c) {
		// Value-type fields box to non-null and arrays such as GameObject[] match neither type, so
		// both are left as they are.
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.GetValue (c) == null)) {
			if (f.FieldType == typeof (GameObject)) {
				f.SetValue (c, obj (f.Name));
			} else if (f.FieldType == typeof (Text)) {
				f.SetValue (c, obj (f.Name).AddComponent<Text> ());
			}
		}
	}

	static void playGamesButtons (GooglePlayServices play) {
		foreach (string word in new [] { "LOGINS", "LEADERBOARDS", "ACHIEVEMENTSS" }) {
			button (word, () => play.AllGoogleServices (word));
		}
		fill (play);
	}

	static void splash () {
		adInitialize ad = obj ("adInitialize").AddComponent<adInitialize> ();
		foreach (string id in new [] { "BannerId", "InterstitialId", "unityid", "heyzappid" }) {
			// The four ids must be non-public instance fields of adInitialize; each gets test- and
			// its own name, so BannerId holds test-BannerId.
			typeof (adInitialize).GetField (id, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (ad, "test-" + id);
		}
		// Each public method declared on adInitialize itself becomes a button of the same name
		// that calls it with no arguments.
		foreach (MethodInfo m in typeof (adInitialize).GetMethods (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			button (m.Name, () => m.Invoke (ad, null));
		}
	}

	static void menu () {
		MainMenu menu = obj ("MainMenu").AddComponent<MainMenu> ();
		menu.startCar = obj ("startCar");
		// The poses need colliders so that the host's enter can deliver stopCar and endCar, with
		// their tags and z positions, to a car.
		menu.stopCar = obj ("stopCar", true, "StopPos");
		menu.stopCar.transform.position = new Vector3 (0f, 0f, 26f);
		menu.stopCar.AddComponent<Collider> ();
		menu.endCar = obj ("endCar", true, "EndPos");
		menu.endCar.transform.position = new Vector3 (0f, 0f, 56f);
		menu.endCar.AddComponent<Collider> ();
		menu.allFormulaOneCars = new GameObject [10];
		for (int i = 0; i < 10; i++) {
			// Each car starts hidden, with its mover on and its forward mover off; MainMenu.Awake
			// shows the one at counterCars and changeCar swaps the two movers.
			GameObject car = menu.allFormulaOneCars [i] = obj ("Car" + i, false);
			car.AddComponent<MainMenuCarsMove> ();
			car.AddComponent<MainMenuCarsMoveForward> ().enabled = false;
			car.AddComponent<Collider> ();
			for (int w = 0; w < 4; w++) {
				obj ("Car" + i + "Wheel" + w, true, "Untagged", car).AddComponent<WheelRotation> ();
			}
		}
		foreach (string word in new [] { "LEFTCAR", "RIGHTCAR", "FREEMODE", "TOURNAMENT", "KNOCKOUT", "PLAY" }) {
			button (word, () => menu.AllBtnFunctions (word));
		}
		menu.leftcarbtn = Engine.Find ("LEFTCAR");
		menu.rightcarbtn = Engine.Find ("RIGHTCAR");
		// The side buttons start locked, so the host refuses a click on them until they are made
		// interactable again.
		menu.leftcarbtn.GetComponent<Button> ().interactable = false;
		menu.rightcarbtn.GetComponent<Button> ().interactable = false;
		for (int i = 1; i <= 21; i++) {
			// A copy per pass is needed: sharing i, every button would pass 22, its value after
			// the loop, which levelSelect ignores.
			int level = i;
			button ("LEVEL" + i, () => menu.levelSelect (level));
		}
		for (int i = 2; i <= MainMenu.opponentstotal; i++) {
			int number = i;
			button ("OPPONENTS" + i, () => menu.opponentsSelect (number));
		}
		playGamesButtons (obj ("GooglePlayServices").AddComponent<GooglePlayServices> ());
		obj ("SelectPlayerDetails").AddComponent<SelectPlayerDetails> ().showDriverDetails = Enumerable.Range (0, 4).Select (i => obj ("Driver" + i, false)).ToArray ();
	}

	static GameObject sound (string name) {
		GameObject g = obj (name);
		g.AddComponent<AudioSource> ();
		return g;
	}

	static void race () {
		GameObject manager = obj ("GameManager");
		GameManagerF gm = manager.AddComponent<GameManagerF> ();
		gm.opponents = new GameObject [MainMenu.opponentstotal];
		for (int i = 0; i < MainMenu.opponentstotal; i++) {
			GameObject car = gm.opponents [i] = obj ("Opponent" + i, false);
			// Opponents stand 5 apart on x, so OpponentN is at 5N, Opponent7 at 35.
			car.transform.position = new Vector3 (5f * i, 0f, 0f);
			car.AddComponent<RCC_CarControllerV3> ().maxspeed = 200f;
			car.AddComponent<RCC_AICarController> ().enabled = false;
			// The collider sits two levels down, tagged Opponent; the host finds it under
			// OpponentN, and the finish line counts a car by that tag.
			obj ("Opponent" + i + "Collider", true, "Opponent", obj ("Opponent" + i + "Body", true, "Untagged", car)).AddComponent<Collider> ();
		}
		gm.playerCar = obj ("PlayerCar", true, "Player");
		gm.playerCar.AddComponent<Collider> ();
		gm.playerCar.AddComponent<RCC_CarControllerV3> ().enabled = false;
		gm.playerCar.AddComponent<PlayerAddition> ();
		gm.playerCar.AddComponent<Rigidbody> ().mass = 1700f;
		gm.PlayerCarMeshForMatrial = obj ("PlayerCarBody", true, "Untagged", gm.playerCar);
		gm.PlayerCarMeshForMatrial.AddComponent<MeshRenderer> ();
		gm.forNumberCars = Enumerable.Range (0, 10).Select (i => new Material { name = "car" + i }).ToArray ();
		gm.roadEnv = new Material { name = "road" };
		gm.grassEnv = new Material { name = "grass" };
		gm.crowdsideroad = new Material { name = "crowdsideroad" };
		gm.roadsNew = Enumerable.Range (0, 12).Select (i => new Texture { name = "road" + (i + 1) }).ToArray ();
		gm.newGrass = Enumerable.Range (0, 12).Select (i => new Texture { name = "grass" + (i + 1) }).ToArray ();
		gm.readyGo = Enumerable.Range (0, 4).Select (i => obj ("readyGo" + i, false)).ToArray ();
		gm.gamePlayS = new [] { sound ("countSound").GetComponent<AudioSource> (), sound ("goSound").GetComponent<AudioSource> () };
		gm.hidetextOnGameOver = new [] { obj ("gameOverText0"), obj ("gameOverText1") };
		gm.audioClick = sound ("audioClick");
		gm.enemyeliminatedSound = sound ("enemyeliminatedSound");
		gm.leftSign = obj ("leftSign", false);
		gm.rightSign = obj ("rightSign", false);
		gm.hideText = obj ("hideText", false);
		gm.race_button = obj ("race_button");
		gm.race_button.AddComponent<RCC_UIController> ();
		gm.break_button = obj ("break_button");
		gm.break_button.AddComponent<RCC_UIController> ();
		gm.getTextLaps = obj ("getTextLaps");
		gm.getTextLaps.AddComponent<GUIText> ().text = "1/3";
		gm.changeText = obj ("changeText");
		gm.changeText.AddComponent<Text> ();
		gm.knockoutTrigger = obj ("knockoutTrigger");
		gm.knockoutTrigger.AddComponent<KnoutOutCode> ();
		// Kept after the explicit assignments: run earlier, it would create placeholder objects
		// with the same names first, and Engine.Find would return those.
		fill (gm);
		// The finish line sends InvokeGameFinished or InvokeGameOver to this object, which holds
		// GameManagerF.
		obj ("FinishLine").AddComponent<GeneralEndOfRaceCS> ().gameManager = manager;
		foreach (string tag in new [] { "LeftTurnOn", "RightTurnOn", "CarBreaksTrig", "PlayerCarSpeedBreaker", "PlayerCarSpeedBreaker1" }) {
			obj (tag, true, tag).AddComponent<Collider> ();
		}
		foreach (string word in new [] { "PAUSE", "RESUME", "HOME", "RESTART", "NEXT", "CHANGECONTROL", "INSTRUCTIONPANELSTART" }) {
			button (word, () => gm.AllBtnFunctions (word));
		}
		// The race's Play Games buttons reach the same services from the game manager's object.
		playGamesButtons (manager.AddComponent<GooglePlayServices> ());
	}
}
