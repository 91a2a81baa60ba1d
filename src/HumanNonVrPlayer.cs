using UnityEngine;

/// <summary>
/// Desktop first-person and web player: the mouse turns the body and tilts the head, W/A/S/D or the
/// arrow keys walk, and the left mouse button starts and ends a throw.
/// </summary>
public class HumanNonVrPlayer : HumanAbstractPlayer
{
	private const float MAX_PITCH = 80f;

	public float lookSensitivity = 2f;
	public float walkingSpeed = 2f;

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
	/// Yaw turns the body, pitch only the head (which carries the camera), kept short of straight
	/// up or down.
	/// </summary>
	public override void look()
	{
		turnView(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
	}

	protected void turnView(float right, float up)
	{
		bodyTransform.Rotate(Vector3.up * right * lookSensitivity, Space.World);
		pitch = Mathf.Clamp(pitch - up * lookSensitivity, -MAX_PITCH, MAX_PITCH);
		headTransform.rotation = bodyTransform.rotation * Quaternion.Euler(pitch, 0f, 0f);
	}

	/// <summary>
	/// Walks along the view flattened onto the ground, so looking down does not slow the walk.
	/// </summary>
	public override void walk()
	{
		Vector3 forward = headTransform.forward;
		forward.y = 0;
		forward.Normalize();
		Vector3 right = Vector3.Cross(Vector3.up, forward);

		Vector3 direction = Vector3.zero;
		if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
		{
			direction += forward;
		}
		if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
		{
			direction -= forward;
		}
		if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
		{
			direction += right;
		}
		if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
		{
			direction -= right;
		}
		bodyTransform.position += direction.normalized * walkingSpeed * Time.deltaTime;
	}

	public override bool getStartThrowing()
	{
		return Input.GetMouseButtonDown(0);
	}

	public override bool getEndThrowing()
	{
		return Input.GetMouseButtonUp(0);
	}
}
