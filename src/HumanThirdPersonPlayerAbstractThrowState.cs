/*
 * Throw helpers for the third-person states. A held piece is snapped to the hand transform's
 * position and rotation rather than posed in front of a camera. A piece can be turned to face a
 * direction, keeping the world up. Release hands the piece to physics with continuous collision,
 * as in the first-person version.
 */
using UnityEngine;

public abstract class HumanThirdPersonPlayerAbstractThrowState : HumanThirdPersonPlayerAbstractState
{
    /// <summary>
    /// The kubb tilts are declared for subclasses; no method here uses them.
    /// </summary>
    protected static Quaternion KUBB_OFFSET_ROTATION_AIM = Quaternion.Euler(-35f, 0f, 0f);
    protected static Quaternion KUBB_OFFSET_ROTATION_THROW = Quaternion.Euler(25f, 0f, 0f);

    protected HumanThirdPersonPlayerAbstractThrowState()
    {
    }

    public HumanThirdPersonPlayerAbstractThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
    }

    protected void moveObjectByHand(GameObject gameObject)
    {
        Transform handTransform = playerStateMachine.getPlayer().getHandTransform();
        gameObject.transform.position = handTransform.position;
        gameObject.transform.rotation = handTransform.rotation;
    }

    protected void moveObjectToTargetRotation(GameObject gameObject, Vector3 targetDirection)
    {
        // Uses world up, unlike the first-person pose, which takes the field's up.
        gameObject.transform.rotation = Quaternion.LookRotation(targetDirection, Vector3.up);
    }

    protected void throwObject(GameObject gameObject, Vector3 angularVelocity, Vector3 velocity)
    {
        getPlayingField().setAllGameObjectsToContinous();
        gameObject.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<Rigidbody>().velocity = velocity;
        // The cap is raised to the spin's magnitude because Unity clamps angular velocity to
        // maxAngularVelocity (default 7).
        gameObject.GetComponent<Rigidbody>().maxAngularVelocity = angularVelocity.magnitude;
        gameObject.GetComponent<Rigidbody>().angularVelocity = angularVelocity;
    }

}
