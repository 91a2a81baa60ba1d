/*
 * Answers which platform family the game runs on from Application.platform, through one lazily
 * created shared instance. Desktop players and editors are split into VR and non-VR by
 * XRSettings.enabled, and Android is split into AR and non-AR by the AR choice kept in
 * MenuChoices.
 */
using UnityEngine;
using UnityEngine.XR;

public class PlatformUtil {

	private static PlatformUtil instance;

	public static PlatformUtil getInstance() {
		if (instance == null) {
			instance = new PlatformUtil();
		}
		return instance;
	}

	public RuntimePlatform getPlatform() {
		return Application.platform;
	}

	public bool isComputerVR() {
		return isComputer() && XRSettings.enabled;
	}

	public bool isComputerNonVR() {
		return isComputer() && !XRSettings.enabled;
	}

	public bool isWebplayer() {
		return getPlatform() == RuntimePlatform.WebGLPlayer;
	}

	public bool isAndroidAR() {
		// Reads the menu choice, so Android counts as non-AR until setPlayInArChoosen is called,
		// and again after clearChoices or setplayInNonArChoosen.
		return getPlatform() == RuntimePlatform.Android && MenuChoices.getInstance().getPlayInArChoosen();
	}

	public bool isAndroidNonAR() {
		return getPlatform() == RuntimePlatform.Android && !MenuChoices.getInstance().getPlayInArChoosen();
	}

	// Windows, macOS and Linux, as a player or in the editor.
	private bool isComputer() {
		RuntimePlatform platform = getPlatform();
		return platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.WindowsEditor
			|| platform == RuntimePlatform.OSXPlayer || platform == RuntimePlatform.OSXEditor
			|| platform == RuntimePlatform.LinuxPlayer || platform == RuntimePlatform.LinuxEditor;
	}
}
