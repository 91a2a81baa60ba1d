/// <summary>
/// Holds a player's current high-level state and forwards per-frame updates and change requests to
/// it. The player supplies the initial state. changeState calls onExitingState on the old state
/// before the swap and onEnteringState on the new one.
/// </summary>
public class PlayerStateMachine {

    private PlayerAbstractState state;
    
    private AbstractPlayer player;

    private GameStateMachine gameStateMachine;

    public PlayerStateMachine(AbstractPlayer player, GameStateMachine gameStateMachine) {
        this.player = player;
        // The initial state is created before gameStateMachine is assigned, so during its
        // construction this machine still returns null for the game state machine.
        state = player.getInitialState(this);
        this.gameStateMachine = gameStateMachine;
    }

    public void changeState(PlayerAbstractState nextInputState) {
        // The new state is built by the caller before the old one exits, so state constructors run
        // ahead of the old state's onExitingState.
        state.onExitingState();
        state = nextInputState;
        state.onEnteringState();
    }

    public void update() {
        state.update();
    }
    
    public void fixedUpdate() {
        state.fixedUpdate();
    }

    public PlayerAbstractState getState() {
        return state;
    }

    /// <summary>
    /// Change requests go to the current state, which decides which concrete state to create.
    /// </summary>
    public void changeToThrowingStickState() {
        state.changeToThrowStickState();
    }

    public void changeToPlacingKubbState()
    {
        state.changeToThrowKubbState();
    }

    public void changeToWaitingState() {
        state.changeToWaitingState();
    }

    public void changeToWaitingAtSideState() {
        state.changeToWaitingAtSideState();
    }

    public void changeToInitialState() {
        state.changeToInitialState();
    }

    public AbstractPlayer getPlayer() {
        return player;
    }

    public GameStateMachine getGameStateMachine() {
        return gameStateMachine;
    }
}
