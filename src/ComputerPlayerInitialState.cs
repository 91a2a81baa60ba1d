/*
 * Starting state for a computer player with no behaviour of its own: entering and exiting do
 * nothing, and update only runs the base update.
 */
using UnityEngine;

public class ComputerPlayerInitialState : ComputerPlayerAbstractState {
    protected ComputerPlayerInitialState() {
    }

    public ComputerPlayerInitialState(PlayerStateMachine playerStateMachine) : base(playerStateMachine) {
    }

    public override void onEnteringState() {
    }

    public override void onExitingState() {
    }

    public override void update() {
        base.update();
    }
}
