/*
 * Moves a non-VR human player toward the movement target every frame and switches to standing once
 * the player is within 0.1 units of it.
 */
using UnityEngine;

public class HumanNonVrPlayerMovementWalkingState : HumanNonVrPlayerMovementAbstractState {

    private static float WALKING_SPEED = 1;
    private Vector3 currentVelocity = default(Vector3);

    protected HumanNonVrPlayerMovementWalkingState() {
    }

    public HumanNonVrPlayerMovementWalkingState(
        PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }

    public override void update() {
        base.update();
        
        Transform playerBodyTransform = getPlayer().getBodyTransform();
        Vector3 playerCurrentPosition = playerBodyTransform.position;
        Vector3 playerTargetPosition = playerMovementStateMachine.getPlayerTargetPosition();
        // Lerp with WALKING_SPEED × deltaTime covers that fraction of the remaining gap, so
        // movement slows near the target; at 60 fps each frame closes about 1/60 of the gap.
        Vector3 newPosition = Vector3.Lerp(playerCurrentPosition, playerTargetPosition,
            WALKING_SPEED * Time.deltaTime);
        playerBodyTransform.position = newPosition;
        getPlayer().setBodyTransform(playerBodyTransform);

        if (isInTargetPosition()) {
            playerMovementStateMachine.changeState(
                new HumanNonVrPlayerMovementStandingState(playerMovementStateMachine));
        }
    }

    public override bool isInTargetPosition()
    {
        Vector3 playerCurrentPosition = getPlayer().getBodyTransform().position;
        Vector3 playerTargetPosition = playerMovementStateMachine.getPlayerTargetPosition();
        // Unlike the base state, arrival is reported once the distance drops below 0.1 units.
        return Vector3.Distance(playerCurrentPosition, playerTargetPosition) < 0.1f;
    }
}
