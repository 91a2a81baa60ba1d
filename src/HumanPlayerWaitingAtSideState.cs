/*
 * Waiting state that hides the aim marks and tells the player they cannot shoot. It sends the
 * player to their half's waiting position, facing along the left sideline. Entering, exiting and
 * update add nothing further.
 */
using UnityEngine;

public class HumanPlayerWaitingAtSideState : HumanPlayerAbstractState
{
    protected HumanPlayerWaitingAtSideState()
    {
    }

    public HumanPlayerWaitingAtSideState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        showTargetLine(false);
        showTargetCircle(false);
        OnCannotShoot();

        AbstractPlayer player = this.playerStateMachine.getPlayer();
        Vector3 targetPosition = getPlayingField().getOwnFieldHalf(player).getWaitingPosition();
        Vector3 targetRotation = getPlayingField().getOwnFieldHalf(player).getLeftSideLine().getDirection();
        // The target is set without the isWorthWalkingThere distance check used by the throwing
        // states.
        getPlayerMovementStatemachine().setPlayerTarget(targetPosition, targetRotation);
    }

    public override void onEnteringState()
    {
    }

    public override void onExitingState()
    {
    }

    public override void update()
    {
        base.update();
    }
}
