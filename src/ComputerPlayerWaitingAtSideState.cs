/*
 * Sends a computer player to its own half's waiting position, facing along the left side line. The
 * target is set once in the constructor, and the state adds nothing per frame beyond the base
 * update.
 */
using UnityEngine;

public class ComputerPlayerWaitingAtSideState : ComputerPlayerAbstractState {
    protected ComputerPlayerWaitingAtSideState() {
    }

    public ComputerPlayerWaitingAtSideState(PlayerStateMachine playerStateMachine) : base(playerStateMachine) {
        Vector3 position = getPlayingField().getOwnFieldHalf(getPlayer()).getWaitingPosition();
        Vector3 lookAtDirection = getPlayingField().getOwnFieldHalf(getPlayer()).getLeftSideLine().getDirection();
        getPlayerMovementStatemachine().setPlayerTarget(position, lookAtDirection);
    }

    public override void onEnteringState() {
    }

    public override void onExitingState() {
    }

    public override void update() {
        base.update();
    }
}
