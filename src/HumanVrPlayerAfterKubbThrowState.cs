/*
 * Releases a held kubb in VR and waits for it to settle. The constructor switches physics on,
 * throws the kubb with the controller's motion, pulses the right controller and marks the kubb
 * FieldPlaced. After half a second with nothing moving, own-kubb hits are reverted, placement in
 * the half is checked and the before-kubb VR state takes over. On exit physics is switched off and
 * the statistics are updated.
 */
using UnityEngine;

public class HumanVrPlayerAfterKubbThrowState : HumanVrPlayerAbstractThrowState
{
    protected HumanVrPlayerAfterKubbThrowState()
    {
        // required for serialization
    }

    public HumanVrPlayerAfterKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb) : base(playerStateMachine)
    {
        throwKubbByTouch(currentKubb);
    }

    public override void onExitingState()
    {
        getPlayingField().setPhysicsSimulationEnabled(false);
        updateGameStatisticsAfterKubbPlacement();
    }

    public override void update()
    {
        base.update();

        if (!getPlayingField().isAnythingMovingInLastHalfSecond())
        {
            AbstractPlayer player = playerStateMachine.getPlayer();

            getPlayingField().revertInvalidOwnKubbHits(player);
            getPlayingField().checkIfKubbsArePlacedInFieldHalf(player);
            playerStateMachine.changeState(new HumanVrPlayerBeforeKubbThrowState(playerStateMachine));
        }
    }

    private void throwKubbByTouch(Kubb currentKubb)
    {
        // Physics is switched on before the release, so the released kubb is simulated from then
        // on.
        getPlayingField().setPhysicsSimulationEnabled(true);

        throwObjectByTouch(currentKubb.gameObject);
        TouchVibrateUtil.vibrateRight();
        currentKubb.setState(Kubb.KubbState.FieldPlaced);
    }
}
