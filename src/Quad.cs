using UnityEngine;

/// <summary>
/// Four corner objects given in order round the edge. The corners are read when a test runs, so
/// moving the corner objects moves the quad.
/// </summary>
public class Quad {

	private GameObject p0;
	private GameObject p1;
	private GameObject p2;
	private GameObject p3;

	public Quad(GameObject p0, GameObject p1, GameObject p2, GameObject p3) {
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
		this.p3 = p3;
	}

	/// <summary>
	/// The quad is split into the triangles p0-p1-p2 and p0-p2-p3. Either side of the quad counts,
	/// and only hits at or after the ray's origin count.
	/// </summary>
	public bool isRayIntersecting(Ray ray) {
		Vector3 a = p0.transform.position;
		Vector3 b = p1.transform.position;
		Vector3 c = p2.transform.position;
		Vector3 d = p3.transform.position;
		return isRayIntersectingTriangle(ray, a, b, c) || isRayIntersectingTriangle(ray, a, c, d);
	}

	// Moeller-Trumbore ray and triangle test.
	private bool isRayIntersectingTriangle(Ray ray, Vector3 v0, Vector3 v1, Vector3 v2) {
		Vector3 edge1 = v1 - v0;
		Vector3 edge2 = v2 - v0;
		Vector3 p = Vector3.Cross(ray.direction, edge2);
		float det = Vector3.Dot(edge1, p);
		// The ray runs parallel to the triangle's plane.
		if (Mathf.Abs(det) < 1e-8f) {
			return false;
		}
		float invDet = 1f / det;
		Vector3 s = ray.origin - v0;
		float u = Vector3.Dot(s, p) * invDet;
		if (u < 0f || u > 1f) {
			return false;
		}
		Vector3 q = Vector3.Cross(s, edge1);
		float v = Vector3.Dot(ray.direction, q) * invDet;
		if (v < 0f || u + v > 1f) {
			return false;
		}
		float t = Vector3.Dot(edge2, q) * invDet;
		return t >= 0f;
	}
}
