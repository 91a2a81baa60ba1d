using System.Collections.Generic;

/// <summary>
/// Base of every player state; each state reaches the player, the field and the movement machine
/// through the owning player state machine.
/// </summary>
public abstract class PlayerAbstractState {

    protected PlayerStateMachine playerStateMachine;

    private bool hasHadFixedUpdate;

    protected PlayerAbstractState() {
    }

    protected PlayerAbstractState(PlayerStateMachine playerStateMachine) {
        this.playerStateMachine = playerStateMachine;
    }

    public virtual void onEnteringState() {
    }

    public virtual void onExitingState() {
    }

    public virtual void update() {
        checkButtons();
    }

    /// <summary>
    /// OnFirstFixedUpdate runs once, on the first physics step the state sees.
    /// </summary>
    public virtual void fixedUpdate() {
        if (!hasHadFixedUpdate) {
            hasHadFixedUpdate = true;
            OnFirstFixedUpdate();
        }
    }

    protected virtual void checkButtons() {
    }

    protected virtual void OnFirstFixedUpdate() {
    }

    public abstract void changeToThrowStickState();

    public abstract void changeToThrowKubbState();

    public abstract void changeToWaitingState();

    /// <summary>
    /// Families without a waiting spot at the side (VR) simply wait where they are.
    /// </summary>
    public virtual void changeToWaitingAtSideState() {
        changeToWaitingState();
    }

    public abstract void changeToInitialState();

    protected PlayingField getPlayingField() {
        return playerStateMachine.getGameStateMachine().getPlayingField();
    }

    protected PlayerMovementStateMachine getPlayerMovementStatemachine() {
        return playerStateMachine.getPlayer().getPlayerMovementStateMachine();
    }

    /// <summary>
    /// Upright kubbs tilted past their tipping angle are laid flat where they stand, so Kubb.Update
    /// reports them fallen as usual.
    /// </summary>
    protected void putDownFieldAndBaseKubbsThatWouldFall() {
        List<Kubb> uprightKubbs = getPlayingField().getKubbsWithStates(Kubb.KubbState.BaseUpright, Kubb.KubbState.FieldUpright);
        foreach (Kubb kubb in uprightKubbs) {
            if (kubb.wouldFall()) {
                kubb.layAt(kubb.getPosition());
            }
        }
    }

    protected void updateGameStatisticsAfterStickShot() {
        getPlayingField().getGameStatistics().addStickShot(playerStateMachine.getPlayer());
    }

    protected void updateGameStatisticsAfterKubbPlacement() {
        getPlayingField().getGameStatistics().addKubbPlaced(playerStateMachine.getPlayer());
    }
}
