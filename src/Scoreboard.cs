using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The ten best wins, kept in PlayerPrefs. A score is the game time of a win in seconds; fewer
/// seconds rank higher.
/// </summary>
public class Scoreboard : MonoBehaviour {

	private static int MAX_SCORES = 10;
	private static string COUNT_KEY = "highscore.count";
	private static string KEY_PREFIX = "highscore.";
	private static string NAME_POSTFIX = ".name";
	private static string TIME_POSTFIX = ".time";

	private static Scoreboard instance;

	private List<string> names = new List<string>();
	private List<float> times = new List<float>();
	private bool highScoreLoaded = false;

	void Start() {
		instance = this;
	}

	public static Scoreboard getInstance() {
		return instance;
	}

	public void loadHighScores() {
		names.Clear();
		times.Clear();
		int count = Mathf.Min(PlayerPrefs.GetInt(COUNT_KEY), MAX_SCORES);
		for (int i = 0; i < count; i++) {
			names.Add(PlayerPrefs.GetString(KEY_PREFIX + i + NAME_POSTFIX));
			times.Add(PlayerPrefs.GetFloat(KEY_PREFIX + i + TIME_POSTFIX));
		}
		highScoreLoaded = true;
	}

	public bool isHighScoreLoaded() {
		return highScoreLoaded;
	}

	/// <summary>
	/// True if the current game's time would enter the list: the list is not full yet or the time
	/// beats the slowest entry.
	/// </summary>
	public bool isHighScore() {
		float time = getCurrentGameTime();
		return times.Count < MAX_SCORES || time < times[times.Count - 1];
	}

	/// <summary>
	/// Puts the current game's time under the name into the list, after any equal times, keeps the
	/// best ten, saves and shows them.
	/// </summary>
	public void addScoreAndShow(string name) {
		float time = getCurrentGameTime();
		int index = 0;
		while (index < times.Count && times[index] <= time) {
			index++;
		}
		names.Insert(index, name);
		times.Insert(index, time);
		if (times.Count > MAX_SCORES) {
			names.RemoveAt(MAX_SCORES);
			times.RemoveAt(MAX_SCORES);
		}
		saveHighScores();
		showScore();
	}

	public void showScore() {
		List<string> lines = new List<string>();
		for (int i = 0; i < times.Count; i++) {
			lines.Add((i + 1) + ". " + names[i] + "  " + times[i].ToString("0.0", CultureInfo.InvariantCulture) + " s");
		}
		HUDDisplay.getInstance().showScoreboardTitleText(I18n.getMessage("scoreboard.title"));
		HUDDisplay.getInstance().showScoreboardScoresText(string.Join("\n", lines));
	}

	public void hide() {
		HUDDisplay.getInstance().hideScoreboardTitleText();
		HUDDisplay.getInstance().hideScoreboardScoresText();
	}

	private void saveHighScores() {
		PlayerPrefs.SetInt(COUNT_KEY, times.Count);
		for (int i = 0; i < times.Count; i++) {
			PlayerPrefs.SetString(KEY_PREFIX + i + NAME_POSTFIX, names[i]);
			PlayerPrefs.SetFloat(KEY_PREFIX + i + TIME_POSTFIX, times[i]);
		}
	}

	private float getCurrentGameTime() {
		return PlayingField.getInstance().getGameStatistics().getGameTime();
	}
}
