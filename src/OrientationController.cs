/*
 * Keeps a UI element upright on Android AR. A coroutine checks the device orientation every
 * frequency seconds. It skips unknown, face-up and face-down readings, and only when the reading
 * differs from the last applied one sets the element's z rotation to the configured angle.
 * LandscapeLeft defaults to 0 degrees. OnDestroy clears isAlive, which ends the loop.
 */
using System.Collections;
using UnityEngine;

public class OrientationController : MonoBehaviour
{
	public float frequency = 0.25f;
	public float rotationForLandscapeRight = 180.0f;
	public float rotationForPortrait = 90.0f;
	public float rotationForPortraitUpsideDown = -90.0f;
	public float rotationForLandscapeLeft;

	public DeviceOrientation debugOrientation;
	private DeviceOrientation orientation;
	private bool isAlive = true;

	void Start()
	{
		if (PlatformUtil.getInstance().isAndroidAR())
		{
			StartCoroutine(CheckForChange());
		}
	}

	IEnumerator CheckForChange()
	{
		// Starting from Unknown means the first valid reading is always applied.
		orientation = DeviceOrientation.Unknown;
		while (isAlive)
		{
			yield return new WaitForSeconds(frequency);
			DeviceOrientation newOrientation = Input.deviceOrientation;
			if (newOrientation == DeviceOrientation.Unknown
				 || newOrientation == DeviceOrientation.FaceUp
				 || newOrientation == DeviceOrientation.FaceDown)
			{
				continue;  // ignore
			}
			// Repeated readings of the same orientation leave the rotation untouched.
			if (orientation != newOrientation)
			{
				orientation = newOrientation;
				if (newOrientation == DeviceOrientation.LandscapeLeft)
				{
					GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, rotationForLandscapeLeft);
				}
				else if (newOrientation == DeviceOrientation.LandscapeRight)
				{
					GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, rotationForLandscapeRight);
				}
				else if (newOrientation == DeviceOrientation.Portrait)
				{
					GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, rotationForPortrait);
				}
				else if (newOrientation == DeviceOrientation.PortraitUpsideDown)
				{
					GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, rotationForPortraitUpsideDown);
				}
			}
		}
	}

	void OnDestroy()
	{
		isAlive = false;
	}
}
