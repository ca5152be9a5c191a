// Game Center stand-in: no service is reached. The local player of this machine signs in, and the achievements
// and scores reported are kept while the program runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameCenter {
	public static event Action<bool> ConnectionState;
	public static string PlayerAlias = "";
	static List<string> achievements = new List<string>();
	static Dictionary<string, long> scores = new Dictionary<string, long>();

	public static void Authenticate(bool signIn, bool showBanner) {
		PlayerAlias = Environment.UserName;
		ConnectionState?.Invoke(true);
	}

	public static void ReportAchievement(string id) {
		achievements.Add(id);
	}

	public static void ShowAchievements() {
		Debug.Log("achievements: " + string.Join(", ", achievements));
	}

	public static void ShowLeaderboard() {
		foreach (KeyValuePair<string, long> s in scores) Debug.Log(s.Key + ": " + s.Value);
	}

	public static void ReportScore(long score, string leaderboardId) {
		scores[leaderboardId] = score;
	}

	public static long GetScore(string leaderboardId) {
		return scores.GetValueOrDefault(leaderboardId);
	}
}
