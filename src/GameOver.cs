/*
 * Runs the game-over screen. Start takes the kill count from EnemyManager.deaths, updates the
 * stored high score in PlayerPrefs and shows both values. On Android it also registers Google Play
 * event handlers and starts the connection. The public methods reload scene 1, return to scene 0,
 * submit the kills to the leaderboard or show it. OnDestroy removes the five handlers Start added,
 * as long as their singletons still exist.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

    private const string MY_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
    private const string LEADERBOARD_NAME = "leaderboard_highscores";
	/// <summary>
	/// Used only by OnLeaderboardsLoaded; submitting and showing the board use LEADERBOARD_NAME
	/// instead.
	/// </summary>
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public dfLabel scoreLabel, highscoreLabel;
	
	private int kills;
	/// <summary>
	/// Written by the connection and player handlers, but never read in this class.
	/// </summary>
	private string playerLabel;

    public void ReloadLevel() {
        Application.LoadLevel(1);
    }

    public void BackToMenu() {
        Application.LoadLevel(0);
    }

    public void ShareResult() {

        if (Application.platform == RuntimePlatform.Android) {
            // Submits the raw kill count, not the ten-per-kill score shown during play. The result
            // arrives through score_submited.
            Singletone<GooglePlayManager>.instance.submitScore(LEADERBOARD_NAME, kills);
        }
    }

    public void ShowBoards() {

        if (Application.platform == RuntimePlatform.Android) {
            Singletone<GooglePlayManager>.instance.showLeaderBoard(LEADERBOARD_NAME);
        }
    }

	void Start () {

		kills = EnemyManager.deaths;

		// A missing key reads as 0, so the first run stores kills directly. For example, with 12
		// stored, 15 kills saves 15, while 10 kills keeps 12.
		if (PlayerPrefs.GetInt("highscore") > 0) {

			if (kills > PlayerPrefs.GetInt("highscore")) {

				PlayerPrefs.SetInt("highscore", kills);
				PlayerPrefs.Save();
			}
		}
		else {

			PlayerPrefs.SetInt("highscore", kills);
			PlayerPrefs.Save();
		}

        if (Application.platform == RuntimePlatform.Android) {

            Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
            Singletone<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);

            Singletone<GooglePlayManager>.instance.addEventListener("achievement_updated", OnAchivementUpdated);
            Singletone<GooglePlayManager>.instance.addEventListener("player_loaded", OnPlayerInfoLoaded);
            Singletone<GooglePlayManager>.instance.addEventListener("score_submited", OnScoreSubmited);

            // The handlers are added first. If the player is already connected, the player load
            // starts at once instead of waiting for player_connected.
            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
                OnPlayerConnected();
            }

            Singletone<GooglePlayConnection>.instance.start(5);
        }

        scoreLabel.Text = kills.ToString();
        // Read back after the update, so the shown high score is never below kills.
        highscoreLabel.Text = PlayerPrefs.GetInt("highscore").ToString();
	}
	
	
	//--------------------------------------
	//  EVENTS
	//--------------------------------------
	
	private void OnPlayerConnected() {

		// The result comes back through player_loaded to OnPlayerInfoLoaded.
		Singletone<GooglePlayManager>.instance.loadPlayer();
	}
	
	private void OnPlayerDisconnected() {
        playerLabel = "Disconnected";
	}
	
	private void OnAchivementUpdated(CEvent e)  {
		// Because of the as cast, r is null if the event data is not a GooglePlayResult.
		GooglePlayResult r = e.data as GooglePlayResult;
		AndroidNative.showMessage("Achivement Update ", "Id: " +  r.achievementId + "\n status: " + r.message);
	}
	
	private void OnPlayerInfoLoaded(CEvent e) {
		
		GooglePlayResult result = e.data as GooglePlayResult;

        if (result.isSuccess) {
            playerLabel = Singletone<GooglePlayManager>.instance.player.name;
        }
        else {
            playerLabel = "error" + result.message;
        }
	}
	
	private void OnLeaderboardsLoaded(CEvent e)  {
		// Removes itself first, so it handles one load per registration.
		Singletone<GooglePlayManager>.instance.removeEventListener("leaderboards_loeaded", OnLeaderboardsLoaded);
		
		GooglePlayResult result = (GooglePlayResult) e.data;
		if(result.isSuccess) {
			
			if(Singletone<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID) == null) {
				AndroidNative.showMessage("Leader boards loaded", "YOUR_LEADERBOARD_ID not found in leader boards list");
			} else {
				// Shows the public all-time score of the board found by LEADERBOARD_ID.
				AndroidNative.showMessage("Leadeboards", Singletone<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID).GetScore(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME).ToString());
			}
			
			
		} else {
			AndroidNative.showMessage("OnLeaderBoardsLoaded error: ", result.message);
		}
	}
	
	private void OnScoreSubmited(CEvent e) {
		GooglePlayResult result = (GooglePlayResult) e.data;
		AndroidNative.showMessage("Score submitted", result.message);
	}
	
	void OnDestroy() {

        if (Application.platform == RuntimePlatform.Android) {

            // Each singleton is checked separately, and its handlers are removed only while it
            // still exists.
            if (!Singletone<GooglePlayConnection>.IsDestroyed) {
                Singletone<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
                Singletone<GooglePlayConnection>.instance.removeEventListener("player_disconnected", OnPlayerDisconnected);
            }

            if (!Singletone<GooglePlayManager>.IsDestroyed) {
                Singletone<GooglePlayManager>.instance.removeEventListener("achievement_updated", OnAchivementUpdated);
                Singletone<GooglePlayManager>.instance.removeEventListener("player_loaded", OnPlayerInfoLoaded);
                Singletone<GooglePlayManager>.instance.removeEventListener("score_submited", OnScoreSubmited);
            }
        }
    }
}
