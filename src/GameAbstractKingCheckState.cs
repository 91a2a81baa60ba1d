/// <summary>
/// Base for states in which the king can fall: after the shared key handling, each update moves to
/// the king-fallen state and passes on whether this state accepts a king shot, which is false
/// unless a subclass overrides it.
/// </summary>
public abstract class GameAbstractKingCheckState : GameAbstractState {

    protected GameAbstractKingCheckState() {
        
    }
    
    public GameAbstractKingCheckState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        
    }

    public override void update() {
        base.update();

        if (gameStateMachine.getPlayingField().getKing().getState() == King.KingState.Fallen) {            
            gameStateMachine.changeState(new GameStateKingFallen(gameStateMachine, isValidStateForKingShot()));
        }
        
    }

    public virtual bool isValidStateForKingShot() {
        return false;
    }
    
}
