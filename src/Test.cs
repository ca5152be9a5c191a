/*
 * Exercises Game Center: Start subscribes to connection changes and authenticates. OnGUI draws
 * five large buttons that report an achievement, open the achievements or leaderboard views, post
 * a score of 100, and log the player's score.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
	void Start() {
		GameCenter.ConnectionState += GameCenter_ConnectionState;
		GameCenter.Authenticate(true, true);

	}
	void OnGUI() {
		if(GUI.Button(new Rect(10, 10, 200, 200), "Report achievement")) {
			// Report some achievement in actual for your game
			GameCenter.ReportAchievement("com.dorrorel.ufohotseat.firstwin");
		}
		
		if(GUI.Button(new Rect(10, 220, 200, 200), "Show achievements")) {
			GameCenter.ShowAchievements();
		}
		
		if(GUI.Button(new Rect(10, 430, 200, 200), "Show leaderboard")) {
			GameCenter.ShowLeaderboard();
		}
		
		if(GUI.Button(new Rect(220, 10, 200, 200), "Post 100 scores to leaderbaord")) {
			GameCenter.ReportScore(100, "you leaderboard id");
		}
		
		if(GUI.Button(new Rect(220, 220, 200, 200), "Get all scores")) {
			ShowScores("you leaderboard id");
		}
	}


	
	/// <summary>
	/// Logs the player alias with online or offline status whenever the connection changes.
	/// </summary>
	void GameCenter_ConnectionState (bool _online) {
		Debug.Log (string.Format("{0} player is {1}", GameCenter.PlayerAlias , (_online ? "online" : "offline")));
	}
	
	void ShowScores(string _categoryID) {
		Debug.Log (string.Format("{0} player have {1} scores in {2} table", GameCenter.PlayerAlias , (GameCenter.GetScore(_categoryID)), _categoryID));
	}
}
