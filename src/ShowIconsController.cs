using UnityEngine;

public class ShowIconsController : MonoBehaviour {

	public GameObject[] icons;

	/// <summary>
	/// Shows the first count icons and hides the rest.
	/// </summary>
	public void show(int count) {
		for (int i = 0; i < icons.Length; i++) {
			icons[i].SetActive(i < count);
		}
	}

	public void reset() {
		show(0);
	}
}
