/*
 * Passive waiting state for a third-person human player: the constructor hides the target line and
 * circle and signals that shooting is not possible, and update only runs the base class.
 */
using UnityEngine;

public class HumanThirdPersonPlayerWaitingState : HumanThirdPersonPlayerAbstractState
{
    protected HumanThirdPersonPlayerWaitingState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerWaitingState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        showTargetLine(false);
        showTargetCircle(false);
        OnCannotShoot();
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
