/*
 * Shown when a game is won: it displays the trophy toward the human player, parks both players,
 * stops the game clock and starts loading high scores. After five seconds or any key, web and
 * non-AR Android builds go to username entry for a new high score or to the scoreboard, and other
 * platforms go to restart.
 */
using UnityEngine;

public class GameStateWon : GameAbstractState
{
	private Timer timer = new Timer(WAIT_BEFORE_CONTINUE);
	public static float WAIT_BEFORE_CONTINUE = 5;

	protected GameStateWon() {
	}

	public GameStateWon(GameStateMachine gameStateMachine): base(gameStateMachine) {
	}

	public override void onEnteringState() {
		AbstractPlayer human = gameStateMachine.getPlayingField().getHumanPlayer();
		gameStateMachine.getPlayingField().showTrophy(human);
		activePlayer.changeToWaitingState();
		inactivePlayer.changeToWaitingState();
		timer.start();
		gameStateMachine.getPlayingField().getGameStatistics().stopGameTime();
		Scoreboard.getInstance().loadHighScores();
	}

	public override void onExitingState() {
		gameStateMachine.getPlayingField().hideTrophy();
	}

	public override void update() {
		base.update();

		if (timer.isTimeUp() || Input.anyKey)
		{
			if (PlatformUtil.getInstance().isWebplayer() || PlatformUtil.getInstance().isAndroidNonAR())
			{
				// While scores are not loaded nothing changes, so this check repeats every frame
				// until they are.
				if (Scoreboard.getInstance().isHighScoreLoaded()) {
					if (Scoreboard.getInstance().isHighScore())
					{
						gameStateMachine.changeState(new GameScoreboardUsernameState(gameStateMachine));
					}
					else 
					{
						gameStateMachine.changeState(new GameScoreboardState(gameStateMachine));
					}
				}
			}
			else
			{
				gameStateMachine.changeState(new GameRestartState(gameStateMachine));
			}
		}
	}
}
