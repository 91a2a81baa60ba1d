/*
 * Base for the VR human player states. Each request to change to the throw-stick, throw-kubb,
 * waiting or initial state creates the matching VR state and hands it to the state machine, so VR
 * players never enter third-person states through these calls.
 */
using UnityEngine;

public class HumanVrPlayerAbstractState : PlayerAbstractState
{
    protected HumanVrPlayerAbstractState()
    {
        // required for serialization
    }

    public HumanVrPlayerAbstractState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
    }

    public override void changeToThrowStickState()
    {
        playerStateMachine.changeState(new HumanVrPlayerBeforeStickThrowState(playerStateMachine));
    }

    public override void changeToThrowKubbState()
    {
        playerStateMachine.changeState(new HumanVrPlayerBeforeKubbThrowState(playerStateMachine));
    }

    public override void changeToWaitingState()
    {
        playerStateMachine.changeState(new HumanVrPlayerWaitingState(playerStateMachine));
    }

    public override void changeToInitialState()
    {
        playerStateMachine.changeState(new HumanVrPlayerInitialState(playerStateMachine));
    }

    /// <summary>
    /// Left empty, so no button handling runs through checkButtons; the VR throw states read the
    /// controller themselves in update.
    /// </summary>
    protected override void checkButtons()
    {
    }
}
