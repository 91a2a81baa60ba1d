using GoogleARCore;
using UnityEngine;

/// <summary>
/// Shows one tracked AR plane: follows its pose and hides while the plane is not tracked.
/// </summary>
public class ArTrackedPlaneVisualizer : MonoBehaviour {

	private TrackedPlane plane;

	public void Initialize(TrackedPlane plane) {
		this.plane = plane;
	}

	void Update() {
		if (plane == null) {
			return;
		}
		GetComponent<Renderer>().enabled = plane.TrackingState == TrackingState.Tracking;
		// The pose is in the AR session's space: local to the AR root, which may be scaled.
		transform.localPosition = plane.CenterPose.position;
		transform.localRotation = plane.CenterPose.rotation;
	}
}
