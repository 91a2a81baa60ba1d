/*
 * Prepares a computer player's kubb throw. The constructor takes the first kubb still in
 * FieldNotPlaced state, makes it kinematic and sends the player to a throwing spot behind the
 * baseline. Each update keeps the kubb in the hand. Once the player reports being in position, a
 * 0.5 s timer starts, and when it runs out the after-kubb-throw state takes over with that kubb.
 * With no unplaced kubb, update does nothing.
 */
using UnityEngine;

public class ComputerPlayerBeforeKubbThrowState : ComputerPlayerAbstractThrowState {

    private static float WAIT_BEFORE_SHOOT_TIME = 0.5f;
    private Kubb currentKubb;
    private Timer waitBeforeShootTimer = new Timer();

    protected ComputerPlayerBeforeKubbThrowState() {
    }

    public ComputerPlayerBeforeKubbThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine) {
        getNextKubb();
        setPlayerTargetPositionAndRotation();
    }

    public override void update() {
        base.update();
        if (isHoldingKubb()) {
            moveKubb();
            if (getPlayerMovementStatemachine().isInTargetPosition()) { 
                // The timer is started only once; later frames just poll it.
                if (!waitBeforeShootTimer.isActive()) {
                    waitBeforeShootTimer.start(WAIT_BEFORE_SHOOT_TIME);
                }
                if (waitBeforeShootTimer.isTimeUp()) {
                    playerStateMachine.changeState(new ComputerPlayerAfterKubbThrowState(playerStateMachine, currentKubb));
                }
            }
            DebugGraphics.DrawCircle(getKubbTarget(), 0.5f, Color.red);
        }
    }

    private void moveKubb() {
        moveObjectByHand(currentKubb.gameObject);
    }

    private bool isHoldingKubb() {
        return (currentKubb != null);
    }

    private void getNextKubb() {
        System.Collections.Generic.List<Kubb> kubbsWithCorrectState = 
            playerStateMachine.getGameStateMachine().getPlayingField().getKubbsWithState(Kubb.KubbState.FieldNotPlaced);
        if (kubbsWithCorrectState.Count > 0) {
            currentKubb = kubbsWithCorrectState[0];
            // Kinematic keeps physics from moving the kubb while the hand carries it.
            currentKubb.setKinematic(true);
        }
    }

    private void setPlayerTargetPositionAndRotation() {
        Vector3 target = getKubbTarget();
        setPlayerTargetPositionAndRotationShootingFromBaseline(target);
    }
}
