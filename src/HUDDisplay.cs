/*
 * Heads-up display singleton holding the main, title and scoreboard texts, the username input with
 * its OK button, and the stick and kubb icon displays. The instance is set in Start, so
 * getInstance returns null before then, and Start hides the main, title and scoreboard texts.
 * States show and hide elements through the paired show and hide methods. flashMainText shows the
 * main text for a limited time through a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUDDisplay: MonoBehaviour
{
	public Text MainText;
	public Text TitleText;
	public Text ScoreboardTitleText;
	public Text ScoreboardScoresText;
	public Text ScoreboardUsernameText;
	public GameObject ScoreboardUsernameInput;
	public GameObject ScoreboardUsernameInputOKBtn;
	public ShowIconsController stickToShootDisplay;
	public ShowIconsController kubbsToShootDisplay;
	public PlayingField playingField;
	private static HUDDisplay instance;
	/// <summary>
	/// Handle of the running flash coroutine, kept so a newer flash can stop it.
	/// </summary>
	private Coroutine mainTextFlash;

	private void Start()
	{
		instance = this;
		MainText.enabled = false;
		TitleText.enabled = false;
		ScoreboardTitleText.enabled = false;
		ScoreboardScoresText.enabled = false;
	}

	/// <summary>
	/// Chooses the canvas camera from the playing field by platform: the VR camera on computer VR,
	/// otherwise the non-VR camera.
	/// </summary>
	public void setCamera(Camera camera)
	{
		if (PlatformUtil.getInstance().isComputerVR())
		{
			GetComponent<Canvas>().worldCamera = playingField.vrCamera;
		}
		else
		{
			GetComponent<Canvas>().worldCamera = playingField.nonVrCamera;
		}
	}

	/// <summary>
	/// Hides only the main and title texts; scoreboard texts stay as they are.
	/// </summary>
	internal void disableAllText()
	{
		MainText.enabled = false;
		TitleText.enabled = false;
	}

	public void showTitleSubText(string text)
	{
		TitleText.text = text;
		TitleText.enabled = true;
	}

	public void hideTitleSubText()
	{
		TitleText.enabled = false;
	}

	public void showScoreboardTitleText(string text)
	{
		ScoreboardTitleText.text = text;
		ScoreboardTitleText.enabled = true;
	}

	public void hideScoreboardTitleText()
	{
		ScoreboardTitleText.enabled = false;
	}

	public void showScoreboardScoresText(string text)
	{
		ScoreboardScoresText.text = text;
		ScoreboardScoresText.enabled = true;
	}

	public void hideScoreboardScoresText()
	{
		ScoreboardScoresText.enabled = false;
	}

	public void showScoreboardUsernameText()
	{
		ScoreboardUsernameText.text = I18n.getMessage("enter.username");
		ScoreboardUsernameText.enabled = true;
	}

	public void hideScoreboardUsernameText()
	{
		ScoreboardUsernameText.enabled = false;
	}

	/// <summary>
	/// The field is activated, enabled, selected and focused in that order, so typing goes straight
	/// into it.
	/// </summary>
	public void showScoreboardUsernameInput()
	{
		ScoreboardUsernameInput.SetActive(true);
		ScoreboardUsernameInput.GetComponent<InputField>().enabled = true;
		ScoreboardUsernameInput.GetComponent<InputField>().Select();
		ScoreboardUsernameInput.GetComponent<InputField>().ActivateInputField();
		ScoreboardUsernameInputOKBtn.SetActive(true);
	}

	public string getScoreboardUsernameInput()
	{
		return ScoreboardUsernameInput.GetComponent<InputField>().text;
	}

	public Button getScoreboardUsernameInputOkButton()
	{
		return ScoreboardUsernameInputOKBtn.GetComponent<Button>();
	}

	/// <summary>
	/// The text is cleared first so the next time the field is shown it starts empty.
	/// </summary>
	public void hideScoreboardUsernameInput()
	{
		ScoreboardUsernameInput.GetComponent<InputField>().text = string.Empty;
		ScoreboardUsernameInput.GetComponent<InputField>().DeactivateInputField();
		ScoreboardUsernameInput.GetComponent<InputField>().enabled = false;
		ScoreboardUsernameInput.SetActive(false);
		ScoreboardUsernameInputOKBtn.SetActive(false);
	}

	/// <summary>
	/// Defaults to a five-second flash.
	/// </summary>
	public void flashMainText(string newText)
	{
		flashMainText(newText, 5);
	}

	public void flashMainText(string newText, float seconds)
	{
		// A newer flash stops the earlier one's timer, so that cannot hide the newer text early.
		if (mainTextFlash != null)
		{
			StopCoroutine(mainTextFlash);
		}
		mainTextFlash = StartCoroutine(mainTextCoroutine(newText, seconds));
	}

	/// <summary>
	/// If A is flashed for 5 seconds at time 0 and B at time 3, A's coroutine is stopped and B
	/// stays visible until time 8.
	/// </summary>
	IEnumerator mainTextCoroutine(string newText, float seconds)
	{
		MainText.text = newText;
		MainText.enabled = true;
		yield return new WaitForSeconds(seconds);
		MainText.enabled = false;
	}

	public static HUDDisplay getInstance()
	{
		return instance;
	}

	public ShowIconsController getSticksToShootDisplay() {
		return stickToShootDisplay;
	}

	public ShowIconsController getKubbsToShootDisplay() {
		return kubbsToShootDisplay;
	}
}
