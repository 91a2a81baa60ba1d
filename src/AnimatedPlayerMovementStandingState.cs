/*
 * Movement state for an animated player standing still: each frame it feeds a zero velocity to the
 * walking animation and reports the player as already at its target.
 */
using UnityEngine;

public class AnimatedPlayerMovementStandingState : AnimatedPlayerMovementAbstractState {

    protected AnimatedPlayerMovementStandingState() {
    }

    public AnimatedPlayerMovementStandingState(
        PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }

    public override void onEnteringState()
    {
    }

    public override void update() {
        base.update();
        getAnimationController().updateWalkingAnimationParameters(Vector3.zero);
    }

    public override bool isInTargetPosition() {
        return true;
    }
}
