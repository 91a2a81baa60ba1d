/*
 * Screen shown when AR cannot be used: Escape or back returns to the Android main menu, and
 * another button opens the page listing supported devices.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ArNotWorkingMenuController : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			backButtonPressed();
		}
	}

	public void backButtonPressed()
	{
		SceneManager.LoadScene(Scenes.KubbMenuAndroid);
	}
	public void showSupportedButtonPressed()
	{
		Application.OpenURL("https://developers.google.com/ar/discover/#supported_devices");
	}
}
