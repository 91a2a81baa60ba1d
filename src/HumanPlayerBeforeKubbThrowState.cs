/*
 * The human holds the next unplaced kubb and aims it. The constructor picks the first
 * FieldNotPlaced kubb, makes it kinematic, resets the throw area and shows the target line. Each
 * update lets the player walk and poses the held kubb in front of the view. Starting a throw moves
 * to the during-kubb state. Stepping outside the throw area moves to the out-of-area state, which
 * takes the held kubb, or null when none is held.
 */
using System.Collections.Generic;
using UnityEngine;

public class HumanPlayerBeforeKubbThrowState : HumanPlayerAbstractThrowState
{
    private Kubb currentKubb;

    protected HumanPlayerBeforeKubbThrowState()
    {
    }

    public HumanPlayerBeforeKubbThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        getNextKubb();
        getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).getThrowArea().resetArea();
        showTargetLine(true);
        showTargetCircle(false);
        OnReadyToShoot();
    }

    public override void update()
    {
        base.update();
        checkWalkingButtons();

        // With no unplaced kubbs left, currentKubb stays null, so there is no posing or throwing,
        // but walking and the area check still run.
        if (isHoldingKubb())
        {
            moveKubbByLook(currentKubb, KUBB_OFFSET_ROTATION_AIM);
            drawTargetLine();

            if (playerStateMachine.getPlayer().getStartThrowing())
            {
                playerStateMachine.changeState(new HumanPlayerDuringKubbThrowState(playerStateMachine, currentKubb));
            }
        }

        // Checked every frame, whether a kubb is held or not.
        if (!getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).isPlayerInThrowArea())
        {
            playerStateMachine.changeState(new HumanPlayerOutKubbThrowState(playerStateMachine, currentKubb));
        }
    }

    private bool isHoldingKubb()
    {
        return currentKubb != null;
    }

    private void getNextKubb()
    {
        List<Kubb> fieldNotPlacedKubbs = playerStateMachine.getGameStateMachine().getPlayingField().getKubbsWithState(Kubb.KubbState.FieldNotPlaced);
        if (fieldNotPlacedKubbs.Count > 0)
        {
            currentKubb = fieldNotPlacedKubbs[0];
            // Kinematic, so physics doesn't pull on the kubb while it is placed by hand each
            // frame.
            currentKubb.setKinematic(true);
        }
        HUDDisplay.getInstance().getSticksToShootDisplay().reset();
        // The stick counter is cleared and the kubb counter shows how many kubbs remain to throw.
        HUDDisplay.getInstance().getKubbsToShootDisplay().show(fieldNotPlacedKubbs.Count);
    }
}
