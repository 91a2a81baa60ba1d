using System;
using UnityEngine;
using GoogleARCore; // required to determine whether tracking works

public class ARHelper : MonoBehaviour {

	public Camera FirstPersonCamera;
	public GameObject TrackedPlanePrefab;
	public Material vizPlaneMaterial;
	public PlayingField playingField;

	private static ARHelper instance;
	private Quaternion smoothedCameraRotation;
    private Boolean hasTracking;

    // Use this for initialization

    void Start () {
        instance = this;

        // Tracking counts as had until it is lost, so a notice is flashed only on a real change.
        hasTracking = true;

        if (PlatformUtil.getInstance().isAndroidAR()) {
            transform.GetChild(0).gameObject.SetActive(true); // AR Core Root

            // Seeds the smoothed rotation so the first Lerp starts from the real camera pose.
            smoothedCameraRotation = FirstPersonCamera.transform.rotation;

            // adjust the scale of the playing field based on user preference
            adjustARScale();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// postpone tracking check as Session.Status starts at "None" which reports as tracking lost
		if (Time.timeSinceLevelLoad > 5) {
			checkTracking();
		} 
	}

	private void checkTracking() {
		if (PlatformUtil.getInstance().isAndroidAR()) {
			if (Session.Status != GoogleARCore.SessionStatus.Tracking) {
				// The notice appears only on the transition, not on every frame while tracking
				// stays lost.
				if (hasTracking) {
					HUDDisplay.getInstance().flashMainText(I18n.getMessage("ar.lost.tracking"));
				}
				hasTracking = false;
			} else {
				if (!hasTracking) {
					HUDDisplay.getInstance().flashMainText(I18n.getMessage("ar.regained.tracking"));
				}
				hasTracking = true;
			}
		}
    }

	/// <summary>
	/// Set in Start, so this is null until that component has started.
	/// </summary>
	public static ARHelper getInstance() {
		return instance;
	}
		
	public Quaternion getSmoothCameraRotation(){
		// Each frame moves the frame time's share of the way to the camera rotation.
		smoothedCameraRotation = Quaternion.Lerp(smoothedCameraRotation, FirstPersonCamera.transform.rotation, Time.deltaTime * 1f);
		return smoothedCameraRotation;
	}

	// We assume the game runs at 1 unit==1m. For the small scale choice the playing field is scaled up by 20
	// and the plane visualization texture is scaled down accordingly.
	private void adjustARScale() {
		// The two checks are independent. If neither choice is set, the scale stays as it is in
		// the scene.
		if (MenuChoices.getInstance().getPlayInArLargeScaleChoosen()) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		if (MenuChoices.getInstance().getPlayInArSmallScaleChoosen()) {
			transform.localScale = new Vector3 (20f, 20f, 20f);
			// 0.05 is 1/20, which cancels the x20 field scale on the plane texture.
			float planescale = 0.05f;
			vizPlaneMaterial.SetTextureScale ("_MainTex", new Vector2(planescale, planescale));
		}	
	}
}
