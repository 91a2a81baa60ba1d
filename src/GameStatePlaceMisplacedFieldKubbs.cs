/*
 * Resolves kubbs still misplaced after the second try by placing them in the opponent's half. On
 * entry each one is set down at a random point within one unit in x and z of that half's centre,
 * marked placed and recoloured. Control then passes straight on to raising kubbs.
 */
using UnityEngine;

public class GameStatePlaceMisplacedFieldKubbs: GameAbstractState
{
	protected GameStatePlaceMisplacedFieldKubbs() {
	}

	public GameStatePlaceMisplacedFieldKubbs(GameStateMachine gameStateMachine): base(gameStateMachine) {
	}

	public override void onEnteringState() {
		activePlayer.changeToWaitingState();
		inactivePlayer.changeToWaitingState();
		foreach (var misplacedKubb in gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.FieldMisplaced))
		{
			Vector3 target = gameStateMachine.getPlayingField().getOtherFieldHalf(activePlayer).gameObject.transform.position;
			misplacedKubb.setPosition(target + new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f) ));
			misplacedKubb.setState(Kubb.KubbState.FieldPlaced);
			misplacedKubb.revertColor();
		}
		gameStateMachine.changeState(new GameStateRaiseKubb(gameStateMachine));
	}
}
