/*
 * Main menu: Start clears earlier menu choices and forces portrait, Escape quits, and play loads
 * the loading scene in non-AR mode. The AR button runs an asynchronous ARCore availability check
 * whose result, through static events, leads to the AR menu, an install request or the
 * AR-not-working scene. Both scene changes go through proceedToArMenuScene, which records the AR
 * choice first.
 */
using GoogleARCore;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    void Start()
	{
		MenuChoices.getInstance().clearChoices();
		Screen.orientation = ScreenOrientation.Portrait;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			quitButtonPressed();
		}
	}

	public void playButtonPressed()
	{
		MenuChoices.getInstance().setplayInNonArChoosen();
		SceneManager.LoadScene(Scenes.KubbLoading);
	}

	public void playArButtonPressed() {
		// Set, not added: the events are static and outlive this scene.
		arSupportCheckDone = arSupportCheckDoneMethod;
		arinstallationDone = arinstallationDoneMethod;

		checkforARSupport();

		
	}

	
	public void aboutButtonPressed()
	{
		SceneManager.LoadScene(Scenes.KubbAbout);
	}

	public void quitButtonPressed()
	{

		Application.Quit();
	}

	#region archecking
	/// <summary>
	/// ThenAction hands over the current delegate of the event, so the handler must be assigned
	/// before this runs.
	/// </summary>
	private void checkforARSupport()
	{
		var apkAvailabilityStatusTask = Session.CheckApkAvailability();
		apkAvailabilityStatusTask.ThenAction(arSupportCheckDone);
	}

	private static event System.Action<ApkAvailabilityStatus> arSupportCheckDone;

	/// <summary>
	/// Installed goes to the AR menu, not installed or too old asks for installation, and unknown
	/// or incapable results go to the not-working scene. A status not matched by any branch leaves
	/// the menu as it is.
	/// </summary>
	private void arSupportCheckDoneMethod(ApkAvailabilityStatus status)
	{
		if (status == ApkAvailabilityStatus.SupportedInstalled)
		{
			 proceedToArMenuScene(Scenes.KubbArMenu);
		}
		else if (status == ApkAvailabilityStatus.SupportedNotInstalled)
		{
			var apkInstallationTask = Session.RequestApkInstallation(false);
			apkInstallationTask.ThenAction(arinstallationDone);
		}
		else if (status == ApkAvailabilityStatus.SupportedApkTooOld) {
			var apkInstallationTask = Session.RequestApkInstallation(false);
			apkInstallationTask.ThenAction(arinstallationDone);
		}
		else if (status == ApkAvailabilityStatus.UnknownTimedOut) {
			 proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
		else if (status == ApkAvailabilityStatus.UnknownError) {
			proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
		else if (status == ApkAvailabilityStatus.UnknownChecking) {
			proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
		else if (status == ApkAvailabilityStatus.UnsupportedDeviceNotCapable) {
			 proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
	}

	private static event System.Action<ApkInstallationStatus> arinstallationDone;

	/// <summary>
	/// Only Success reaches the AR menu; every other listed result, Requested included, goes to the
	/// not-working scene.
	/// </summary>
	private void arinstallationDoneMethod(ApkInstallationStatus status)
	{
		if (status == ApkInstallationStatus.Success) {
			proceedToArMenuScene(Scenes.KubbArMenu);
		}
		else if (status == ApkInstallationStatus.Error) {
			 proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
		else if (status == ApkInstallationStatus.ErrorAndroidVersionNotSupported) {
			proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
		else if (status == ApkInstallationStatus.ErrorDeviceNotCompatible) {
			 proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
		else if (status == ApkInstallationStatus.ErrorUserDeclined) {
			 proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
		else if (status == ApkInstallationStatus.Requested) {
			 proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
		else if (status == ApkInstallationStatus.Uninitialized) {
			 proceedToArMenuScene(Scenes.KubbArNotWorking);
		}
	}

	//Transitions
	private void proceedToArMenuScene(string armenuScene) {
		 MenuChoices.getInstance().setPlayInArChoosen();
		 SceneManager.LoadScene(armenuScene);
	}

	#endregion archecking
}
