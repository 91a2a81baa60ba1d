/*
 * Spins its object about the world Y axis at 15 degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class RotateObjectController : MonoBehaviour
{
    private static float rotationSpeed = 15; 

	void Update () {
        transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed, Space.World);
	}
}
