/*
 * Stick-throwing turn that also runs the king check from its base class. Entry counts the round,
 * lays out sticks, notes how many are unthrown and puts the active player to throwing and the
 * other at the side. Once every stick is thrown the players swap roles, the thrower's clock stops,
 * the new active player's starts and the first placement try begins.
 */
using UnityEngine;

public class GameThrowSticksState : GameAbstractKingCheckState
{
	/// <summary>
	/// Number of sticks still unthrown when the state began.
	/// </summary>
	protected int stickToThrow;

	protected GameThrowSticksState() {
	}

	public GameThrowSticksState(GameStateMachine gameStateMachine): base(gameStateMachine) {
	}

	public override void onEnteringState() {
        gameStateMachine.getPlayingField().getGameStatistics().incrementGameRound();
        gameStateMachine.getPlayingField().setUpSticks();
		stickToThrow = gameStateMachine.getPlayingField().getSticksWithState(Stick.StickState.NotThrown).Count;
        
		activePlayer.changeToThrowingStickState();
		inactivePlayer.changeToWaitingAtSideState();
	}

	public override void update() {
		base.update();
		if (gameStateMachine.getPlayingField().areAllSticksThrown())
		{
			// The swap must come first: afterwards inactivePlayer is the player who just threw,
			// whose clock is the one stopped.
			switchPlayersActiveState();
			gameStateMachine.getPlayingField().getGameStatistics().stopPlayerTime(inactivePlayer);
			gameStateMachine.getPlayingField().getGameStatistics().startPlayerTime(activePlayer);
			gameStateMachine.changeState(new GameStatePlaceFieldKubbFirstTry(gameStateMachine));
		}
	}

	public override void kubbHasFallen(Kubb kubb)
	{
        // A fallen upright base kubb counts as a fallen base kubb. A fallen
        // upright field kubb counts as a fallen field kubb.
        if (kubb.getState() == Kubb.KubbState.BaseUpright)
        {
            kubb.setState(Kubb.KubbState.BaseFallen);
        }
        else if (kubb.getState() == Kubb.KubbState.FieldUpright) {
			kubb.setState(Kubb.KubbState.FieldFallen);
		}
	}

	/// <summary>
	/// The king may be hit in this state, unlike placement states.
	/// </summary>
	public override bool isValidStateForKingShot()
	{
		return true;
	}
}
