/// <summary>
/// Idle human state that only hides the target line and circle when built. Entering, exiting and
/// update add nothing to the base behaviour.
/// </summary>
public class HumanPlayerInitialState : HumanPlayerAbstractState
{
    protected HumanPlayerInitialState()
    {
    }

    public HumanPlayerInitialState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        showTargetLine(false);
        showTargetCircle(false);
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
