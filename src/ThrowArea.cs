/*
 * Marks the quad where a player must stand to throw, and slides it along the half's left side
 * line.
 */
using UnityEngine;

public class ThrowArea : MonoBehaviour
{
    public PlayingFieldHalf playingFieldHalf;

    public GameObject p0;
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;

    private Quad quad;

    private Vector3 offsetToEdge;

    private void Start()
    {
        showBorder(false);

        quad = new Quad(p0, p1, p2, p3);

        // Stores the offset from the area to the half's base-left corner in the half's local
        // space, so it still applies after the half has moved or been rotated.
        offsetToEdge = playingFieldHalf.transform.InverseTransformVector(playingFieldHalf.getLeftSideLine().getOrigin() - transform.position);
    }

    public bool isInThrowArea(Vector3 position)
    {
        // Uses the same vertical ray test as the field half's containsPosition.
        Ray ray = new Ray(position - Vector3.down * 5, Vector3.down * 10);
        return quad.isRayIntersecting(ray);
    }

    public void moveAreaUpTo(Vector3 position)
    {
        // Snaps the target to the nearest point on the left side line, then places the area at the
        // same offset from that point that it had from the corner at start.
        Vector3 pos = MathUtils.getNearestPointOnRay(position, playingFieldHalf.getLeftSideLine());
        transform.position = pos - playingFieldHalf.transform.TransformVector(offsetToEdge);
    }

    public void resetArea()
    {
        transform.position = playingFieldHalf.getLeftSideLine().getOrigin() - playingFieldHalf.transform.TransformVector(offsetToEdge);
    }

    public void showBorder(bool visible)
    {
        GetComponent<Renderer>().enabled = visible;
        // GetComponentsInChildren also returns the object's own renderer, so this covers the whole
        // border.
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
        {
            renderer.enabled = visible;
        }
    }
}
