/// <summary>
/// Owns the current game state and the playing field; on each frame and each physics step it
/// updates both players before the state.
/// </summary>
public class GameStateMachine {

    private PlayingField playingField;

    private GameAbstractState state;

    public GameStateMachine(PlayingField playingField) {
        this.playingField = playingField;
        this.playingField.getPlayerA().start(this);
        this.playingField.getPlayerB().start(this);

        // Android AR play starts with field placement; on other platforms the initial state runs
        // directly.
        if (PlatformUtil.getInstance().isAndroidAR()) {
            state = new GameArInitializeState(this, playingField.getPlayerA(), this.playingField.getPlayerB());
        }
        else {
            state = new GameInitialState(this, playingField.getPlayerA(), this.playingField.getPlayerB());
        }
        // The first state is entered directly, because changeState would call onExitingState on
        // the still-null state field.
        state.onEnteringState();
    }

    /// <summary>
    /// A state may call this from its own onEnteringState; the inner change then runs completely
    /// before the outer call returns.
    /// </summary>
    public void changeState(GameAbstractState nextInputState) {
        state.onExitingState();
        state = nextInputState;
        state.onEnteringState();
    }

    public void update() {
        playingField.getPlayerA().update();
        playingField.getPlayerB().update();
        state.update();
    }

    public void fixedUpdate() {
        playingField.getPlayerA().fixedUpdate();
        playingField.getPlayerB().fixedUpdate();
        state.fixedUpdate();
    }

    public GameAbstractState getState() {
        return state;
    }

    public PlayingField getPlayingField() {
        return playingField;
    }
    
}
