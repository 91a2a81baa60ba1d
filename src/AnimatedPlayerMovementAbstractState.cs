using UnityEngine;

/// <summary>
/// Base of the animated (computer) movement states: a walk request always starts from the
/// accelerating state, and only the standing state counts as arrived.
/// </summary>
public abstract class AnimatedPlayerMovementAbstractState : PlayerMovementAbstractState {

    protected AnimatedPlayerMovementAbstractState() {
    }

    public AnimatedPlayerMovementAbstractState(
        PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }

    protected AnimatedPlayerController getAnimationController() {
        return getPlayer().GetComponent<AnimatedPlayerController>();
    }

    protected Vector3 getPlayerTargetPosition() {
        return playerMovementStateMachine.getPlayerTargetPosition();
    }

    protected Vector3 getPlayerTargetDirection() {
        return playerMovementStateMachine.getPlayerTargetDirection();
    }

    protected Vector3 getPlayerPosition() {
        return getPlayer().getBodyTransform().position;
    }

    public override void changeToWalkingState() {
        playerMovementStateMachine.changeState(new AnimatedPlayerMovementStartWalkingState(playerMovementStateMachine));
    }

    public override bool isInTargetPosition() {
        return false;
    }
}
