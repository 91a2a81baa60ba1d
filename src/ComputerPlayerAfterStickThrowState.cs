/*
 * Runs a computer player's baton throw. The constructor fixes the target (a field kubb, then a
 * base kubb, then the king) and starts the shooting animation. Update holds the baton in the hand
 * until the release frame, throws it once, and waits until the shot is done, the field has been
 * still for half a second and the animation has ended. It then reverts invalid hits on own kubbs
 * and on base kubbs and flashes a message for each only for a human player. It moves to waiting at
 * the side if every baton is thrown, otherwise to the next before-stick-throw state. The spin is
 * sized so the baton makes one full turn just before landing.
 */
using UnityEngine;

public class ComputerPlayerAfterStickThrowState : ComputerPlayerAbstractThrowState {

    private static float STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR = 1f;

    /// <summary>
    /// With no initializer this static is 0.
    /// </summary>
    private static float STICK_MIN_VERTICAL_SPEED_DISTANCE;
    private static float STICK_MAX_VERTICAL_SPEED_DISTANCE = 5f;
    private static float STICK_MIN_VERTICAL_SPEED_RATIO = -1f;
    private static float STICK_MAX_VERTICAL_SPEED_RATIO = 0.35f;

    /// <summary>
    /// The full turn is timed to end this many seconds before the computed flight time runs out.
    /// </summary>
    private static float TIME_TO_FINISH_ROTATION_BEFORE_HIT = 0.1f;
    private static float TOTAL_ROTATION_STICK_THROW = 360f;
    private Stick currentStick;
    private bool isStickShot;
    private PhysicsObject targetObject;
    private Vector3 shootPosition;
    private bool isMiss;

    protected ComputerPlayerAfterStickThrowState() {
    }

    public ComputerPlayerAfterStickThrowState(PlayerStateMachine playerStateMachine, Stick currentStick) : base(
        playerStateMachine) {
        this.currentStick = currentStick;
        targetObject = getStickTarget();
        // shootPosition starts at the target and gets its random offset in throwStick; the debug
        // drawing shows both points.
        shootPosition = targetObject.getPosition();
        getPlayer().getAnimationController().startShootingAnimation();
    }

    public override void onExitingState() {
        getPlayingField().setPhysicsSimulationEnabled(false);
        // Physics is stopped before kubbs that would fall are put down, and statistics are updated
        // last.
        putDownFieldAndBaseKubbsThatWouldFall();
        updateGameStatisticsAfterStickShot();
    }

    public override void update() {
        base.update();
        drawTargetDebug();
        if (!isStickShot) {
            moveObjectByHand(currentStick.gameObject);
        }
        
        // As with the kubb, the baton is thrown once.
        if (!isStickShot && (getPlayer().getAnimationController().hasAnimationReachedReleaseFrame())) {
            throwStick(currentStick);
            isStickShot = true;
        }

        AbstractPlayer player = playerStateMachine.getPlayer();
        AnimatedPlayerController playerController = getPlayer().getAnimationController();
        if (isStickShot
            && !getPlayingField().isAnythingMovingInLastHalfSecond() 
            && !playerController.getShootAnimationIsRunning()) {
            // The revert call is evaluated first, so it runs for every player; only the message
            // depends on the player being human.
            if (getPlayingField().revertInvalidOwnKubbHits(player) && player.isHumanPlayer()) {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("dont.shoot.own.kubbs"));
            }
            if (getPlayingField().revertInvalidBaseKubbHits(player) && player.isHumanPlayer()) {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("shoot.field.kubbs.first"));
            }

