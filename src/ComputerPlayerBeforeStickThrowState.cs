/*
 * Prepares a computer player's baton throw. The constructor takes the first baton in NotThrown
 * state, makes it kinematic and sends the player to a throwing spot chosen from the current
 * target. Update holds the baton in the hand. Once the player has arrived, a 0.5 s timer runs
 * before the after-stick-throw state takes over with that baton.
 */
using UnityEngine;

public class ComputerPlayerBeforeStickThrowState : ComputerPlayerAbstractThrowState {

    private static float STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR = 0.925f;
    private static float STICK_SHOOT_VERTICAL_VELOCITY_TO_DISTANCE_FACTOR = 0.1f;
    private static float THROW_SPIN = 15f;

    private static float WAIT_BEFORE_SHOOT_TIME = 0.5f;
    private Stick currentStick;
    private Timer waitBeforeShootTimer = new Timer();

    protected ComputerPlayerBeforeStickThrowState() {
    }

    public ComputerPlayerBeforeStickThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine) {
        getNextStick();
        setPlayerTargetPositionAndRotation();
    }

    public override void update() {
        base.update();
        if (isHoldingStick()) {
            moveStick();
            if (getPlayerMovementStatemachine().isInTargetPosition()) {
                if (!waitBeforeShootTimer.isActive()) {
                    waitBeforeShootTimer.start(WAIT_BEFORE_SHOOT_TIME);
                }
                if (waitBeforeShootTimer.isTimeUp()) {
                    playerStateMachine.changeState(new ComputerPlayerAfterStickThrowState(playerStateMachine, 
                        currentStick));
                }
            }
        }
    }

    private void moveStick() {
        moveObjectByHand(currentStick.gameObject);
    }

    private bool isHoldingStick() {
        return (currentStick != null);
    }

    private void getNextStick() {
        System.Collections.Generic.List<Stick> notThrownSticks = 
            playerStateMachine.getGameStateMachine().getPlayingField().getSticksWithState(Stick.StickState.NotThrown);
        if (notThrownSticks.Count > 0) {
            currentStick = notThrownSticks[0];
            currentStick.setKinematic(true);
        } else {
            // With no baton left, currentStick stays null and update does nothing.
            Debug.LogWarning("Should never be here. getNextStick called with no more sticks available.");
        }
    }

    private void setPlayerTargetPositionAndRotation() {
        Vector3 target = getStickTarget().getPosition();
        AbstractPlayer player = playerStateMachine.getPlayer();
        // While own field kubbs still stand and the player is not ready for a king shot, the throw
        // is made from the line through the foremost own field kubb; otherwise it is made from the
        // baseline.
        if (getPlayingField().hasFieldKubbsStandingInOwnHalf(player)
            && !getPlayingField().isReadyForKingShot(player)) {
            setPlayerTargetPositionAndRotationShootingFromField(target);
        } else {
            setPlayerTargetPositionAndRotationShootingFromBaseline(target);
        }
    }
}
