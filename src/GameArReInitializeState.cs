/*
 * Reruns AR field placement during a game and, once that is done, returns to the state that was
 * current when it was built instead of starting a new game.
 */
using UnityEngine;

public class GameArReInitializeState : GameArInitializeState {

    private GameAbstractState previousState;

    public GameArReInitializeState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        previousState = gameStateMachine.getState();
    }

    protected override void exit() {
        enabledARRenderedObjects();
        disableAllVisualizedPlanes();
        gameStateMachine.changeState(previousState);
    }

}
