/*
 * Prepares a third-person stick throw. The constructor picks the next unthrown stick and fits the
 * throw area. When field kubbs still stand in the player's own half and a king shot is not yet
 * due, it walks the player forward toward the foremost of them. Each update works like the kubb
 * version: walking, holding the stick, the target line, the switch to the during-stick state when
 * throwing starts and to the out-of-area state when the player leaves the area. adjustThrowArea
 * and walkForwardToForemostFieldKubb test the same condition and project the foremost kubb onto
 * the left side line in the same way, so the area edge and the walking target line up.
 */
using HoloToolkit.Unity;
using System.Collections.Generic;
using UnityEngine;

public class HumanThirdPersonPlayerBeforeStickThrowState : HumanThirdPersonPlayerAbstractThrowState
{
    /// <summary>
    /// Distance by which the walking target is set back from the line through the foremost kubb,
    /// measured along the left side line's direction.
    /// </summary>
    private const float BEHIND_LINE_SHOOTING_POSITION = 0.5f;
    /// <summary>
    /// A walk is started only when the target is more than this far from the player's body.
    /// </summary>
    protected static float MIN_DISTANCE_TO_WALK = 1.5f;

    private Stick currentStick;

    protected HumanThirdPersonPlayerBeforeStickThrowState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerBeforeStickThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        getNextStick();
        adjustThrowArea();
        AbstractPlayer player = this.playerStateMachine.getPlayer();
        // This is the same condition as in adjustThrowArea; when it fails the area has been reset
        // and the player stays in place.
        if (getPlayingField().hasFieldKubbsStandingInOwnHalf(player) && !getPlayingField().isReadyForKingShot(player))
        {
            walkForwardToForemostFieldKubb();
        }

        showTargetLine(true);
        showTargetCircle(false);
        OnReadyToShoot();

        // The walking hint is shown only when exactly 3 rounds have been played, not in later
        // rounds.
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
            moveObjectByHand(currentStick.gameObject);
            drawTargetLine();

            if (playerStateMachine.getPlayer().getStartThrowing())
            {
                playerStateMachine.changeState(new HumanThirdPersonPlayerDuringStickThrowState(playerStateMachine, currentStick));
            }
        }

        if (!getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).isPlayerInThrowArea())
        {
            playerStateMachine.changeState(new HumanThirdPersonPlayerOutStickThrowState(playerStateMachine, currentStick));
        }
    }

    private bool isHoldingStick()
    {
        return currentStick != null;
    }

    private void getNextStick()
    {
        List<Stick> sticksToThrow = playerStateMachine.getGameStateMachine().getPlayingField().getSticksWithState(Stick.StickState.NotThrown);

        if (sticksToThrow.Count > 0)
        {
            // Only the first NotThrown stick is used. When none is left, currentStick stays null,
            // update skips the holding branch and the counter shows 0.
            currentStick = sticksToThrow[0];
            currentStick.setKinematic(true);
        }

        HUDDisplay.getInstance().getSticksToShootDisplay().show(sticksToThrow.Count);
        HUDDisplay.getInstance().getKubbsToShootDisplay().reset();
    }

    private void adjustThrowArea()
    {
        AbstractPlayer player = playerStateMachine.getPlayer();
        PlayingFieldHalf ownFieldHalf = getPlayingField().getOwnFieldHalf(player);

        if (getPlayingField().hasFieldKubbsStandingInOwnHalf(player) && !getPlayingField().isReadyForKingShot(player))
        {            
            Vector3 foremostKubbPosition = getPlayingField().getForemostUprightFieldKubbInOwnHalf(player).getPosition();
            // Projecting the kubb onto the left side line gives the point on that line level with
            // the kubb; the throw area is moved up to this point.
            Vector3 foremostKubbPositionProjectedOnSideLine = MathUtils.getNearestPointOnRay(foremostKubbPosition, ownFieldHalf.getLeftSideLine());
            ownFieldHalf.getThrowArea().moveAreaUpTo(foremostKubbPositionProjectedOnSideLine);
        }
        else
        {
            ownFieldHalf.getThrowArea().resetArea();
        }
    }

    protected void walkForwardToForemostFieldKubb()
    {
        AbstractPlayer player = playerStateMachine.getPlayer();
        PlayingFieldHalf ownFieldHalf = getPlayingField().getOwnFieldHalf(player);
        Vector3 foremostKubbPosition = getPlayingField().getForemostUprightFieldKubbInOwnHalf(player).getPosition();
        Vector3 foremostKubbPositionProjectedOnSideLine = MathUtils.getNearestPointOnRay(foremostKubbPosition, ownFieldHalf.getLeftSideLine());
        // This line runs through the projected point parallel to the base line, across the field
        // level with the foremost kubb.
        Ray3 lineBehindTarget = new Ray3(foremostKubbPositionProjectedOnSideLine, ownFieldHalf.getBaseLine().getDirection());
        // The player's own position is projected onto that line, so the walk goes straight forward
        // and keeps the player's sideways position.
        Vector3 playerPositionOnLine = 
            MathUtils.getNearestPointOnRay(
                player.getBodyTransform().position,
                lineBehindTarget);
        // The target sits 0.5 units back along the side line from the player's point on the line;
        // the direction is normalized so the offset stays 0.5 whatever its length.
        Vector3 target = playerPositionOnLine - ownFieldHalf.getLeftSideLine().getDirection().normalized * BEHIND_LINE_SHOOTING_POSITION;
        // The current facing is kept, so the walk does not turn the player.
        Vector3 lookingDirection = player.getBodyTransform().forward;

        if (isWorthWalkingThere(target))
        {
            getPlayerMovementStatemachine().setPlayerTarget(target, lookingDirection);
        }
    }

    private bool isWorthWalkingThere(Vector3 position)
    {
        AbstractPlayer player = playerStateMachine.getPlayer();
        // For example, a distance of 1.2 keeps the player in place, while 2.0 starts the walk.
        return (Vector3.Distance(player.getBodyTransform().position, position) > MIN_DISTANCE_TO_WALK);
    }
}
