/// <summary>
/// Resting VR state before play starts; nothing happens.
/// </summary>
public class HumanVrPlayerInitialState : HumanVrPlayerAbstractState
{
    protected HumanVrPlayerInitialState()
    {
        // required for serialization
    }

    public HumanVrPlayerInitialState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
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
