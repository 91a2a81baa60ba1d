/*
 * Lets a third-person player hold the next unplaced kubb and start a throw. The constructor takes
 * the first kubb still FieldNotPlaced, resets the throw area of the player's half and shows the
 * counters and the target line. Each update handles walking, keeps a held kubb at the hand with
 * the target line drawn, and moves to the during-throw state when throwing starts. It moves to the
 * out-of-area state, passing the kubb along, whenever the player is outside the throw area.
 */
using HoloToolkit.Unity;
using System.Collections.Generic;
using UnityEngine;

public class HumanThirdPersonPlayerBeforeKubbThrowState : HumanThirdPersonPlayerAbstractThrowState
{
    private Kubb currentKubb;

    protected HumanThirdPersonPlayerBeforeKubbThrowState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerBeforeKubbThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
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

        if (isHoldingKubb())
        {
            moveObjectByHand(currentKubb.gameObject);
            drawTargetLine();

            if (playerStateMachine.getPlayer().getStartThrowing())
            {
                playerStateMachine.changeState(new HumanThirdPersonPlayerDuringKubbThrowState(playerStateMachine, currentKubb));
            }
        }

        if (!getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).isPlayerInThrowArea())
        {
            playerStateMachine.changeState(new HumanThirdPersonPlayerOutKubbThrowState(playerStateMachine, currentKubb));
        }
    }

    private bool isHoldingKubb()
    {
        return currentKubb != null;
    }

    private void getNextKubb()
    {
        // Only the first kubb in the list is taken. When none is left, currentKubb stays null,
        // nothing is held and the counter shows 0.
        List<Kubb> kubbsToThrow = playerStateMachine.getGameStateMachine().getPlayingField().getKubbsWithState(Kubb.KubbState.FieldNotPlaced);

        if (kubbsToThrow.Count > 0)
        {
            currentKubb = kubbsToThrow[0];
            // The kubb is made kinematic so physics does not move it while it is carried by hand.
            currentKubb.setKinematic(true);
        }

        HUDDisplay.getInstance().getSticksToShootDisplay().reset();
        HUDDisplay.getInstance().getKubbsToShootDisplay().show(kubbsToThrow.Count);
    }
}
