using UnityEngine;

/// <summary>
/// Last walking phase: slows down to rest exactly at the target, then turns on the spot to face the
/// target direction and stands.
/// </summary>
public class AnimatedPlayerMovementEndWalkingState : AnimatedPlayerMovementAbstractWalkingState {

    private static float ARRIVED_DISTANCE = 0.001f;
    private static float TURN_SPEED = 180f;
    private static float FACING_ANGLE = 0.5f;

    private bool hasArrived;

    protected AnimatedPlayerMovementEndWalkingState() {
    }

    public AnimatedPlayerMovementEndWalkingState(
        PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }

    /// <summary>
    /// Entered already at the target (the computer-only skip), the player only faces the target
    /// direction and stands.
    /// </summary>
    public override void onEnteringState() {
        if (getHorizontalVectorToTarget().magnitude <= ARRIVED_DISTANCE) {
            getPlayer().getBodyTransform().rotation = getTargetRotation();
            stand();
        }
    }

    public override void update() {
        base.update();
        if (hasArrived) {
            turnToTargetDirection();
        } else {
            slowDownToTarget();
        }
    }

    /// <summary>
    /// The speed is the one that comes to rest at the target with the start phase's acceleration,
    /// v = sqrt(2ad), so the walk ends after the same 0.5 m it took to speed up.
    /// </summary>
    private void slowDownToTarget() {
        Transform playerBodyTransform = getPlayer().getBodyTransform();
        Vector3 toTarget = getHorizontalVectorToTarget();
        float remainingDistance = toTarget.magnitude;
        float deceleration = getAccelerationToGetToVelocityAfterDistance(WALKING_SPEED, ACCELERATION_DISTANCE);
        float speed = Mathf.Sqrt(2f * deceleration * remainingDistance);

        if (speed * Time.deltaTime >= remainingDistance) {
            playerBodyTransform.position += toTarget;
            hasArrived = true;
            getAnimationController().updateWalkingAnimationParameters(Vector3.zero);
        } else {
            Vector3 currentVelocity = toTarget.normalized * speed;
            playerBodyTransform.position += currentVelocity * Time.deltaTime;
            playerBodyTransform.rotation = Quaternion.LookRotation(toTarget, Vector3.up);
            getAnimationController().updateWalkingAnimationParameters(currentVelocity);
        }
    }

    private void turnToTargetDirection() {
        Transform playerBodyTransform = getPlayer().getBodyTransform();
        Quaternion targetRotation = getTargetRotation();
        playerBodyTransform.rotation = Quaternion.RotateTowards(playerBodyTransform.rotation, targetRotation, TURN_SPEED * Time.deltaTime);
        getAnimationController().updateWalkingAnimationParameters(Vector3.zero);

        if (Quaternion.Angle(playerBodyTransform.rotation, targetRotation) <= FACING_ANGLE) {
            playerBodyTransform.rotation = targetRotation;
            stand();
        }
    }

    /// <summary>
    /// The target direction flattened onto the ground, so the player stays upright.
    /// </summary>
    private Quaternion getTargetRotation() {
        Vector3 direction = getPlayerTargetDirection();
        direction.y = 0;
        return Quaternion.LookRotation(direction, Vector3.up);
    }

    private void stand() {
        playerMovementStateMachine.changeState(new AnimatedPlayerMovementStandingState(playerMovementStateMachine));
    }
}
