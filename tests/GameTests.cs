/*
 * Plays the game through the host's action lines and checks the scripts' effects on objects,
 * statics, PlayerPrefs, console output and the recorded ad and Play Games calls. Each test starts
 * with begin, which resets the statics it covers and loads a scene; nothing runs until a wait
 * steps frames, so Awake and Start come with the first wait. Waits count 0.02 s frames of scaled
 * time, so timing checks sit either side of a delay, such as 2.9 and 3.1 s around 3 s.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	// The statics as at a first start with these menu choices, then the scene loaded as the
	// example host loads it; its first frame has not run yet.
	static void begin (string scene, int mode = 1, int level = 1, int opponents = 2, int car = 0) {
		// Statics outlive a scene load, so each one a test leans on is set back here; without it
		// one test's prefs, time scale or ad records would carry into the next.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		adInitialize.initializeOnce = true;
		AdsManager.Instance.requests.Clear ();
		GameManagerF.nextLevelShow = GameManagerF.nextLevelShowFreeMode = false;
		MainMenu.AllModesValues = mode;
		MainMenu.forCountriesTournamentSelect = level;
		MainMenu.opponentforNextScene = opponents;
		MainMenu.counterCars = car;
		// SHOWONGUI and SETOPPONENTS are stored as the menu's mode and PLAY buttons store them,
		// since a test may start straight in Race.
		PlayerPrefs.SetInt ("SHOWONGUI", mode);
		PlayerPrefs.SetInt ("SETOPPONENTS", opponents);
		Scenes.register ();
		Engine.Load (scene);
	}

	static void act (params string[] lines) {
		foreach (string line in lines) {
			Host.act (line);
		}
	}

	static string printed (params string[] lines) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			act (lines);
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	static GameObject find (string name) { return Engine.Find (name); }

	static T get<T> (string name) { return find (name).GetComponent<T> (); }

	static GameManagerF manager { get { return get<GameManagerF> ("GameManager"); } }

	static string[] ads { get { return AdsManager.Instance.requests.ToArray (); } }

	[Fact]
	public void splash_sets_up_the_ads_once_and_loads_the_menu_3_seconds_later () {
		begin ("Splash");
		// At scale 0.0001 the first frame adds almost no time; the splash is expected to restore
		// 1, so 2.9 s (145 frames) reaches only about 2.88 s, short of the 3 s load, and 0.2 more
		// reaches 3.08.
		Time.timeScale = 0.0001f;
		act ("wait 2.9");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (AdsManager.BannerAtLeft);
		Assert.Equal (new [] { "banner set up test-BannerId", "interstitial set up test-InterstitialId", "Unity ads set up test-unityid", "Heyzap set up test-heyzappid", "AppLovin set up", "AppLovin rewarded video set up", "banner shown at left" }, ads);
		Assert.Equal (0, Application.loadedLevel);
		act ("wait 0.2");
		Assert.Equal (1, Application.loadedLevel);

		AdsManager.Instance.requests.Clear ();
		// Loading Splash again without begin must set up no ads, yet still move on to the menu.
		Engine.Load ("Splash");
		act ("wait 3.1");
		Assert.Empty (ads);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void ad_buttons_reach_the_ad_manager () {
		begin ("Splash");
		act ("wait 0.02");
		AdsManager.Instance.requests.Clear ();
		// Nine clicks but eight records: requestAdmobRewarded is expected to record nothing.
		act ("click showAdmobBanner", "click hideAdmobBanner", "click showAdmobInterstitial", "click hideInterstitial", "click requestAdmobRewarded", "click showAdmobRewarded", "click showUnityAD", "click showHeyzap", "click showTestSuite");
		Assert.Equal (new [] { "banner shown at left", "banner hidden", "interstitial shown", "interstitial hidden", "rewarded video shown", "Unity ad shown", "Heyzap ad shown", "test suite shown" }, ads);
	}

	[Fact]
	public void removed_ads_show_no_banner_or_interstitial () {
		begin ("Splash");
		PlayerPrefs.SetInt ("REMOVEADS", 1);
		act ("wait 0.02");
		Engine.Load ("Race");
		act ("wait 0.02", "click PAUSE");
		Assert.DoesNotContain (ads, a => a.Contains ("shown") || a.Contains ("hidden"));
	}

	[Fact]
	public void play_games_signs_in_and_serves_its_buttons () {
		PlayGamesPlatform.Instance = null;
		Social.Active = null;
		begin ("MainMenu");
		act ("wait 0.02");
		PlayGamesPlatform games = Social.Active as PlayGamesPlatform;
		Assert.Same (PlayGamesPlatform.Instance, games);
		Assert.True (Social.localUser.authenticated);
		Assert.Equal (Gravity.TOP, games.popupGravity);
		act ("click LOGINS");
		Assert.Equal (Gravity.BOTTOM, games.popupGravity);

		// Social reports go to the platform the menu activated, so LEADERBOARDS and ACHIEVEMENTSS
		// print these values; 100.0 prints as 100.
		Social.ReportScore (4500, "YOUR_LEADERBOARD_ID", success => { });
		Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_2", 100.0, success => { });
		Assert.Contains ("leaderboard YOUR_LEADERBOARD_ID: 4500", printed ("click LEADERBOARDS"));
		Assert.Contains ("YOUR_ACHIEVEMENT_ID_2 100%", printed ("click ACHIEVEMENTSS"));
		games.SetGravityForPopups (Gravity.TOP);
		get<GooglePlayServices> ("GooglePlayServices").AllGoogleServices ("OTHER");
		Assert.Equal (Gravity.TOP, games.popupGravity);
	}

	[Fact]
	public void menu_cars_drive_in_and_change_both_ways () {
		// Starting at car 9 puts the wrap at the end: RIGHTCAR gives (9 + 1 + 10) % 10 = 0 and
		// LEFTCAR (0 − 1 + 10) % 10 = 9.
		begin ("MainMenu", car: 9);
		act ("wait 1.02");
		GameObject car9 = find ("Car9");
		Assert.True (car9.activeSelf);
		Assert.Equal (13f, car9.transform.position.z, 0.01f);
		// The side buttons are still locked, so this RIGHTCAR is refused and counterCars stays 9;
		// meeting stopCar leaves the car at z 26 and opens both buttons.
		act ("click RIGHTCAR", "wait 1.2", "enter Car9 stopCar");
		Assert.Equal (9, MainMenu.counterCars);
		Assert.Equal (26f, car9.transform.position.z);
		Assert.True (get<Button> ("LEFTCAR").interactable && get<Button> ("RIGHTCAR").interactable);

		act ("click RIGHTCAR");
		Assert.Equal (0, MainMenu.counterCars);
		Assert.False (get<Button> ("LEFTCAR").interactable || get<Button> ("RIGHTCAR").interactable);
		Assert.True (find ("Car0").activeSelf);
		act ("wait 1");
		// Car9 drives on from z 26, expected 15 further after a second; at endCar it is hidden,
		// put back at z 0, its mover on and forward mover off again.
		Assert.Equal (41f, car9.transform.position.z, 0.01f);
		act ("wait 1", "enter Car9 endCar");
		Assert.False (car9.activeSelf);
		Assert.Equal (0f, car9.transform.position.z);
		Assert.True (car9.GetComponent<MainMenuCarsMove> ().enabled);
		Assert.False (car9.GetComponent<MainMenuCarsMoveForward> ().enabled);

		act ("enter Car0 stopCar", "click LEFTCAR");
		Assert.Equal (9, MainMenu.counterCars);
		Assert.True (car9.activeSelf);
	}

	[Fact]
	public void menu_takes_the_mode_level_and_opponents_and_plays () {
		begin ("MainMenu");
		PlayerPrefs.SetInt ("UNLOCKLEVELS", 3);
		// Tournament with UNLOCKLEVELS 3 opens levels up to 3 + 1 = 4, so LEVEL4 is taken; PLAY
		// only asks for Race, which loads at the end of the next frame.
		act ("wait 0.02", "click TOURNAMENT", "click LEVEL4", "click OPPONENTS7", "click PLAY");
		Assert.Equal (2, MainMenu.AllModesValues);
		Assert.Equal (2, PlayerPrefs.GetInt ("SHOWONGUI"));
		Assert.Equal (4, MainMenu.forCountriesTournamentSelect);
		Assert.Equal (7, PlayerPrefs.GetInt ("SETOPPONENTS"));
		act ("wait 0.02");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void menu_opens_only_the_unlocked_levels_of_each_mode () {
		begin ("MainMenu");
		PlayerPrefs.SetInt ("UNLOCKLEVELS", 3);
		PlayerPrefs.SetInt ("UNLOCKLEVELSKO", 1);
		act ("wait 0.02", "click FREEMODE", "click LEVEL21");
		Assert.Equal (21, MainMenu.forCountriesTournamentSelect);
		// Tournament allows 3 + 1 = 4, so LEVEL5 is refused and 21 stays, then LEVEL4 is taken;
		// knockout allows 1 + 1 = 2, so LEVEL3 is refused and LEVEL2 taken.
		act ("click TOURNAMENT", "click LEVEL5");
		Assert.Equal (21, MainMenu.forCountriesTournamentSelect);
		act ("click LEVEL4", "click KNOCKOUT", "click LEVEL3");
		Assert.Equal (4, MainMenu.forCountriesTournamentSelect);
		act ("click LEVEL2");
		Assert.Equal (2, MainMenu.forCountriesTournamentSelect);
		// Out-of-range calls are ignored: level 0, 11 opponents above opponentstotal, and 1 below
		// the minimum of 2.
		get<MainMenu> ("MainMenu").levelSelect (0);
		get<MainMenu> ("MainMenu").opponentsSelect (11);
		get<MainMenu> ("MainMenu").opponentsSelect (1);
		Assert.Equal (2, MainMenu.forCountriesTournamentSelect);
		Assert.Equal (2, MainMenu.opponentforNextScene);
	}

	[Fact]
	public void exactly_one_driver_card_shows () {
		begin ("MainMenu");
		act ("wait 0.02");
		Assert.Single (Enumerable.Range (0, 4), i => find ("Driver" + i).activeSelf);
	}

	[Fact]
	public void wheels_turn_220_degrees_a_second_slowed_by_the_time_scale () {
		begin ("MainMenu");
		act ("wait 0.1");
		// Car0 is shown by MainMenu.Awake after the first frame took its list of live components,
		// so its wheels start a frame later; reading after 5 frames keeps that out of the count.
		Transform wheel = find ("Car0Wheel0").transform;
		float z = wheel.rotation.z;
		act ("wait 1");
		Assert.Equal (z - 220f, wheel.rotation.z, 0.01f);
		// At half scale each frame's deltaTime is 0.01, so 50 frames turn 110 more, 330 in all.
		Time.timeScale = 0.5f;
		act ("wait 1");
		Assert.Equal (z - 330f, wheel.rotation.z, 0.01f);
	}

	[Fact]
	public void race_set_up_follows_the_menu_choices () {
		begin ("Race", mode: 1, level: 14, opponents: 6, car: 4);
		act ("wait 0.02");
		GameManagerF gm = manager;
		// From level 13 the road is level − 11 (13 gives road2 in the table below), so level 14
		// gives road3, and grass and the crowd side follow the same number.
		Assert.Equal ("road3", gm.roadEnv.mainTexture.name);
		Assert.Equal ("grass3", gm.grassEnv.mainTexture.name);
		Assert.Equal ("grass3", gm.crowdsideroad.mainTexture.name);
		Assert.Equal ("car4", get<MeshRenderer> ("PlayerCarBody").material.name);
		// The player gets 220 + 3 × car number, 232 for car 4, and each opponent 200 plus its
		// level band's bonus, 7 for level 14.
		Assert.Equal (232f, get<RCC_CarControllerV3> ("PlayerCar").maxspeed);
		Assert.Equal (207f, get<RCC_CarControllerV3> ("Opponent9").maxspeed);
		Assert.Equal (6, gm.opponents.Count (o => o.activeSelf));
		Assert.True (find ("Opponent5").activeSelf);
		Assert.Equal (35f, gm.playerCar.transform.position.x);
		Assert.Equal (0.9f, gm.playerCar.transform.position.y);
		Assert.True (gm.hudPanel.activeSelf && get<RCC_CarControllerV3> ("PlayerCar").enabled);
		Assert.False (gm.knockoutTrigger.activeSelf || gm.pausePanel.activeSelf);
		Assert.Contains ("banner hidden", ads);

		// Knockout waits on the instruction panel with the player's controller still off.
		begin ("Race", mode: 3);
		act ("wait 0.02");
		Assert.True (manager.instructionPanel.activeSelf && manager.knockoutTrigger.activeSelf);
		Assert.False (get<RCC_CarControllerV3> ("PlayerCar").enabled);
	}

	[Fact]
	public void race_bands_pick_textures_speeds_and_the_start () {
		// Each row holds a level, its road and the opponents' bonus over 200; the car is level %
		// 10, so the player's expected speed at level 3 is 220 + 3 × 3 = 229.
		foreach ((int level, string road, float bonus) in new [] { (1, "road1", 0f), (2, "road2", 0f), (3, "road3", 3f), (5, "road5", 3f), (6, "road6", 5f), (10, "road10", 5f), (11, "road11", 7f), (12, "road12", 7f), (13, "road2", 7f), (15, "road4", 7f), (16, "road5", 10f), (21, "road10", 10f) }) {
			begin ("Race", level: level, opponents: 4, car: level % 10);
			act ("wait 0.02");
			Assert.Equal (road, manager.roadEnv.mainTexture.name);
			Assert.Equal (200f + bonus, get<RCC_CarControllerV3> ("Opponent0").maxspeed);
			Assert.Equal (220f + 3 * (level % 10), get<RCC_CarControllerV3> ("PlayerCar").maxspeed);
		}
		begin ("Race", opponents: 4);
		act ("wait 0.02");
		Assert.Equal (0f, manager.playerCar.transform.position.x);
		begin ("Race", opponents: 10);
		act ("wait 0.02");
		Assert.Equal (0f, manager.playerCar.transform.position.x);
		begin ("Race", opponents: 9);
		act ("wait 0.02");
		Assert.Equal (35f, manager.playerCar.transform.position.x);
	}

	[Fact]
	public void countdown_shows_ready_go_then_starts_the_cars () {
		begin ("Race", mode: 2, opponents: 3);
		act ("wait 0.02");
		GameManagerF gm = manager;
		Assert.True (gm.getReadyGo.activeSelf && gm.readyGo [0].activeSelf);
		// One step a second: by 2 s the third image and three count sounds, by 3 s the fourth
		// image with the go sound while the player waits, by 4 s no image and the player, HUD and
		// the three opponents' AI on.
		act ("wait 2");
		Assert.True (gm.readyGo [2].activeSelf && !gm.readyGo [0].activeSelf);
		Assert.Equal (3, gm.gamePlayS [0].played);
		act ("wait 1");
		Assert.True (gm.readyGo [3].activeSelf);
		Assert.Equal (1, gm.gamePlayS [1].played);
		Assert.False (get<RCC_CarControllerV3> ("PlayerCar").enabled);
		act ("wait 1");
		Assert.DoesNotContain (gm.readyGo, r => r.activeSelf);
		Assert.True (get<RCC_CarControllerV3> ("PlayerCar").enabled && gm.hudPanel.activeSelf);
		Assert.True (get<RCC_AICarController> ("Opponent2").enabled);
		Assert.False (get<RCC_AICarController> ("Opponent3").enabled);
		act ("wait 2");
		Assert.Equal (1, gm.gamePlayS [1].played);

		begin ("Race", mode: 3);
		act ("wait 0.02", "click INSTRUCTIONPANELSTART", "wait 0.02");
		Assert.True (manager.readyGo [0].activeSelf && !manager.instructionPanel.activeSelf);
	}

	[Fact]
	public void pause_holds_the_countdown_back_until_resume () {
		begin ("Race", mode: 2);
		// Paused in the first frame, 5 s of frames add only 250 × 0.02 × 0.0001 = 0.0005 s of
		// scaled time, so the countdown's calls stay pending until RESUME.
		act ("wait 0.02", "click PAUSE", "wait 5");
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.True (manager.pausePanel.activeSelf);
		Assert.False (get<RCC_CarControllerV3> ("PlayerCar").enabled);
		act ("click RESUME", "wait 4");
		Assert.True (get<RCC_CarControllerV3> ("PlayerCar").enabled);
	}

	[Fact]
	public void hud_copies_laps_and_place_and_holds_the_throttle () {
		begin ("Race", mode: 3);
		// set writes the text field of the first component of getTextLaps that has one, its
		// GUIText.
		act ("wait 0.02", "set getTextLaps text 2/3");
		GeneralEndOfRaceCS.showPosOnGameManager = 4;
		act ("wait 0.02");
		GameManagerF gm = manager;
		Assert.Equal ("2/3", gm.showlap.text);
		Assert.Equal ("4", gm.showFirstPosition.text);
		Assert.DoesNotContain (gm.hidetextOnGameOver, t => t.activeSelf);
		Assert.Contains ("check point", gm.changeText.GetComponent<Text> ().text);
		Assert.True (get<RCC_UIController> ("race_button").pressing);
		act ("set break_button pressing true", "wait 0.02");
		Assert.False (get<RCC_UIController> ("race_button").pressing);

		// begin leaves showPosOnGameManager alone, so the 4 set above carries into this race.
		begin ("Race", mode: 2);
		act ("wait 0.02");
		Assert.Equal ("4", manager.showRestPositions.text);
	}

	[Fact]
	public void knockout_puts_out_the_last_car_through () {
		begin ("Race", mode: 3, opponents: 2);
		// With 2 opponents the third counted pass puts its car out: Opponent0 twice, then
		// Opponent1; LeftTurnOn is no car and must not count. SETOPPONENTS drops from 2 to 1.
		act ("wait 0.02", "enter knockoutTrigger Opponent0", "enter knockoutTrigger LeftTurnOn", "enter knockoutTrigger Opponent0", "enter knockoutTrigger Opponent1");
		Assert.False (find ("Opponent1").activeSelf);
		Assert.True (find ("Opponent0").activeSelf && manager.hideText.activeSelf);
		Assert.Equal (1, get<AudioSource> ("enemyeliminatedSound").played);
		Assert.Equal (1, PlayerPrefs.GetInt ("SETOPPONENTS"));

		begin ("Race", mode: 3, opponents: 2);
		// Here the player makes the third pass and is out; the game over panel is due 3 s later.
		act ("wait 0.02", "enter knockoutTrigger Opponent0", "enter knockoutTrigger Opponent1", "enter knockoutTrigger PlayerCar", "wait 2.9");
		Assert.False (manager.gameOverPanel.activeSelf);
		act ("wait 0.2");
		Assert.True (manager.gameOverPanel.activeSelf);
	}

	[Fact]
	public void knockout_thresholds_follow_the_cars_left () {
		// For each count n, n passes by Opponent0 leave every car in and pass n + 1, by Opponent1,
		// puts it out and restarts the counter at 0; the player's pass n + 1 sets failboolcheck.
		for (int n = 2; n <= 10; n++) {
			begin ("Race", mode: 3, opponents: n);
			act ("wait 0.02");
			for (int i = 0; i < n; i++) {
				act ("enter knockoutTrigger Opponent0");
			}
			Assert.True (find ("Opponent1").activeSelf);
			act ("enter knockoutTrigger Opponent1");
			Assert.False (find ("Opponent1").activeSelf);
			Assert.Equal (n - 1, PlayerPrefs.GetInt ("SETOPPONENTS"));
			Assert.Equal (0, KnoutOutCode.counter);
		}
		for (int n = 2; n <= 10; n++) {
			begin ("Race", mode: 3, opponents: n);
			act ("wait 0.02");
			for (int i = 0; i < n; i++) {
				act ("enter knockoutTrigger PlayerCar");
			}
			Assert.False (KnoutOutCode.failboolcheck);
			act ("enter knockoutTrigger PlayerCar");
			Assert.True (KnoutOutCode.failboolcheck);
		}
	}

	[Fact]
	public void finish_rewards_unlocks_and_reports () {
		begin ("Race", mode: 2, level: 3);
		PlayerPrefs.SetInt ("TOTALSCORE", 1000);
		PlayerPrefs.SetInt ("UNLOCKLEVELS", 2);
		// The player crosses first, crossed = 1, so the finish line sends InvokeGameFinished; the
		// fireworks show at once and the panel about 6 s later.
		act ("wait 0.02", "enter FinishLine PlayerCar");
		GameManagerF gm = manager;
		Assert.True (gm.fireworks_finish.activeSelf);
		act ("wait 5.9");
		Assert.False (gm.gameFinishedPanel.activeSelf);
		act ("wait 0.2");
		Assert.True (gm.gameFinishedPanel.activeSelf && gm.winFreeAndTornamentsResults.activeSelf);
		// A win at level 3 pays 3000, so 1000 + 3000 = 4000, and UNLOCKLEVELS rises from 2 to the
		// level won.
		Assert.Equal (4000, PlayerPrefs.GetInt ("TOTALSCORE"));
		Assert.Equal (3, PlayerPrefs.GetInt ("UNLOCKLEVELS"));
		Assert.Equal ("3000", gm.showRewardOnWinText.text);
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.Equal (100.0, PlayGamesPlatform.Instance.progress ["YOUR_ACHIEVEMENT_ID_3"]);
		Assert.Equal (4000, PlayGamesPlatform.Instance.scores ["YOUR_LEADERBOARD_ID"]);
		Assert.Contains ("interstitial shown", ads);
	}

	[Fact]
	public void unlocks_only_move_forward_and_only_when_the_modes_agree () {
		// A knockout win at level 2 raises UNLOCKLEVELSKO from 1 to 2 and pays 2500.
		begin ("Race", mode: 3, level: 2);
		PlayerPrefs.SetInt ("UNLOCKLEVELSKO", 1);
		act ("wait 0.02", "enter FinishLine PlayerCar", "wait 6.1");
		Assert.Equal (2, PlayerPrefs.GetInt ("UNLOCKLEVELSKO"));
		Assert.Equal (2500, PlayerPrefs.GetInt ("TOTALSCORE"));

		// Unlocks only rise: a win at level 2 leaves UNLOCKLEVELS 5 as it is.
		begin ("Race", mode: 2, level: 2);
		PlayerPrefs.SetInt ("UNLOCKLEVELS", 5);
		act ("wait 0.02", "enter FinishLine PlayerCar", "wait 6.1");
		Assert.Equal (5, PlayerPrefs.GetInt ("UNLOCKLEVELS"));

		// SHOWONGUI says tournament but AllModesValues says knockout: neither unlock moves, yet
		// the 2500 is still paid.
		begin ("Race", mode: 2, level: 2);
		MainMenu.AllModesValues = 3;
		act ("wait 0.02", "enter FinishLine PlayerCar", "wait 6.1");
		Assert.Equal (0, PlayerPrefs.GetInt ("UNLOCKLEVELS") + PlayerPrefs.GetInt ("UNLOCKLEVELSKO"));
		Assert.Equal (2500, PlayerPrefs.GetInt ("TOTALSCORE"));

		begin ("Race", mode: 1, level: 2);
		act ("wait 0.02", "enter FinishLine PlayerCar", "wait 6.1");
		Assert.Equal (0, PlayerPrefs.GetInt ("TOTALSCORE"));
		Assert.False (manager.winFreeAndTornamentsResults.activeSelf);
	}

	[Fact]
	public void game_over_shows_its_panel_3_seconds_later () {
		begin ("Race", mode: 2);
		// Opponent0 crosses first, so the player's crossed is 2 and the finish line sends
		// InvokeGameOver.
		act ("wait 0.02", "enter FinishLine Opponent0", "enter FinishLine PlayerCar", "wait 2.9");
		Assert.False (manager.gameOverPanel.activeSelf);
		act ("wait 0.2");
		Assert.True (manager.gameOverPanel.activeSelf);
		Assert.False (manager.hideMiniMap.activeSelf);
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.Contains ("interstitial shown", ads);
	}

	[Fact]
	public void pause_and_resume () {
		begin ("Race");
		act ("wait 0.02");
		AdsManager.Instance.requests.Clear ();
		act ("click PAUSE");
		GameManagerF gm = manager;
		Assert.Contains ("interstitial shown", ads);
		Assert.True (gm.pausePanel.activeSelf);
		Assert.False (gm.hudPanel.activeSelf || gm.hideMiniMap.activeSelf);
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.Equal (1, get<AudioSource> ("audioClick").played);
		act ("click RESUME");
		Assert.Equal ("banner hidden", ads.Last ());
		Assert.True (gm.hudPanel.activeSelf && gm.hideMiniMap.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void home_restart_and_next () {
		begin ("Race", mode: 2, level: 1);
		// NEXT's load of the menu ends the first frame; in the second the menu's Start picks level
		// 1 + 1 = 2 and presses PLAY, whose load of Race ends that frame.
		act ("wait 0.02", "enter FinishLine PlayerCar", "wait 6.1", "click NEXT", "wait 0.04");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (2, MainMenu.forCountriesTournamentSelect);
		act ("wait 0.02");
		Assert.Equal ("road2", manager.roadEnv.mainTexture.name);
		Assert.False (GameManagerF.nextLevelShow);

		GameManagerF before = manager;
		act ("click RESTART", "wait 0.02");
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotSame (before, manager);
		act ("click PAUSE", "click HOME", "wait 0.02");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void change_control_cycles_the_steering () {
		begin ("Race");
		act ("wait 0.02");
		// CHANGECONTROL steps through neither, the wheel, the accelerometer and neither again.
		foreach ((bool wheel, bool accelerometer) in new [] { (false, false), (true, false), (false, true), (false, false) }) {
			act ("click CHANGECONTROL");
			Assert.Equal (wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
			Assert.Equal (accelerometer, RCC_Settings.Instance.useAccelerometerForSteering);
		}
	}

	[Fact]
	public void player_triggers_show_signs_and_cut_speed () {
		begin ("Race");
		act ("wait 0.02", "enter PlayerCar LeftTurnOn", "wait 4.9");
		Assert.True (manager.leftSign.activeSelf);
		act ("wait 0.2");
		Assert.False (manager.leftSign.activeSelf);

		RCC_CarControllerV3 car = get<RCC_CarControllerV3> ("PlayerCar");
		Rigidbody body = get<Rigidbody> ("PlayerCar");
		// 50 is kept but 51 is cut to 5 while CarBreaksTrig holds; exit clears CarBreaksOnTurn.
		act ("set PlayerCar speed 50", "enter PlayerCar CarBreaksTrig");
		Assert.Equal (50f, car.speed);
		Assert.True (PlayerAddition.CarBreaksOnTurn);
		act ("set PlayerCar speed 51", "enter PlayerCar CarBreaksTrig");
		Assert.Equal (5f, car.speed);
		act ("exit PlayerCar CarBreaksTrig");
		Assert.False (PlayerAddition.CarBreaksOnTurn);

		// In the speed breaker 120 becomes 60 and the mass 2800; the second breaker gives 1300,
		// and exit restores the 1700 set when the scene was built.
		act ("set PlayerCar speed 120", "stay PlayerCar PlayerCarSpeedBreaker");
		Assert.Equal (60f, car.speed);
		Assert.Equal (2800f, body.mass);
		act ("stay PlayerCar PlayerCarSpeedBreaker1");
		Assert.Equal (1300f, body.mass);
		act ("exit PlayerCar PlayerCarSpeedBreaker");
		Assert.Equal (1700f, body.mass);
	}
}
