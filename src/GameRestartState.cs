/*
 * Starts another game with the same players: construction clears the statistics and resets both
 * players, and the first update sets up the field, starts the game clock, resets the sticks and
 * kubbs counters and moves to the first stick-throwing round.
 */
using UnityEngine;

public class GameRestartState : GameAbstractState {
    protected GameRestartState() {
        
    }
    
    public GameRestartState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        
        this.gameStateMachine.getPlayingField().getGameStatistics().reset();
        this.activePlayer.changeToInitialState();
        this.inactivePlayer.changeToInitialState();
        
    }

    public override void onEnteringState() {
        
    }

    public override void onExitingState() {
    }

    public override void update() {
        base.update();
        gameStateMachine.getPlayingField().setUpField();
        gameStateMachine.getPlayingField().getGameStatistics().startGameTime();
        HUDDisplay.getInstance().getSticksToShootDisplay().reset();
        HUDDisplay.getInstance().getKubbsToShootDisplay().reset();
        gameStateMachine.changeState(new GameThrowSticksFirstRoundState(gameStateMachine));
    }
}
