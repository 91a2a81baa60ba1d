/// <summary>
/// Base movement state for a human player without VR: a walking request switches to the non-VR
/// walking state, and by default the player is never reported as in its target position.
/// </summary>
public class HumanNonVrPlayerMovementAbstractState : PlayerMovementAbstractState {

    protected HumanNonVrPlayerMovementAbstractState() {
    }

    public HumanNonVrPlayerMovementAbstractState(
            PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }

    public override void changeToWalkingState() {
        playerMovementStateMachine.changeState(new HumanNonVrPlayerMovementWalkingState(playerMovementStateMachine));
    }

    public override bool isInTargetPosition()
    {
        return false;
    }

}
