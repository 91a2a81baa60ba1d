using UnityEngine.XR;

public class TouchVibrateUtil {

	/// <summary>
	/// A short haptic pulse on the right hand controller.
	/// </summary>
	public static void vibrateRight() {
		InputDevices.GetDeviceAtXRNode(XRNode.RightHand).SendHapticImpulse(0, 0.5f, 0.1f);
	}
}
