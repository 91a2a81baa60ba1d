using UnityEngine;

/// <summary>
/// Middle walking phase: walks at walking speed straight toward the target, facing the way it
/// walks, until only the slowing-down distance is left.
/// </summary>
public class AnimatedPlayerMovementMidWalkingState : AnimatedPlayerMovementAbstractWalkingState {

    protected AnimatedPlayerMovementMidWalkingState() {
    }

    public AnimatedPlayerMovementMidWalkingState(
        PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }

    public override void update() {
        base.update();
        Vector3 toTarget = getHorizontalVectorToTarget();
        if (toTarget.magnitude <= ACCELERATION_DISTANCE) {
            playerMovementStateMachine.changeState(
                new AnimatedPlayerMovementEndWalkingState(playerMovementStateMachine));
            return;
        }

        Vector3 direction = toTarget.normalized;
        Vector3 currentVelocity = direction * WALKING_SPEED;
        Transform playerBodyTransform = getPlayer().getBodyTransform();
        playerBodyTransform.position += currentVelocity * Time.deltaTime;
        playerBodyTransform.rotation = Quaternion.LookRotation(direction, Vector3.up);
        getAnimationController().updateWalkingAnimationParameters(currentVelocity);
    }
}
