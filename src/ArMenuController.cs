/*
 * Handles the AR scale menu. Both play buttons record the AR choice and the table or floor scale
 * on the MenuChoices singleton before loading the loading scene, and Escape returns to the Android
 * main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ArMenuController : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			backButtonPressed();
		}
	}

	public void playOnTablePressed() {
		MenuChoices.getInstance().setPlayInArChoosen();
		MenuChoices.getInstance().setplayInArSmallScaleChoosen();
		SceneManager.LoadScene(Scenes.KubbLoading);
	}

	public void playOnFloorPressed()
	{
		MenuChoices.getInstance().setPlayInArChoosen();
		MenuChoices.getInstance().setplayInArLargeScaleChoosen();
		SceneManager.LoadScene(Scenes.KubbLoading);
	}

	public void backButtonPressed()
	{
		SceneManager.LoadScene(Scenes.KubbMenuAndroid);
	}
}
