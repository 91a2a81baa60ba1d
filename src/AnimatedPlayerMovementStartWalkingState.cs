/*
 * Accelerates an animated player from rest toward its movement target while turning the body from
 * its starting facing toward the travel direction. The constructor derives a constant acceleration
 * from WALKING_SPEED and ACCELERATION_DISTANCE, and the time that acceleration takes to cover the
 * distance. Each update raises the speed, moves and rotates the body, and passes the velocity to
 * the animation. Once speed reaches WALKING_SPEED the mid-walking state takes over. In a
 * computer-only game, entering the state instead snaps the body to the target and goes straight to
 * end walking.
 */
using UnityEngine;

public class AnimatedPlayerMovementStartWalkingState : AnimatedPlayerMovementAbstractWalkingState {

    private Vector3 startDirection;
    private Quaternion startRotation;
    private float startTime;
    private float duration;
    private float speed;

    protected AnimatedPlayerMovementStartWalkingState() {
    }

    public AnimatedPlayerMovementStartWalkingState(
        PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
        speed = 0;
        float acceleration = getAccelerationToGetToVelocityAfterDistance(WALKING_SPEED, ACCELERATION_DISTANCE);
        // Duration is the time needed to cover ACCELERATION_DISTANCE at this acceleration;
        // calculateRotation divides elapsed time by it to pace the turn.
        duration = getTimeToGetToDistanceWithAcceleration(ACCELERATION_DISTANCE, acceleration);
        // The start time and facing are captured when the state object is built, not when it is
        // entered.
        startTime = Time.time;
        startDirection = getPlayer().getBodyTransform().forward;
    }

    public override void onEnteringState()
    {
        // Computer-only games skip the walk: the body is placed and oriented at the target at
        // once.
        if(getPlayingField().computerOnlyGame) {
            Transform playerBodyTransform = getPlayer().getBodyTransform();
            playerBodyTransform.position = getPlayerTargetPosition();
            Vector3 direction = getPlayerTargetDirection();
            playerBodyTransform.rotation = Quaternion.LookRotation(direction, Vector3.up);
            playerMovementStateMachine.changeState(new AnimatedPlayerMovementEndWalkingState(playerMovementStateMachine));
        }
    }

    public override void update() {
        base.update();
        Vector3 currentVelocity = calculateVelocity();
        Quaternion currentRotation = calculateRotation();
        getPlayer().getBodyTransform().position += currentVelocity * Time.deltaTime;
        getPlayer().getBodyTransform().rotation = currentRotation;        
        getAnimationController().updateWalkingAnimationParameters(currentVelocity);

        if (speed >= WALKING_SPEED) {
            playerMovementStateMachine.changeState(
                new AnimatedPlayerMovementMidWalkingState(playerMovementStateMachine));
        }
    }

    protected Vector3 calculateVelocity() {
        Vector3 direction = (getPlayerTargetPosition() - getPlayerPosition()).normalized;
        // y is zeroed after normalising, so any height difference to the target shortens the
        // horizontal velocity below speed.
        direction.y = 0;
        // Speed grows linearly with frame time, and the direction is recomputed toward the target
        // every frame.
        speed += getAccelerationToGetToVelocityAfterDistance(WALKING_SPEED, ACCELERATION_DISTANCE) * Time.deltaTime;
        return direction * speed;
    }

    protected Quaternion calculateRotation() {
        // t passes 1 after duration; Quaternion.Slerp clamps it, so from then on the body faces
        // the current travel direction.
        float t = (Time.time - startTime) / duration;
    
        Vector3 currentMovingDirection = (getPlayerTargetPosition() - getPlayerPosition()).normalized;
        currentMovingDirection = MathUtils.ProjectVectorOnPlane(Vector3.up, currentMovingDirection);
        Quaternion startRotation = Quaternion.LookRotation(startDirection, Vector3.up);
        Quaternion targetRotation =
            Quaternion.LookRotation(currentMovingDirection, Vector3.up);
        return Quaternion.Slerp(startRotation, targetRotation, t);
    }
}
