/// <summary>
/// Waiting state that hides the target line and circle and tells the player they cannot shoot.
/// Entering, exiting and update add nothing to the base behaviour.
/// </summary>
public class HumanPlayerWaitingState : HumanPlayerAbstractState
{
    protected HumanPlayerWaitingState()
    {
    }

    public HumanPlayerWaitingState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        showTargetLine(false);
        showTargetCircle(false);
        OnCannotShoot();
    }

    public override void onEnteringState()
    {
    }

    public override void onExitingState()
    {
    }

    public override void update()
    {
        base.update();
    }
}
