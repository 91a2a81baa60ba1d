/// <summary>
/// Desktop third-person player: the same mouse and key input as the first-person player, driven by
/// the third-person states.
/// </summary>
public class HumanThirdPersonPlayer : HumanNonVrPlayer
{
	public override PlayerAbstractState getInitialState(PlayerStateMachine playerStateMachine)
	{
		return new HumanThirdPersonPlayerInitialState(playerStateMachine);
	}
}
