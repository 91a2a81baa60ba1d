using UnityEngine;

/// <summary>
/// Android player, with and without AR: a one-finger drag turns the view, or in AR the tracked
/// camera does; a touch that stays put holds the swing and its release throws.
/// </summary>
public class HumanAndroidPlayer : HumanAbstractPlayer
{
	private const float MAX_PITCH = 80f;

	/// <summary>
	/// Degrees turned per pixel dragged.
	/// </summary>
	public float lookSensitivity = 0.2f;

	private float pitch;

	public override PlayerAbstractState getInitialState(PlayerStateMachine playerStateMachine)
	{
		return new HumanPlayerInitialState(playerStateMachine);
	}

	public override PlayerMovementAbstractState getInitialMovementState(PlayerMovementStateMachine playerMovementStateMachine)
	{
		return new HumanNonVrPlayerMovementStandingState(playerMovementStateMachine);
	}

	/// <summary>
	/// In AR the player walks with the device: the body stands where the AR camera is and the head
	/// takes its smoothed pose.
	/// </summary>
	public override void look()
	{
		if (PlatformUtil.getInstance().isAndroidAR())
		{
			Transform arCameraTransform = ARHelper.getInstance().FirstPersonCamera.transform;
			bodyTransform.position = arCameraTransform.position;
			headTransform.position = arCameraTransform.position;
			headTransform.rotation = ARHelper.getInstance().getSmoothCameraRotation();
		}
		else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			Vector2 delta = Input.GetTouch(0).deltaPosition;
			bodyTransform.Rotate(Vector3.up * delta.x * lookSensitivity, Space.World);
			pitch = Mathf.Clamp(pitch - delta.y * lookSensitivity, -MAX_PITCH, MAX_PITCH);
			headTransform.rotation = bodyTransform.rotation * Quaternion.Euler(pitch, 0f, 0f);
		}
	}

	public override void walk()
	{
	}

	public override bool getStartThrowing()
	{
		return hasTouchInPhase(TouchPhase.Stationary);
	}

	public override bool getEndThrowing()
	{
		return hasTouchInPhase(TouchPhase.Ended);
	}

	private bool hasTouchInPhase(TouchPhase phase)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == phase)
			{
				return true;
			}
		}
		return false;
	}
}
