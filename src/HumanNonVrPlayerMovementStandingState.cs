/// <summary>
/// Standing state for a non-VR human player that inherits everything, so it too reports the player
/// as not in its target position.
/// </summary>
public class HumanNonVrPlayerMovementStandingState : HumanNonVrPlayerMovementAbstractState {

    protected HumanNonVrPlayerMovementStandingState() {
    }

    public HumanNonVrPlayerMovementStandingState(
        PlayerMovementStateMachine playerMovementStateMachine) : base(playerMovementStateMachine) {
    }
}
