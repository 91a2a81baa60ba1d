/*
 * Base for every game state: it holds the state machine and the two players, and gives default
 * hooks for entering, exiting, update, fixed update and a fallen kubb. Players pass from one state
 * to the next because a new state copies them from the machine's current state when it is built,
 * and that happens before changeState swaps it in. The fixed-update counter only advances once a
 * subclass sets the wait flag.
 */
using UnityEngine;

public abstract class GameAbstractState {

    protected GameStateMachine gameStateMachine;

    protected AbstractPlayer activePlayer;

    protected AbstractPlayer inactivePlayer;

    protected bool waitForTwoFixedUpdates;

    protected int fixedUpdateCounter;

    protected GameAbstractState() {
        
    }
    
    /// <summary>
    /// Reads the machine's current state, which is the one about to be left; the null check covers
    /// the first state, which is built while the machine has none yet.
    /// </summary>
    protected GameAbstractState(GameStateMachine gameStateMachine) {
        this.gameStateMachine = gameStateMachine;
        if (this.gameStateMachine.getState() != null) {
            this.activePlayer = this.gameStateMachine.getState().getActivePlayer();
            this.inactivePlayer = this.gameStateMachine.getState().getInactivePlayer();
        }
    }

    protected GameAbstractState(GameStateMachine gameStateMachine, AbstractPlayer activePlayer, AbstractPlayer inactivePlayer) {
        this.gameStateMachine = gameStateMachine;
        this.activePlayer = activePlayer;
        this.inactivePlayer = inactivePlayer;
    }
    
    public virtual void onEnteringState() {
        
    }

    public virtual void onExitingState() {
        
    }

    public virtual void update() {
        if (Input.GetKeyUp(KeyCode.L)) {
            gameStateMachine.getPlayingField().logKubbStates();
        }
        if (Input.GetKeyUp(KeyCode.P)) {
        }
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (PlatformUtil.getInstance().isAndroidAR() || PlatformUtil.getInstance().isAndroidNonAR()) {
                UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.KubbMenuAndroid);
            }
        }
        
    }

    public void fixedUpdate() {
        if (waitForTwoFixedUpdates) {
            fixedUpdateCounter++;
        }
    }

    public AbstractPlayer getActivePlayer() {
        return activePlayer;
    }

    public AbstractPlayer getInactivePlayer() {
        return inactivePlayer;
    }

    /// <summary>
    /// Swaps only inside this state; later states pick up the swap when they copy their players
    /// from it.
    /// </summary>
    public void switchPlayersActiveState() {
        AbstractPlayer temp = activePlayer;
        activePlayer = inactivePlayer;
        inactivePlayer = temp;
    }
    
    public virtual void kubbHasFallen(Kubb kubb) {
    }

}
