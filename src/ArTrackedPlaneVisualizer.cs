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
		transform.position = plane.CenterPose.position;
		transform.rotation = plane.CenterPose.rotation;
	}
}
