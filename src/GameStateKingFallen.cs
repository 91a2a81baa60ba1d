/*
 * Decides who wins after the king falls. The fall counts as a won king shot only when the field is
 * ready for the active player's king shot and the previous state allowed one; otherwise it is a
 * mistake. A win or a computer mistake switches state at once from onEnteringState. A human
 * mistake marks the missed kubbs red, shows a hint and waits for the timer before the lost state.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameStateKingFallen : GameAbstractState {

    public static float WAIT_BEFORE_CONTINUE = 3f; // seconds
    
    /// <summary>
    /// Passed in by the state the king fell in, from its isValidStateForKingShot.
    /// </summary>
    private bool wasInValidStateForKingShot;

    private Timer waitTimer = new Timer(WAIT_BEFORE_CONTINUE);
    
    protected GameStateKingFallen() {
        
    }
    
    public GameStateKingFallen(GameStateMachine gameStateMachine, bool wasInValidStateForKingShot) : base(gameStateMachine) {
        this.wasInValidStateForKingShot = wasInValidStateForKingShot;
    }

    public override void onEnteringState() {
        bool wasKingShotWon = gameStateMachine.getPlayingField().isReadyForKingShot(activePlayer) && wasInValidStateForKingShot;

        // A game between two computers only leads to a screenshot and then a restart.
        if (gameStateMachine.getPlayingField().computerOnlyGame) {
            // A changeState call inside onEnteringState is nested: the machine already holds this
            // state, so this state is exited and the next one is entered before this method
            // returns.
            gameStateMachine.changeState(new GameDebugScreenshotState(gameStateMachine));
        }
        else {
            
            AbstractPlayer humanPlayer = gameStateMachine.getPlayingField().getHumanPlayer();

            if (wasKingShotWon) {
                if (activePlayer == humanPlayer) {
                    humanWonBySkill();
                }
                else {
                    computerWonBySkill();
                }
            }
            else {
                if (activePlayer == humanPlayer) {
                    humanLostByMistake();
                }
                else {
                    computerLostByMistake();
                }
            }
            
        }
        
    }

    public override void update() {
        // The timer is started only in showMistake; if the human is still the active player, the
        // game is lost.
        if (waitTimer.isTimeUp()) {
            AbstractPlayer humanPlayer = gameStateMachine.getPlayingField().getHumanPlayer();
            if (activePlayer == humanPlayer) {
                gameStateMachine.changeState(new GameStateLost(gameStateMachine));
            }
            else {
                gameStateMachine.changeState(new GameStateWon(gameStateMachine));
            }
        }
    }
    
    private void computerWonBySkill() {
        gameStateMachine.changeState(new GameStateLost(gameStateMachine));
    }

    private void humanWonBySkill() {
        gameStateMachine.changeState(new GameStateWon(gameStateMachine));
    }
    
    private void computerLostByMistake() {
        // The hint and the red marks still show, even though the state moves on to the won state
        // right away.
        showMistake();
        gameStateMachine.changeState(new GameStateWon(gameStateMachine));
    }

    private void humanLostByMistake() {
        showMistake();
    }

    private void showMistake() {
        // Decides which hint to show; if neither flag is true, no text flashes, but the kubbs are
        // still marked and the timer still starts.
        bool fieldKubbsNeedToBeShot = gameStateMachine.getPlayingField().hasFieldKubbsStandingInOtherHalf(activePlayer) ||
                                      gameStateMachine.getPlayingField().hasMisplacedFieldKubbs(activePlayer);
        bool baseKubbsNeedToBeShot = gameStateMachine.getPlayingField().hasBaseKubbsStandingInOtherHalf(activePlayer);
        
        List<Kubb> kubbsNotShot = new List<Kubb>();
        kubbsNotShot.AddRange(gameStateMachine.getPlayingField().getUprightFieldKubbsInOtherHalf(activePlayer));
        kubbsNotShot.AddRange(gameStateMachine.getPlayingField().getMisplacedFieldKubbsInOtherHalf(activePlayer));
        kubbsNotShot.AddRange(gameStateMachine.getPlayingField().getUprightBasekubbsInOtherHalf(activePlayer));

        if (fieldKubbsNeedToBeShot && baseKubbsNeedToBeShot) {
            HUDDisplay.getInstance().flashMainText(I18n.getMessage("shoot.field.kubbs.and.base.kubbs.first"));

        }
        else if (fieldKubbsNeedToBeShot && !baseKubbsNeedToBeShot) {
            HUDDisplay.getInstance().flashMainText(I18n.getMessage("shoot.field.kubbs.first"));
        }
        else if (!fieldKubbsNeedToBeShot && baseKubbsNeedToBeShot) {
            HUDDisplay.getInstance().flashMainText(I18n.getMessage("shoot.base.kubbs.first"));
        }
        
        markMissingKubbs(kubbsNotShot);
        waitTimer.start();
    }

    private void markMissingKubbs(List<Kubb> kubbs) {
        foreach (Kubb kubb in kubbs) {
            // The red lasts 3 + 5 = 8 seconds, which covers this state's wait and the lost state's
            // wait.
            kubb.changeColorToRedForAWhile(WAIT_BEFORE_CONTINUE + GameStateLost.WAIT_BEFORE_CONTINUE);
        }
    }
    
}
