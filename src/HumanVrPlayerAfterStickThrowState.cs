/*
 * Releases a held stick in VR with the controller's motion and judges the shot once the field is
 * still. The constructor switches physics on, throws, pulses the right controller and marks the
 * stick Thrown. Update waits for half a second of stillness. It then reverts hits on own kubbs and
 * on base kubbs, flashing a message to a human player for each, and returns to the before-stick VR
 * state. On exit physics stops, kubbs that would fall are put down and shot statistics are
 * updated.
 */
using UnityEngine;

public class HumanVrPlayerAfterStickThrowState : HumanVrPlayerAbstractThrowState
{
    protected HumanVrPlayerAfterStickThrowState()
    {
        // required for serialization
    }

    public HumanVrPlayerAfterStickThrowState(PlayerStateMachine playerStateMachine, Stick currentStick) : base(playerStateMachine)
    {
        throwStickByTouch(currentStick);
    }

    public override void onExitingState()
    {
        getPlayingField().setPhysicsSimulationEnabled(false);
        putDownFieldAndBaseKubbsThatWouldFall();
        updateGameStatisticsAfterStickShot();
    }

    public override void update()
    {
        base.update();

        if (!getPlayingField().isAnythingMovingInLastHalfSecond())
        {
            AbstractPlayer player = playerStateMachine.getPlayer();

            // Unlike the third-person version there is no short-throw hint here, since no throwing
            // distance is chosen in VR.
            if (getPlayingField().revertInvalidOwnKubbHits(player) && player.isHumanPlayer())
            {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("dont.shoot.own.kubbs"));
            }
            if (getPlayingField().revertInvalidBaseKubbHits(player) && player.isHumanPlayer())
            {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("shoot.field.kubbs.first"));
            }

            playerStateMachine.changeState(new HumanVrPlayerBeforeStickThrowState(playerStateMachine));
        }
    }

    private void throwStickByTouch(Stick currentStick)
    {
        getPlayingField().setPhysicsSimulationEnabled(true);
        throwObjectByTouch(currentStick.gameObject);
        TouchVibrateUtil.vibrateRight();
        // Marking the stick Thrown removes it from the NotThrown sticks that a before-stick state
        // picks from.
        currentStick.setState(Stick.StickState.Thrown);
    }
}
