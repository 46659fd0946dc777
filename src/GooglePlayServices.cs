/*
 * Sets up Google Play Games as the active social platform at startup with a default configuration
 * and debug logging, then signs the player in. UI buttons can then ask by name for sign-in, the
 * leaderboard or the achievements screen.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

using UnityEngine.UI;

public class GooglePlayServices : MonoBehaviour { 

	public Text showLoginMessage;

	void Start () {

		PlayGamesClientConfiguration config = new
			PlayGamesClientConfiguration.Builder()
				.Build();
		// Activate comes after InitializeInstance so that later Social calls go to Play Games.
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool success) => 
		                              {
			// handle success or failure
			if (success) {
				(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.TOP);
			}
		});

	}


	/// <summary>
	/// "LOGINS" signs in again with popups at the bottom; an unknown name does nothing.
	/// </summary>
	public void AllGoogleServices(string serv){

		switch (serv) {

		case "LOGINS":
		
			Social.localUser.Authenticate ((bool success) => {
				// handle success or failure
				if (success) {
					(Social.Active as PlayGamesPlatform).SetGravityForPopups(Gravity.BOTTOM);
				}
			}); 
			break;

				case "LEADERBOARDS":
					PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
			break;

				case "ACHIEVEMENTSS":
					Social.ShowAchievementsUI ();
			break;
		}
	}
}
