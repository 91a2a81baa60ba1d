using UnityEngine;

/// <summary>
/// Android player, with and without AR: a one-finger drag turns the view, or in AR the tracked
/// camera does; a touch that stays put holds the swing and its release throws.
/// </summary>
public class HumanAndroidPlayer : HumanNonVrPlayer
{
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
			// lookSensitivity is in degrees per pixel dragged here.
			turnView(Input.GetTouch(0).deltaPosition.x, Input.GetTouch(0).deltaPosition.y);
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
