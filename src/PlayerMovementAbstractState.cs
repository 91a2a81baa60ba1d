/// <summary>
/// Base for all player movement states. It holds the movement state machine that owns the state and
/// reaches the player, game state machine and playing field through it. The lifecycle and per-frame
/// hooks do nothing by default, and each concrete state must define how it starts walking and when
/// it is in its target position.
/// </summary>
public abstract class PlayerMovementAbstractState {

    protected PlayerMovementStateMachine playerMovementStateMachine;

    protected PlayerMovementAbstractState() {
    }

    protected PlayerMovementAbstractState(PlayerMovementStateMachine playerMovementStateMachine) {
        this.playerMovementStateMachine = playerMovementStateMachine;
    }

    public virtual void onEnteringState() {
    }

    public virtual void onExitingState() {
    }

    public virtual void update() {
    }

    public virtual void fixedUpdate() {
    }
    
    public AbstractPlayer getPlayer() {
        return playerMovementStateMachine.getPlayer();
    }

    protected GameStateMachine getGameStateMachine() {
        return playerMovementStateMachine.getGameStateMachine();
    }

    protected PlayingField getPlayingField() {
        return playerMovementStateMachine.getGameStateMachine().getPlayingField();
    }

    public abstract void changeToWalkingState();
    public abstract bool isInTargetPosition();
}
