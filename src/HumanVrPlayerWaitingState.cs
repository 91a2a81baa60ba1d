/// <summary>
/// Passive VR state while the other side plays; the VR family also waits here instead of at the
/// side.
/// </summary>
public class HumanVrPlayerWaitingState : HumanVrPlayerAbstractState
{
    protected HumanVrPlayerWaitingState()
    {
        // required for serialization
    }

    public HumanVrPlayerWaitingState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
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
