using UnityEngine;

/// <summary>
/// Shared numbers of the walking phases: the walk accelerates to walking speed over the
/// acceleration distance and slows down over the same distance before the target.
/// </summary>
public abstract class AnimatedPlayerMovementAbstractWalkingState : AnimatedPlayerMovementAbstractState {

    protected static float WALKING_SPEED = 1.4f;
    protected static float ACCELERATION_DISTANCE = 0.5f;

    protected AnimatedPlayerMovementAbstractWalkingState() {
    }

    public AnimatedPlayerMovementAbstractWalkingState(
        PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }

    /// <summary>
    /// From v² = 2ad: for example 1.4 m/s after 0.5 m needs 1.96 m/s².
    /// </summary>
    protected float getAccelerationToGetToVelocityAfterDistance(float velocity, float distance) {
        return velocity * velocity / (2f * distance);
    }

    /// <summary>
    /// From d = at²/2, starting at rest.
    /// </summary>
    protected float getTimeToGetToDistanceWithAcceleration(float distance, float acceleration) {
        return Mathf.Sqrt(2f * distance / acceleration);
    }

    /// <summary>
    /// The way left to the target along the ground; height differences are ignored.
    /// </summary>
    protected Vector3 getHorizontalVectorToTarget() {
        Vector3 toTarget = getPlayerTargetPosition() - getPlayerPosition();
        toTarget.y = 0;
        return toTarget;
    }
}
