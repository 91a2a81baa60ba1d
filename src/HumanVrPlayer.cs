using UnityEngine;
using UnityEngine.XR;

/// <summary>
/// VR player: the tracked headset moves the camera and the hand follows the right controller; the
/// VR throw states read the controller buttons themselves.
/// </summary>
public class HumanVrPlayer : HumanAbstractPlayer
{
	public override PlayerAbstractState getInitialState(PlayerStateMachine playerStateMachine)
	{
		return new HumanVrPlayerInitialState(playerStateMachine);
	}

	public override PlayerMovementAbstractState getInitialMovementState(PlayerMovementStateMachine playerMovementStateMachine)
	{
		return new HumanVrPlayerMovementState(playerMovementStateMachine);
	}

	/// <summary>
	/// The HUD canvas is handed the VR camera, so its texts show in the headset.
	/// </summary>
	public override void start(GameStateMachine gameStateMachine)
	{
		base.start(gameStateMachine);
		HUDDisplay.getInstance().setCamera(playerCamera);
	}

	/// <summary>
	/// The hand is moved before the states run, so a held object follows this frame's controller
	/// pose.
	/// </summary>
	public override void update()
	{
		followRightController();
		base.update();
	}

	/// <summary>
	/// The controller pose is relative to the tracking space; without one it is taken as world.
	/// </summary>
	private void followRightController()
	{
		InputDevice rightController = InputDevices.GetDeviceAtXRNode(XRNode.RightHand);
		Vector3 position;
		Quaternion rotation;
		if (rightController.TryGetFeatureValue(CommonUsages.devicePosition, out position))
		{
			handTransform.position = trackingSpaceTransform != null ? trackingSpaceTransform.TransformPoint(position) : position;
		}
		if (rightController.TryGetFeatureValue(CommonUsages.deviceRotation, out rotation))
		{
			handTransform.rotation = trackingSpaceTransform != null ? trackingSpaceTransform.rotation * rotation : rotation;
		}
	}

	public override void look()
	{
	}

	public override void walk()
	{
	}

	public override bool getStartThrowing()
	{
		return false;
	}

	public override bool getEndThrowing()
	{
		return false;
	}
}
