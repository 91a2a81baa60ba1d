/*
 * Parks a third-person human player at the side of the field. The constructor hides the aiming
 * aids, signals that shooting is not possible and sends the player to the waiting position of
 * their own half, facing along its left side line. After that the state does nothing beyond the
 * base update.
 */
using UnityEngine;

public class HumanThirdPersonPlayerWaitingAtSideState : HumanThirdPersonPlayerAbstractState
{
    protected HumanThirdPersonPlayerWaitingAtSideState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerWaitingAtSideState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        showTargetLine(false);
        showTargetCircle(false);
        OnCannotShoot();

        AbstractPlayer player = this.playerStateMachine.getPlayer();
        Vector3 sideOfField = getPlayingField().getOwnFieldHalf(player).getWaitingPosition();
        Vector3 lookAtDirection = getPlayingField().getOwnFieldHalf(player).getLeftSideLine().getDirection();
        getPlayerMovementStatemachine().setPlayerTarget(sideOfField, lookAtDirection);
    }

    public override void onEnteringState()
    {    }

    public override void onExitingState()
    {    }

    public override void update()
    {
        base.update();
    }
}
