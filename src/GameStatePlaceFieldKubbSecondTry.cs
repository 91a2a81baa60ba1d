/*
 * Second placement attempt after the first placement left kubbs misplaced. The constructor resets
 * misplaced kubbs to unplaced and sets them up again for the active player to throw. Once nothing
 * has moved for half a second and all kubbs are thrown, correct placement moves on to raising
 * kubbs. Otherwise a message is flashed and, after three seconds, the misplaced-kubb state places
 * them for the opponent.
 */
using UnityEngine;

public class GameStatePlaceFieldKubbSecondTry : GameAbstractStatePlaceFieldKubb
{
    /// <summary>
    /// Started on the first settled frame with a failed placement; later frames only poll it until
    /// time is up.
    /// </summary>
    private Timer waitAfterMisplacedTimer = new Timer();

    protected GameStatePlaceFieldKubbSecondTry() { }

    public GameStatePlaceFieldKubbSecondTry(GameStateMachine gameStateMachine) : base(gameStateMachine)
    {
        // mark all misplaced kubbs as unplaced
        foreach (var kubb in this.gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.FieldMisplaced))
        {
            kubb.setState(Kubb.KubbState.FieldNotPlaced);
            kubb.revertColor();
            nrKubbsToPlace++;
        }
        // Kubbs already placed also count, so with 2 misplaced and 3 placed the total becomes 5.
        nrKubbsToPlace += this.gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.FieldPlaced).Count;
        this.gameStateMachine.getPlayingField().setUpNotPlacedKubbs();

        activePlayer.changeToPlacingKubbState();
        inactivePlayer.changeToWaitingState();
    }

    public override void update()
    {
        base.update();

        // Waits until the physics has settled, so placement is not judged while kubbs still roll.
        if (this.gameStateMachine.getPlayingField().isAnythingMovingInLastHalfSecond())
        {
            return;
        }

        if (areAllKubbsThrown())
        {
            if (this.gameStateMachine.getPlayingField().checkIfKubbsArePlacedInFieldHalf(activePlayer))
            {
                this.gameStateMachine.changeState(new GameStateRaiseKubb(this.gameStateMachine));
            }
            else
            {
                if (!waitAfterMisplacedTimer.isActive())
                {
                    HUDDisplay.getInstance().flashMainText(I18n.getMessage("place.kubbs.opponent.places"));
                    waitAfterMisplacedTimer.start(3f);
                }
                else
                {
                    if (waitAfterMisplacedTimer.isTimeUp())
                    {
                        this.gameStateMachine.changeState(new GameStatePlaceMisplacedFieldKubbs(this.gameStateMachine));
                    }
                }
            }
        }
    }

    /// <summary>
    /// A kubb that falls while unplaced or upright is put back at its last recorded pose, so knocks
    /// during this state change nothing.
    /// </summary>
    public override void kubbHasFallen(Kubb kubb)
    {
        if (kubb.getState() == Kubb.KubbState.FieldNotPlaced || kubb.getState() == Kubb.KubbState.FieldUpright)
        {
            kubb.resetToLastStatePositionAndRotation();
        }
    }
}
