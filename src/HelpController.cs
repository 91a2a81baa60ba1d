/*
 * Shows each how-to hint once per device, with text chosen by platform. The message key is the
 * hint key plus a platform postfix. The once-only flag lives in PlayerPrefs under the hint key
 * plus ".shown".
 */
using UnityEngine;

public class HelpController : MonoBehaviour
{
	private static HelpController instance;

	// Use this for initialization
	void Start()
	{
		instance = this;
	}

	public static HelpController getInstance()
	{
		return instance;
	}

	private static string HOW_TO_SHOOT_KEY = "how.to.shoot.hint";
	private static string HOW_TO_WALK_KEY = "how.to.walk.hint";

	private static string SHOWN_POSTFIX = ".shown";
	private static string WEBPLAYER_POSTFIX = ".webplayer";
	private static string ANDROID_AR_POSTFIX = ".android.ar";
	private static string ANDROID_NON_AR_POSTFIX = ".android.nonar";

	/// <summary>
	/// Shown for 8 seconds on web and on Android with or without AR; other platforms show nothing.
	/// </summary>
	public void displayHowToShootHint()
	{
		if (!didShowBefore(HOW_TO_SHOOT_KEY))
		{
			if (PlatformUtil.getInstance().isWebplayer())
			{
				HUDDisplay.getInstance().flashMainText(I18n.getMessage(HOW_TO_SHOOT_KEY + WEBPLAYER_POSTFIX), 8);
			}
			else if (PlatformUtil.getInstance().isAndroidNonAR())
			{
				HUDDisplay.getInstance().flashMainText(I18n.getMessage(HOW_TO_SHOOT_KEY + ANDROID_NON_AR_POSTFIX), 8);
			}
			else if (PlatformUtil.getInstance().isAndroidAR())
			{
				HUDDisplay.getInstance().flashMainText(I18n.getMessage(HOW_TO_SHOOT_KEY + ANDROID_AR_POSTFIX), 8);
			}
		}
	}

	/// <summary>
	/// Shown for 6 seconds, only on web.
	/// </summary>
	public void displayHowToWalkHint()
	{
		if (!didShowBefore(HOW_TO_WALK_KEY))
		{
			if (PlatformUtil.getInstance().isWebplayer())
			{
				HUDDisplay.getInstance().flashMainText(I18n.getMessage(HOW_TO_WALK_KEY + WEBPLAYER_POSTFIX), 6);
			}
		}
	}

	/// <summary>
	/// Reads the flag, with 0 when absent, then sets it to 1, so only the first call returns false.
	/// The flag is set even on platforms where no message is flashed.
	/// </summary>
	private bool didShowBefore(string hint)
	{
		int shown = PlayerPrefs.GetInt(hint + SHOWN_POSTFIX);
		PlayerPrefs.SetInt(hint + SHOWN_POSTFIX, 1);
		return shown == 1;
	}
}
