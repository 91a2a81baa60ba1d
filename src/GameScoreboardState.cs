/*
 * Shows the scoreboard, first adding a score under the given name when one is passed, and restarts
 * the game after 15 seconds or on any key, hiding the board on the way out.
 */
using UnityEngine;

public class GameScoreboardState : GameAbstractState {

    private Timer timer = new Timer(15);

    protected GameScoreboardState() {
        
    }
    
    public GameScoreboardState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        Scoreboard.getInstance().showScore();
    }
    
    public GameScoreboardState(GameStateMachine gameStateMachine, string username) : base(gameStateMachine) {
        Scoreboard.getInstance().addScoreAndShow(username);
    }

    public override void onEnteringState() {
        timer.start();
    }

    public override void onExitingState() {
        Scoreboard.getInstance().hide();
    }

    public override void update() {
        if (timer.isTimeUp() || Input.anyKey) {
            gameStateMachine.changeState(new GameRestartState(gameStateMachine));
        }
    }
    
}
