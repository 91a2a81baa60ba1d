/*
 * A game state that, on its first update, sets up the playing field, stages a fixed arrangement of
 * kubbs, and then switches to a GameThrowSticksState. The staging helpers pick field pieces by
 * list index, so the field must be set up before any of them run.
 */
using UnityEngine;

public class GameDebugState : GameAbstractState
{
    /// <summary>
    /// Guards the one-time setup so that later updates only run base.update().
    /// </summary>
    private bool first = true;
    protected GameDebugState()
    {
    }

    public GameDebugState(GameStateMachine gameStateMachine) : base(gameStateMachine)
    {
    }

    public GameDebugState(GameStateMachine gameStateMachine, AbstractPlayer activePlayer,
        AbstractPlayer inactivePlayer) : base(gameStateMachine)
    {
        this.activePlayer = activePlayer;
        this.inactivePlayer = inactivePlayer;
    }

    public override void onEnteringState()
    {
    }

    public override void onExitingState()
    {
    }

    public override void update()
    {
        if (first)
        {
            // Setup has to come before the helper, which reads getKubbs()[0] and [1].
            gameStateMachine.getPlayingField().setUpField();
            first = false;
            debugKubbSetAsFallenIfLayingOnOtherKubb();
        }

        // On the first update this still runs after the state change has been requested.
        base.update();
    }

    private void debugRaiseTwoKubbsAtSamePlace()
    {
        PlayingField field = gameStateMachine.getPlayingField();
        Kubb raiser = field.getKubbs()[0];
        raiser.setPosition(getActivePlayer().getOwnPlayingFieldHalf().gameObject.transform.position);
        Kubb raised = field.getKubbs()[1];
        // The second kubb is raised at the first kubb's position, so two kubbs share one place.
        raised.raiseAt(raiser.getPosition());
    }

    /// <summary>
    /// Reads kubbs at indexes 0 through 5, so the field needs at least six kubbs.
    /// </summary>
    private void debugRaiseManyKubbsAtSamePlace()
    {
        PlayingField field = gameStateMachine.getPlayingField();
        Kubb raiser = field.getKubbs()[0];
        raiser.setPosition(getActivePlayer().getOwnPlayingFieldHalf().gameObject.transform.position);
        Kubb raised1 = field.getKubbs()[1];
        raised1.raiseAt(raiser.getPosition());
        Kubb raised2 = field.getKubbs()[2];
        raised2.raiseAt(raiser.getPosition());
        Kubb raised3 = field.getKubbs()[3];
        raised3.raiseAt(raiser.getPosition());
        Kubb raised4 = field.getKubbs()[4];
        raised4.raiseAt(raiser.getPosition());
        Kubb raised5 = field.getKubbs()[5];
        raised5.raiseAt(raiser.getPosition());
    }

    private void debugRaiseKubbAtPlaceOfStick()
    {
        PlayingField field = gameStateMachine.getPlayingField();
        Stick raiser = field.getSticks()[0];
        raiser.setPosition(getActivePlayer().getOwnPlayingFieldHalf().gameObject.transform.position);
        Kubb raised = field.getKubbs()[0];
        raised.raiseAt(raiser.getPosition());
    }

    private void debugKubbSetAsFallenIfLayingOnOtherKubb()
    {
        PlayingField field = gameStateMachine.getPlayingField();
        Kubb raiser = field.getKubbs()[0];
        raiser.setPosition(getActivePlayer().getOtherPlayingFieldHalf().gameObject.transform.position);
        Kubb raised = field.getKubbs()[1];
        // The 0.125 offset along z and the -115.5 degree tilt about x leave the second kubb lying
        // across the first, on the other player's half.
        raised.setPosition(raiser.getPosition() + new Vector3(0, 0, 0.125f));
        raised.setRotation(Quaternion.Euler(-115.5f, 0f, 0f));
        // The switch comes right after staging, so the throwing state starts from this
        // arrangement.
        gameStateMachine.changeState(new GameThrowSticksState(gameStateMachine));
    }
}
