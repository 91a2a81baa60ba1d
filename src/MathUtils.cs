using UnityEngine;

public class MathUtils {

	private static float FALLEN_DEGREES_FROM_VERTICAL = 45f;

	/// <summary>
	/// Removes the part of the vector along the plane's normal.
	/// </summary>
	public static Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 vector) {
		Vector3 normal = planeNormal.normalized;
		return vector - normal * Vector3.Dot(vector, normal);
	}

	/// <summary>
	/// The point on the plane through planePoint nearest to point.
	/// </summary>
	public static Vector3 ProjectPointOnPlane(Vector3 planeNormal, Vector3 planePoint, Vector3 point) {
		Vector3 normal = planeNormal.normalized;
		float distance = Vector3.Dot(point - planePoint, normal);
		return point - normal * distance;
	}

	/// <summary>
	/// Distance from the point to the infinite line through origin along direction.
	/// </summary>
	public static float getDistanceToRay(Vector3 point, Vector3 origin, Vector3 direction) {
		Vector3 nearest = getNearestPointOnLine(point, origin, direction);
		return Vector3.Distance(point, nearest);
	}

	/// <summary>
	/// The point on the ray's infinite line nearest to the given point; it may lie before the
	/// origin or past the end of the direction.
	/// </summary>
	public static Vector3 getNearestPointOnRay(Vector3 point, Ray3 ray) {
		return getNearestPointOnLine(point, ray.getOrigin(), ray.getDirection());
	}

	private static Vector3 getNearestPointOnLine(Vector3 point, Vector3 origin, Vector3 direction) {
		float lengthSquared = Vector3.Dot(direction, direction);
		// A zero direction has no line; its origin is the only point.
		if (lengthSquared == 0f) {
			return origin;
		}
		float t = Vector3.Dot(point - origin, direction) / lengthSquared;
		return origin + direction * t;
	}

	/// <summary>
	/// Kubbs and the king stand along their local forward axis, which the -90 degree x turn in
	/// raise points up.
	/// </summary>
	public static bool isMoreThanXDegreeFromVertical(Quaternion rotation, float degrees) {
		Vector3 uprightAxis = rotation * Vector3.forward;
		return Vector3.Angle(uprightAxis, Vector3.up) > degrees;
	}

	public static bool isFallen(Quaternion rotation) {
		return isMoreThanXDegreeFromVertical(rotation, FALLEN_DEGREES_FROM_VERTICAL);
	}

	/// <summary>
	/// Maps min to 0 and max to 1, clamped to 0..1. With min equal to max, a value below gives 0
	/// and any other value 1.
	/// </summary>
	public static float mapToZeroToOne(float value, float min, float max) {
		if (min == max) {
			return value < min ? 0f : 1f;
		}
		return Mathf.Clamp01((value - min) / (max - min));
	}

	public static bool isRandomChance(float probability) {
		return Random.value < probability;
	}

	public static float getRandomSign() {
		return Random.value < 0.5f ? -1f : 1f;
	}
}
