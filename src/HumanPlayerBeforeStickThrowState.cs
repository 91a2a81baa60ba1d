/*
 * The human holds the next unthrown stick and aims it. The constructor picks the first NotThrown
 * stick and sizes the throw area. It then sets a walk target: behind the foremost standing field
 * kubb in the player's own half, or behind the baseline facing the king when a king shot is ready.
 * Each update lets the player walk and poses the stick. Starting a throw moves to the during-stick
 * state. Leaving the throw area moves to the out-of-area state.
 */
using System.Collections.Generic;
using UnityEngine;

public class HumanPlayerBeforeStickThrowState : HumanPlayerAbstractThrowState
{
    private Stick currentStick;

    protected HumanPlayerBeforeStickThrowState()
    {
    }

    public HumanPlayerBeforeStickThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        getNextStick();
        adjustThrowArea();
        AbstractPlayer player = this.playerStateMachine.getPlayer();

        // The two branches exclude each other. When neither applies, no walk target is set.
        if (getPlayingField().hasFieldKubbsStandingInOwnHalf(player) && !getPlayingField().isReadyForKingShot(player))
        {
            walkForwardToForemostFieldKubb();
        }
        else if (getPlayingField().isReadyForKingShot(player))
        {
            setPlayerTargetPositionAndRotationShootingFromBaseline(getPlayingField().getKing().getPosition());
        }

        showTargetLine(true);
        showTargetCircle(false);
        OnReadyToShoot();

        // The walk hint appears only when exactly three rounds have been played.
        if (getPlayingField().getGameStatistics().getRoundsPlayed() == 3)
        {
            HelpController.getInstance().displayHowToWalkHint();
        }
    }

    public override void update()
    {
        base.update();
        checkWalkingButtons();

        if (isHoldingStick())
        {
            moveStickByLook(currentStick);
            drawTargetLine();

            if (playerStateMachine.getPlayer().getStartThrowing())
            {
                playerStateMachine.changeState(new HumanPlayerDuringStickThrowState(playerStateMachine, currentStick));
            }
        }

        if (!getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).isPlayerInThrowArea())
        {
            playerStateMachine.changeState(new HumanPlayerOutStickThrowState(playerStateMachine, currentStick));
        }
    }

    private bool isHoldingStick()
    {
        return currentStick != null;
    }

    private void getNextStick()
    {
        // The stick counter shows how many sticks remain to throw, and the kubb counter is
        // cleared.
        List<Stick> notThrownSticks = playerStateMachine.getGameStateMachine().getPlayingField().getSticksWithState(Stick.StickState.NotThrown);

        if (notThrownSticks.Count > 0)
        {
            currentStick = notThrownSticks[0];
            // Kinematic, so physics doesn't move the stick while it is placed by hand each frame.
            currentStick.setKinematic(true);
        }

        HUDDisplay.getInstance().getSticksToShootDisplay().show(notThrownSticks.Count);
        HUDDisplay.getInstance().getKubbsToShootDisplay().reset();
    }
    
    private void adjustThrowArea()
    {
        AbstractPlayer player = playerStateMachine.getPlayer();
        PlayingFieldHalf fieldHalf = getPlayingField().getOwnFieldHalf(player);

        // Uses the same condition as the constructor's walk branch, so the area is moved exactly
        // when the player is sent toward the foremost kubb.
        if (getPlayingField().hasFieldKubbsStandingInOwnHalf(player) && !getPlayingField().isReadyForKingShot(player))
        {
            Vector3 target = getPlayingField().getForemostUprightFieldKubbInOwnHalf(player).getPosition();
            // The kubb is projected onto the left sideline to get how far up the field it stands,
            // and the throw area is moved up to that point.
            Vector3 nearestPointOnSideline = MathUtils.getNearestPointOnRay(target, fieldHalf.getLeftSideLine());
            fieldHalf.getThrowArea().moveAreaUpTo(nearestPointOnSideline);
        }
        else
        {
            fieldHalf.getThrowArea().resetArea();
        }
    }

    protected void walkForwardToForemostFieldKubb()
    {
        AbstractPlayer player = playerStateMachine.getPlayer();
        PlayingFieldHalf fieldHalf = getPlayingField().getOwnFieldHalf(player);
        Vector3 target = getPlayingField().getForemostUprightFieldKubbInOwnHalf(player).getPosition();
        Vector3 nearestPointOnSideline = MathUtils.getNearestPointOnRay(target, fieldHalf.getLeftSideLine());
        // A line through that point, parallel to the baseline, runs level with the foremost kubb.
        Ray3 lineBehindTarget = new Ray3(nearestPointOnSideline, fieldHalf.getBaseLine().getDirection());
        // Projecting the body onto that line keeps the player's sideways position and moves only
        // forward.
        Vector3 playerPositionOnLine = MathUtils.getNearestPointOnRay(player.getBodyTransform().position, lineBehindTarget);
        // The spot is stepped back 0.5 units so the player stands just behind the kubb line.
        Vector3 targetPosition = playerPositionOnLine - fieldHalf.getLeftSideLine().getDirection().normalized * BEHIND_LINE_SHOOTING_POSITION;
        // The current facing is kept, since only the standing spot changes.
        Vector3 targetRotation = player.getBodyTransform().forward;

        if (isWorthWalkingThere(targetPosition))
        {
            getPlayerMovementStatemachine().setPlayerTarget(targetPosition, targetRotation);
        }
    }

}
