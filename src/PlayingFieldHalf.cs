/*
 * Describes one half of the field through corner and pile transforms. It gives the line and
 * position queries that PlayingField uses to place pieces, find the foremost kubb and check where
 * kubbs landed.
 */
using UnityEngine;

public class PlayingFieldHalf : MonoBehaviour
{
    [SerializeField] public Transform baseLineCornerLeft;
    [SerializeField] public Transform baseLineCornerRight;
    [SerializeField] public Transform middleLineCornerLeft;
    [SerializeField] public Transform middleLineCornerRight;
    [SerializeField] public Transform stickPilePos;
    [SerializeField] public Transform kubbPilePos;
    [SerializeField] public Transform waitingPos;
    [SerializeField] public ThrowArea throwArea;

    private AbstractPlayer player;

    private Quad quad;

    private void Start()
    {
        // The corners go in order around the edge (base left, middle left, middle right, base
        // right) so that they outline the half's quad.
        quad = new Quad(baseLineCornerLeft.gameObject, middleLineCornerLeft.gameObject, middleLineCornerRight.gameObject, baseLineCornerRight.gameObject);
    }

    public void setPlayer(AbstractPlayer player)
    {
        this.player = player;
    }

    public AbstractPlayer getPlayer()
    {
        return player;
    }

    public bool containsPosition(Vector3 position)
    {
        // Subtracting Vector3.down moves the start 5 units up, and the ray points straight down,
        // so the test asks whether the vertical line through the position crosses the quad.
        Ray ray = new Ray(position - Vector3.down * 5, Vector3.down * 10);
        return quad.isRayIntersecting(ray);
    }
    
    public bool isPlayerInThrowArea()
    {
        Vector3 playerPosition = this.getPlayer().getBodyTransform().position;
        return throwArea.isInThrowArea(playerPosition);
    }

    public ThrowArea getThrowArea()
    {
        return throwArea;
    }

    /// <summary>
    /// The direction is the full, unnormalised corner difference, so origin + direction * t reaches
    /// the right corner at t = 1.
    /// </summary>
    public Ray3 getBaseLine()
    {
        Vector3 origin = baseLineCornerLeft.position;
        Vector3 direction = baseLineCornerRight.position - baseLineCornerLeft.position;

        return new Ray3(origin, direction);
    }

    public Ray3 getMiddleLine()
    {
        Vector3 origin = middleLineCornerLeft.position;
        Vector3 direction = middleLineCornerRight.position - middleLineCornerLeft.position;

        return new Ray3(origin, direction);
    }

    public Ray3 getLeftSideLine()
    {
        Vector3 origin = baseLineCornerLeft.position;
        Vector3 direction = middleLineCornerLeft.position - baseLineCornerLeft.position;

        return new Ray3(origin, direction);
    }

    public Ray3 getRightSideLine()
    {
        Vector3 origin = baseLineCornerRight.position;
        Vector3 direction = middleLineCornerRight.position - baseLineCornerRight.position;

        return new Ray3(origin, direction);
    }

    public Vector3 getMiddleLineCornerRight()
    {
        return middleLineCornerRight.position;
    }

    public Vector3 getCenter()
    {
        // The average of the four corners.
        Vector3 center = (baseLineCornerLeft.position + baseLineCornerRight.position + middleLineCornerLeft.position + middleLineCornerRight.position) * 0.25f;
        return center;
    }

    public Vector3 getKubbPilePosition()
    {
        return kubbPilePos.position;
    }

    public Vector3 getStickPilePosition()
    {
        return stickPilePos.position;
    }

    public Vector3 getWaitingPosition()
    {
        return waitingPos.position;
    }

    public float getDistanceFromMiddleLine(Vector3 pos)
    {
        return MathUtils.getDistanceToRay(pos, getMiddleLine().getOrigin(), getMiddleLine().getDirection());
    }
}
