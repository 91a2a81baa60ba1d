/*
 * Title screen: the constructor shows the title and starts a seven-second timer. Any key, the
 * timer running out, or a computer-only game hides the title and starts the game.
 */
using UnityEngine;

public class GameTitleState : GameAbstractState
{
	private Timer autostartGameTimer = new Timer(7f);

	protected GameTitleState() {
	}

	public GameTitleState(GameStateMachine gameStateMachine): base(gameStateMachine) {
		this.gameStateMachine.getPlayingField().showTitle(activePlayer);
		autostartGameTimer.start();
	}

	public override void update() {
		base.update();
		if (Input.anyKeyDown || autostartGameTimer.isTimeUp() || gameStateMachine.getPlayingField().computerOnlyGame)
		{ 
			startGame();
		}
	}

	private void startGame()
	{
		gameStateMachine.getPlayingField().hideTitle();
		gameStateMachine.changeState(new GameStartState(gameStateMachine));
	}
}
