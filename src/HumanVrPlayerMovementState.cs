/// <summary>
/// Movement state for a human player in VR: walking requests are ignored and the player is never
/// reported as in its target position, so this state drives no movement.
/// </summary>
public class HumanVrPlayerMovementState : PlayerMovementAbstractState {

    protected HumanVrPlayerMovementState() {
    }

    public HumanVrPlayerMovementState(
            PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }

    public override void changeToWalkingState() {
    }
    
    public override bool isInTargetPosition()
    {
        return false;
    }
}
