/*
 * Idle starting state for a third-person human player: it only hides the target line and circle
 * and leaves all other work to the base update.
 */
using HoloToolkit.Unity;
using UnityEngine;

public class HumanThirdPersonPlayerInitialState : HumanThirdPersonPlayerAbstractState
{
    protected HumanThirdPersonPlayerInitialState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerInitialState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        showTargetLine(false);
        showTargetCircle(false);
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
