/*
 * Adds holding and releasing of a thrown piece to the human aiming base. While the player aims,
 * the piece is posed at a hand point in front of the camera. It is turned to the camera's forward,
 * keeping the field's up, and then shifted and tilted by per-piece offsets. On release, the piece
 * is handed to physics with the given velocity and spin, after every field object is switched to
 * continuous collision detection.
 */
using UnityEngine;

public abstract class HumanPlayerAbstractThrowState : HumanPlayerAbstractState
{
    /// <summary>
    /// Hand distance in front of the camera for most platforms. The Android AR case uses the
    /// shorter HAND_DISTANCE_FROM_CAMERA.
    /// </summary>
    private static float HAND_DISTANCE_FROM_HEAD = 1f;
    private static float HAND_DISTANCE_FROM_CAMERA = 0.75f;

    private static Vector3 STICK_OFFSET_POSITION = new Vector3(0f, -0.3f, 0f);
    private static Quaternion STICK_OFFSET_ROTATION = Quaternion.Euler(-16f, 0f, 0f);

    private static Vector3 KUBB_OFFSET_POSITION = new Vector3(0f, -0.35f, 0f);
    /// <summary>
    /// The kubb tilt while aiming. The swing blends it toward KUBB_OFFSET_ROTATION_THROW.
    /// </summary>
    protected static Quaternion KUBB_OFFSET_ROTATION_AIM = Quaternion.Euler(-35f, 0f, 0f);
    protected static Quaternion KUBB_OFFSET_ROTATION_THROW = Quaternion.Euler(25f, 0f, 0f);

    protected float distanceHandFromHead;

    protected HumanPlayerAbstractThrowState()
    {
    }

    public HumanPlayerAbstractThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        distanceHandFromHead = PlatformUtil.getInstance().isAndroidAR() ? HAND_DISTANCE_FROM_CAMERA : HAND_DISTANCE_FROM_HEAD;
    }

    protected void moveStickByLook(Stick stick)
    {
        moveObjectByLook(stick.gameObject, STICK_OFFSET_POSITION, STICK_OFFSET_ROTATION);
    }

    protected void moveKubbByLook(Kubb kubb, Quaternion kubbOffSetRotation)
    {
        moveObjectByLook(kubb.gameObject, KUBB_OFFSET_POSITION, kubbOffSetRotation);
    }

    protected void moveObjectByLook(GameObject gameObject, Vector3 offsetPosition, Quaternion offsetRotation)
    {
        Transform cameraTransform = playerStateMachine.getPlayer().getCamera().transform;
        Vector3 handPosition = cameraTransform.position + cameraTransform.forward * distanceHandFromHead;
        // The field's up is used as the up vector, so the piece's roll stays level with the field
        // rather than with the world.
        Quaternion handRotation = Quaternion.LookRotation(cameraTransform.forward, getPlayingField().transform.up);
        // The offset is rotated into the hand frame, so (0, -0.3, 0) means below the hand relative
        // to the view, not straight down in world space.
        Vector3 rotatedOffset = handRotation * offsetPosition;

        gameObject.transform.position = handPosition + rotatedOffset;
        gameObject.transform.rotation = handRotation * offsetRotation;
    }

    protected void throwObject(GameObject gameObject, Vector3 angularVelocity, Vector3 velocity)
    {
        // Continuous detection keeps fast bodies from passing through thin colliders between
        // physics steps.
        getPlayingField().setAllGameObjectsToContinous();
        gameObject.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<Rigidbody>().velocity = velocity;
        // The cap is raised to the spin's magnitude because Unity clamps angular velocity to
        // maxAngularVelocity (default 7), which would cut a spin of 20.
        gameObject.GetComponent<Rigidbody>().maxAngularVelocity = angularVelocity.magnitude;
        gameObject.GetComponent<Rigidbody>().angularVelocity = angularVelocity;
    }

}