            // Leaving the before-stick-throw state here matters because getNextStick finds no
            // NotThrown baton once all are thrown.
            if (getPlayingField().areAllSticksThrown()) {
                playerStateMachine.changeState(new ComputerPlayerWaitingAtSideState(playerStateMachine));
            } else {
                playerStateMachine.changeState(new ComputerPlayerBeforeStickThrowState(playerStateMachine));
            }
        }
    }

    private void drawTargetDebug() {
        // The inner circle (red for a miss, green for a hit) has the minimum error radius, yellow
        // has the maximum, and white marks the actual aim point.
        if (isMiss) {
            DebugGraphics.DrawCircle(targetObject.getPosition(), getPlayer().stickShotRandomMissDeltaMin,
            Color.red);
            DebugGraphics.DrawCircle(targetObject.getPosition(), getPlayer().stickShotRandomMissDeltaMax,
            Color.yellow);
            DebugGraphics.DrawCircle(shootPosition, 0.01f,
            Color.white);
        } else {
            DebugGraphics.DrawCircle(targetObject.getPosition(), getPlayer().stickShotRandomHitDeltaMin,
            Color.green);
            DebugGraphics.DrawCircle(targetObject.getPosition(), getPlayer().stickShotRandomHitDeltaMax,
            Color.yellow);
            DebugGraphics.DrawCircle(shootPosition, 0.01f,
            Color.white);
        }
    }

    private void throwStick(Stick currentStick) {
        getPlayingField().setPhysicsSimulationEnabled(true);
        Vector3 stickPosition = currentStick.getPosition();
        float shotSuccessRatio = calculateShotSuccessRatio();
        
        // The outcome is stored so drawTargetDebug can colour the circles after the throw.
        isMiss = isRandomMiss(shotSuccessRatio);
        if (isMiss) {
            float minRandomDelta = getPlayer().stickShotRandomMissDeltaMin;
            float maxRandomDelta = getPlayer().stickShotRandomMissDeltaMax;
            float invertedShotSuccessRatio = 1 - shotSuccessRatio;
            // For example, a hit with min 0.05, max 0.3 and ratio 0.7 gives 0.3 × 0.3 = 0.09, so
            // each axis offset lies in [0.05, 0.09].
            maxRandomDelta = Mathf.Clamp(maxRandomDelta * invertedShotSuccessRatio, minRandomDelta, maxRandomDelta);
            shootPosition += getRandomDelta(minRandomDelta, maxRandomDelta);
        } else {
            float minRandomDelta = getPlayer().stickShotRandomHitDeltaMin;
            float maxRandomDelta = getPlayer().stickShotRandomHitDeltaMax;
            float invertedShotSuccessRatio = 1 - shotSuccessRatio;
            maxRandomDelta = Mathf.Clamp(maxRandomDelta * invertedShotSuccessRatio, minRandomDelta, maxRandomDelta);
            shootPosition += getRandomDelta(minRandomDelta, maxRandomDelta);
        }

        float ratio = TrajectoryCalculator.calcVerticalSpeedRatio(stickPosition, shootPosition,
            STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR, STICK_MIN_VERTICAL_SPEED_DISTANCE, STICK_MAX_VERTICAL_SPEED_DISTANCE,
            STICK_MIN_VERTICAL_SPEED_RATIO, STICK_MAX_VERTICAL_SPEED_RATIO);
        Vector3 stickVelocity = TrajectoryCalculator.calcPerfectTrajectoryAutoVy(stickPosition,
            shootPosition, ratio, STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR);
        // The baton is pointed along its launch velocity before the spin is set.
        moveObjectToTargetRotation(currentStick.gameObject, stickVelocity.normalized);
        // Flight time comes from the vertical launch speed and the drop from the baton's release
        // height to the field's height.
        float flightTime = TrajectoryCalculator.calcFlightTime(stickVelocity.y,
            currentStick.getPosition().y, getPlayingField().getPosition().y);
        // Crossing the flight direction with up gives a horizontal axis at right angles to the
        // flight, so the baton tumbles end over end in the vertical plane of its path.
        Vector3 horizontalProjectionRight = Vector3.Cross(stickVelocity.normalized, Vector3.up);
        // For example, a 0.8 s flight leaves 0.7 s to complete the 360° turn.
        float rotationTime = flightTime - TIME_TO_FINISH_ROTATION_BEFORE_HIT;
        Vector3 currentStickDirection = currentStick.transform.forward;
        Vector3 stickAngularVelocity = 
            horizontalProjectionRight * TrajectoryCalculator.calcAngularVelocity(currentStickDirection,
                TOTAL_ROTATION_STICK_THROW, rotationTime);
        throwObject(currentStick.gameObject, stickVelocity, stickAngularVelocity);
        currentStick.setState(Stick.StickState.Thrown);
    }

    private float calculateShotSuccessRatio() {
        // The ratio defaults to 1, so an unexpected target kind or state never produces a random
        // miss.
        float shotSuccessRatio = 1;
        if (targetObject is Kubb) {
            if (((Kubb) targetObject).getState() == Kubb.KubbState.FieldUpright) {
                shotSuccessRatio = getPlayer().GetComponent<ComputerPlayerSkillController>().
                    calculateFieldKubbHitRatio();
            } else if (((Kubb) targetObject).getState() == Kubb.KubbState.BaseUpright) {
                shotSuccessRatio = getPlayer().GetComponent<ComputerPlayerSkillController>().
                    calculateBaseKubbHitRatio();
            } else {
                Debug.Log("Should never happen! " + targetObject.name + " is neither in state FieldUpright nor BaseUpright!");
            }
        } else if (targetObject is King) {
            shotSuccessRatio = getPlayer().GetComponent<ComputerPlayerSkillController>().
                calculateKingHitRatio();
        } else {
            Debug.Log("Should never happen! " + targetObject.name + " is neither kubb or king!");
        }

        return shotSuccessRatio;
    }
}
