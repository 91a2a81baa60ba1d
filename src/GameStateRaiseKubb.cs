/*
 * Raises field kubbs where they lie and hands play to stick throwing. On entry it records the
 * number of placed field kubbs for the active player in the statistics, counting them before any
 * are raised. Each placed kubb is stood up and assigned to the active player's opposite half, then
 * the stick-throwing state starts.
 */
using UnityEngine;

public class GameStateRaiseKubb: GameAbstractState
{
	protected GameStateRaiseKubb() {
	}

	public GameStateRaiseKubb(GameStateMachine gameStateMachine): base(gameStateMachine) {
	}

	public override void onEnteringState() {
		activePlayer.changeToWaitingState();
		inactivePlayer.changeToWaitingState();
		gameStateMachine.getPlayingField().getGameStatistics().addKubbPlacedInField(activePlayer, gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.FieldPlaced).Count);
		foreach (var kubbPlacedInField in gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.FieldPlaced)) {
			kubbPlacedInField.raiseAtCurrentPlace();
			kubbPlacedInField.setCurrentPlayingfieldHalf(gameStateMachine.getPlayingField().getOtherFieldHalf(activePlayer));
		}

		gameStateMachine.changeState(new GameThrowSticksState(gameStateMachine));
	}

	public override void onExitingState() {
	}

	public override void update() {
		base.update();
	}
}
