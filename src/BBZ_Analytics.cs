/*
 * Eagerly created singleton over Unity's experimental AnalyticsEvent API. Each method packs its
 * arguments into a string-keyed dictionary and sends one standard or custom event.
 * ConsumableSpent, LevelFail and SharedHighscore attach the current total session count read from
 * AnalyticsSessionTracker. GameStart and GameEnded take the session number as a parameter instead.
 */
using System;
using System.Collections.Generic;
using Plugins.AER.Scripts;
using UnityEngine.Analytics.Experimental;

public class BBZ_Analytics {

	/// <summary>
	/// Created during static initialization, so every caller gets this same instance without any
	/// locking.
	/// </summary>
	private static readonly BBZ_Analytics _instance = new BBZ_Analytics ();

	public static BBZ_Analytics Instance {
		get { return _instance; }
	}

	public void GameStart(int sessionNumber) {
		IDictionary<string, object> data = new Dictionary<string, object> {
			{"session_number", sessionNumber}
		};
		AnalyticsEvent.GameStart (data);
	}

	public void ConsumableSpent(string consumableName, int consumableAmount, int consumableBalance, string itemReceived) {
		IDictionary<string, object> data = new Dictionary<string, object> {
			{"consumable_name", consumableName},
			{"consumable_amount", consumableAmount},
			{"consumable_balance", consumableBalance},
			{"item_received", itemReceived},
			{"session_number", AnalyticsSessionTracker.Instance.TotalSessions}
		};
		AnalyticsEvent.Custom(
			"consumable_spent",
			data);
	}

	public void LevelFail(string levelName, int collectedBeats, bool usedShieldBoost, bool usedBeatMultiplierBoost,
	                        int highscore) {
		IDictionary<string, object> data = new Dictionary<string, object> {
			{"collected_beats", collectedBeats},
			{"used_shield_boost", usedShieldBoost},
			{"used_beat_multiplier_boost", usedBeatMultiplierBoost},
			{"highscore", highscore},
			{"session_number", AnalyticsSessionTracker.Instance.TotalSessions}
		};
		// The level name is passed as the event's own argument rather than inside the data
		// dictionary.
		AnalyticsEvent.LevelFail(levelName, data);
	}

	public void SharedHighscore(string currentMenuName, int highscore) {
		IDictionary<string, object> data = new Dictionary<string, object> {
			{"current_menu", currentMenuName},
			{"highscore", highscore},
			{"session_number", AnalyticsSessionTracker.Instance.TotalSessions}
		};
		AnalyticsEvent.Custom("shared_highscore", data);
	}

	public void GameEnded(string levelName, int sessionNumber, float sessionDurationInMinutes) {
		IDictionary<string, object> data = new Dictionary<string, object> {
			{"session_number", sessionNumber},
			{"session_duration_minutes", Math.Round(sessionDurationInMinutes, 2)},
		};
		AnalyticsEvent.GameOver(levelName, data);
	}
}
