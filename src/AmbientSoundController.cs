/*
 * Unmutes the attached AudioSource at start and sets its volume, using volumeForVR on computer VR
 * and volumeForNonVR on every other platform.
 */
using UnityEngine;

public class AmbientSoundController : MonoBehaviour {

	public float volumeForVR = 0.2f;
	public float volumeForNonVR = 1.0f;

	// Use this for initialization
	void Start () {
        GetComponent<AudioSource>().mute = false;
        if(PlatformUtil.getInstance().isComputerVR()) {
			GetComponent<AudioSource>().volume = volumeForVR;
        } else {
			GetComponent<AudioSource>().volume = volumeForNonVR;
        }
    }

}
