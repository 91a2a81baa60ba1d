using UnityEngine;

/// <summary>
/// Waiting state for a computer player with no behaviour of its own; unlike waiting at the side, it
/// sets no movement target.
/// </summary>
public class ComputerPlayerWaitingState : ComputerPlayerAbstractState {
    protected ComputerPlayerWaitingState() {
    }

    public ComputerPlayerWaitingState(PlayerStateMachine playerStateMachine) : base(playerStateMachine) {
    }

    public override void onEnteringState() {
    }

    public override void onExitingState() {
    }

    public override void update() {
        base.update();
    }
}
