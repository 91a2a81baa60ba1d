using UnityEngine;

/// <summary>
/// Holds the current movement state and the target the player should walk to; the states choose
/// the next state themselves.
/// </summary>
public class PlayerMovementStateMachine {

    private PlayerMovementAbstractState state;

    private AbstractPlayer player;

    private GameStateMachine gameStateMachine;

    private Vector3 playerTargetPosition;

    private Vector3 playerTargetDirection;

    public PlayerMovementStateMachine(AbstractPlayer player, GameStateMachine gameStateMachine) {
        this.player = player;
        this.gameStateMachine = gameStateMachine;
        state = player.getInitialMovementState(this);
    }

    public void changeState(PlayerMovementAbstractState nextMovementState) {
        state.onExitingState();
        state = nextMovementState;
        state.onEnteringState();
    }

    public void update() {
        state.update();
    }

    public void fixedUpdate() {
        state.fixedUpdate();
    }

    public PlayerMovementAbstractState getState() {
        return state;
    }

    /// <summary>
    /// The target is stored before the state is asked to walk, so the walking state sees it at once.
    /// </summary>
    public void setPlayerTarget(Vector3 position, Vector3 direction) {
        playerTargetPosition = position;
        playerTargetDirection = direction;
        state.changeToWalkingState();
    }

    public Vector3 getPlayerTargetPosition() {
        return playerTargetPosition;
    }

    public Vector3 getPlayerTargetDirection() {
        return playerTargetDirection;
    }

    public bool isInTargetPosition() {
        return state.isInTargetPosition();
    }

    public AbstractPlayer getPlayer() {
        return player;
    }

    public GameStateMachine getGameStateMachine() {
        return gameStateMachine;
    }
}
