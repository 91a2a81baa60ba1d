/*
 * Prepares a new game. The three-argument constructor resets both players, logs the platform and
 * build time and enables physics for a short time. The first update then sets up the field and
 * moves to the start state on Android, or to the title state elsewhere.
 */
using UnityEngine;

public class GameInitialState : GameAbstractState {

    protected GameInitialState() {
        
    }
    
    /// <summary>
    /// Leaves the players as they were copied from the current state, without resetting them.
    /// </summary>
    public GameInitialState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
    }
    
    public GameInitialState(GameStateMachine gameStateMachine, AbstractPlayer activePlayer, AbstractPlayer inactivePlayer) : base(gameStateMachine) {
        this.activePlayer = activePlayer;
        this.inactivePlayer = inactivePlayer;

        this.activePlayer.changeToInitialState();
        this.inactivePlayer.changeToInitialState();

        logVersion();
        
        this.gameStateMachine.getPlayingField().enablePhysicsForShortTime();
    }
    
    public override void update() {

        gameStateMachine.getPlayingField().setUpField();
        
        if (PlatformUtil.getInstance().isAndroidAR() || PlatformUtil.getInstance().isAndroidNonAR()) {
            gameStateMachine.changeState(new GameStartState(gameStateMachine));
        }
        else {
            gameStateMachine.changeState(new GameTitleState(gameStateMachine));
        }
    }

    private void logVersion() {
        Debug.Log("Platform :" + PlatformUtil.getInstance().getPlatform());
        Debug.Log("Running KubbVR build on " + BuildtimeInfo.DateTimeString());
    }
}
