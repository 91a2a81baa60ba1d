/*
 * Shows the losing text for the human, puts both players into waiting and loads the high scores.
 * After 5 seconds or on any key it goes to the scoreboard on the web player and on Android without
 * AR, and restarts the game elsewhere.
 */
using UnityEngine;

public class GameStateLost : GameAbstractState {

    public static float WAIT_BEFORE_CONTINUE = 5f; // seconds
    
    private Timer timer = new Timer(WAIT_BEFORE_CONTINUE);
    
    protected GameStateLost() {
        
    }
    
    public GameStateLost(GameStateMachine gameStateMachine) : base(gameStateMachine) {
    }

    public override void onEnteringState() {

        // Making the human the active player here carries over to later states, which copy their
        // players from this one.
        if (getActivePlayer().isComputerPlayer()) {
            switchPlayersActiveState();
        }
        AbstractPlayer humanPlayer = gameStateMachine.getPlayingField().getHumanPlayer();
        gameStateMachine.getPlayingField().showLoosingText(humanPlayer);
        
        activePlayer.changeToWaitingState();
        inactivePlayer.changeToWaitingState();
        timer.start();

        Scoreboard.getInstance().loadHighScores();
        
    }

 

    public override void update() {
        base.update();
        if (timer.isTimeUp() || Input.anyKey) {
            gameStateMachine.getPlayingField().hideLoosingText();
            if (PlatformUtil.getInstance().isWebplayer() || PlatformUtil.getInstance().isAndroidNonAR()) {
                // This scoreboard is shown without adding a score.
                gameStateMachine.changeState(new GameScoreboardState(gameStateMachine));
            }
            else {
                gameStateMachine.changeState(new GameRestartState(gameStateMachine));
            }
        }
    }
}
