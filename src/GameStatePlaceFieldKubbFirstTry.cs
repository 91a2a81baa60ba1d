/*
 * Runs the first try at placing field kubbs. Construction sets up the sticks, turns every fallen
 * base or field kubb into a kubb to place and counts them, then has the active player place them
 * while the other player waits at the side. Once all have been thrown and are still, a correct
 * placement leads to raising kubbs; otherwise a hint and a three-second wait lead to the second
 * try.
 */
using UnityEngine;

public class GameStatePlaceFieldKubbFirstTry : GameAbstractStatePlaceFieldKubb {

    private Timer waitAfterMisplacedTimer = new Timer();

    protected GameStatePlaceFieldKubbFirstTry() {
        
    }
    
    public GameStatePlaceFieldKubbFirstTry(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        
        this.gameStateMachine.getPlayingField().setUpSticks();
    
        foreach (Kubb kubb in this.gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.BaseFallen)) {
            kubb.setState(Kubb.KubbState.FieldNotPlaced);
            nrKubbsToPlace++;
        }

        foreach (Kubb kubb in this.gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.FieldFallen)) {
            kubb.setState(Kubb.KubbState.FieldNotPlaced);
            // E.g. two fallen base kubbs and one fallen field kubb give nrKubbsToPlace 3.
            nrKubbsToPlace++;
        }
        
        this.gameStateMachine.getPlayingField().setUpNotPlacedKubbs();
        
        activePlayer.changeToPlacingKubbState();
        inactivePlayer.changeToWaitingAtSideState();

    }

    public override void update() {
        base.update();
        
        if (gameStateMachine.getPlayingField().isAnythingMovingInLastHalfSecond()) {
            return;
        }

        if (areAllKubbsThrown()) {
            if (gameStateMachine.getPlayingField().checkIfKubbsArePlacedInFieldHalf(activePlayer)) {
                gameStateMachine.changeState(new GameStateRaiseKubb(gameStateMachine));
            }
            else if (!waitAfterMisplacedTimer.isActive()) {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("place.kubbs.second.change"));
                waitAfterMisplacedTimer.start(3.0f);
            }
            else if (waitAfterMisplacedTimer.isTimeUp()) {
                gameStateMachine.changeState(new GameStatePlaceFieldKubbSecondTry(gameStateMachine));
            }
        }
    }

    /// <summary>
    /// A kubb not yet placed or a standing field kubb that falls during placement is put back where
    /// it was, so it isn't counted as thrown.
    /// </summary>
    public override void kubbHasFallen(Kubb kubb) {
        // Kubbs that are already placed or misplaced stay where they fell.
        if (kubb.getState() == Kubb.KubbState.FieldNotPlaced || kubb.getState() == Kubb.KubbState.FieldUpright) {
            kubb.resetToLastStatePositionAndRotation();
        }
    }
    
}
