using UnityEngine;

public class TrajectoryCalculator {

	/// <summary>
	/// The ratio of vertical to horizontal launch speed grows linearly from minRatio at minDistance
	/// to maxRatio at maxDistance, and stays at those ends outside that range.
	/// </summary>
	public static float calcVerticalSpeedRatio(Vector3 start, Vector3 target, float inFrontOfTargetFactor,
		float minDistance, float maxDistance, float minRatio, float maxRatio) {
		Vector3 horizontal = MathUtils.ProjectVectorOnPlane(getUp(), target - start);
		float distance = horizontal.magnitude * inFrontOfTargetFactor;
		float t = MathUtils.mapToZeroToOne(distance, minDistance, maxDistance);
		return Mathf.Lerp(minRatio, maxRatio, t);
	}

	/// <summary>
	/// The launch velocity whose vertical to horizontal speed ratio is verticalSpeedRatio and that
	/// lands on the aim point, the target moved toward the start by the factor. With horizontal
	/// distance d, height difference dh and horizontal speed vh the flight gives
	/// d * ratio - g * d^2 / (2 * vh^2) = dh.
	/// </summary>
	public static Vector3 calcPerfectTrajectoryAutoVy(Vector3 start, Vector3 target, float verticalSpeedRatio,
		float inFrontOfTargetFactor) {
		Vector3 up = getUp();
		float g = Physics.gravity.magnitude;
		Vector3 aimPoint = start + (target - start) * inFrontOfTargetFactor;
		Vector3 toAim = aimPoint - start;
		float heightDifference = Vector3.Dot(toAim, up);
		Vector3 horizontal = toAim - up * heightDifference;
		float distance = horizontal.magnitude;

		// Straight above or below the start: only a vertical speed, enough to reach a higher aim.
		if (distance < 1e-5f) {
			return up * (heightDifference > 0 ? Mathf.Sqrt(2 * g * heightDifference) : 0f);
		}

		float ratio = verticalSpeedRatio;
		// With the aim on or above the line of the launch direction no horizontal speed reaches it;
		// the ratio is then raised to a steep throw one distance above the aim.
		if (distance * ratio - heightDifference <= 0) {
			ratio = heightDifference / distance + 1f;
		}
		float horizontalSpeed = Mathf.Sqrt(g * distance * distance / (2 * (distance * ratio - heightDifference)));

		return horizontal / distance * horizontalSpeed + up * (horizontalSpeed * ratio);
	}

	/// <summary>
	/// Time until a body launched with vertical speed vy falls from startY to floorY, the later root
	/// of startY + vy * t - g * t^2 / 2 = floorY.
	/// </summary>
	public static float calcFlightTime(float vy, float startY, float floorY) {
		float g = Physics.gravity.magnitude;
		float height = startY - floorY;
		if (g == 0) {
			return vy < 0 ? height / -vy : 0f;
		}
		float discriminant = vy * vy + 2 * g * height;
		// The floor lies above the highest point: there is no landing, so no time is given.
		if (discriminant < 0) {
			return 0f;
		}
		return (vy + Mathf.Sqrt(discriminant)) / g;
	}

	/// <summary>
	/// Angular speed in radians per second that turns the given degrees in the given seconds. The
	/// direction does not change the speed.
	/// </summary>
	public static float calcAngularVelocity(Vector3 direction, float degrees, float seconds) {
		if (seconds <= 0) {
			return 0f;
		}
		return degrees * Mathf.Deg2Rad / seconds;
	}

	// Up is against gravity, so a tilted gravity (as in AR) tilts the throws with it.
	private static Vector3 getUp() {
		return -Physics.gravity.normalized;
	}
}
