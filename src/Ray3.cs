using UnityEngine;

/// <summary>
/// A line with an origin and a direction. Unlike Ray, the direction is kept as given, so its
/// length can stand for the length of a line.
/// </summary>
public class Ray3 {

	private Vector3 origin;
	private Vector3 direction;

	public Ray3(Vector3 origin, Vector3 direction) {
		this.origin = origin;
		this.direction = direction;
	}

	public Vector3 getOrigin() {
		return origin;
	}

	public Vector3 getDirection() {
		return direction;
	}
}
