/*
 * Drives the about screen: Escape or the back button loads the Android main menu scene, and the
 * build label is rewritten every frame from the build time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AboutMenuController : MonoBehaviour
{
	public Text buildText;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			backButtonPressed();
		}
		buildText.text = "Build " + BuildtimeInfo.DateTimeString();
	}

	public void backButtonPressed() {
		 SceneManager.LoadScene(Scenes.KubbMenuAndroid);
	}
	public void homepageButtonPressed()
	{
		 Application.OpenURL("https://homepage.example/the-kubb-game");
	}
}
