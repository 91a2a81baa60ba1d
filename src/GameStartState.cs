/*
 * Begins a game: construction resets the statistics and starts the game clock and the active
 * player's clock, and the first update moves straight to the first stick-throwing round.
 */
using UnityEngine;

public class GameStartState : GameAbstractState {
    protected GameStartState() {
        
    }
    
    public GameStartState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        this.gameStateMachine.getPlayingField().getGameStatistics().reset();
        this.gameStateMachine.getPlayingField().getGameStatistics().startGameTime();
        this.gameStateMachine.getPlayingField().getGameStatistics().startPlayerTime(activePlayer);
    }

    public override void update() {        
        gameStateMachine.changeState(new GameThrowSticksFirstRoundState(gameStateMachine));       
    }
}
