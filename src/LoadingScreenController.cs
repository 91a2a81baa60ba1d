/*
 * On start, shows the large inversed activity indicator and loads the playing field scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreenController : MonoBehaviour
{
    void Start()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
		Handheld.StartActivityIndicator();
		SceneManager.LoadScene(Scenes.KubbField);
	}
}
