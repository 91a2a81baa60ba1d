/*
 * Runs a computer player's kubb throw. The constructor starts the shooting animation, and update
 * keeps the kubb in the hand until the animation reaches its release frame. The kubb is then
 * thrown once toward a skill-dependent, randomly offset aim point. When the shot is done, nothing
 * on the field has moved in the last half second and the shoot animation has ended, the state
 * reverts invalid own-kubb hits, checks placement and returns to the before-kubb-throw state for
 * the next kubb. Leaving turns physics off and updates placement statistics.
 */
using UnityEngine;

public class ComputerPlayerAfterKubbThrowState : ComputerPlayerAbstractThrowState {

    private static float KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR = 1f;
    private static float KUBB_MIN_VERTICAL_SPEED_DISTANCE = 4f;
    private static float KUBB_MAX_VERTICAL_SPEED_DISTANCE = 8f;
    private static float KUBB_MIN_VERTICAL_SPEED_RATIO = 0.5f;
    private static float KUBB_MAX_VERTICAL_SPEED_RATIO = 0.7f;
    private static float THROW_SPIN = -30f;
    private Kubb currentKubb;
    private bool isKubbShot;

    protected ComputerPlayerAfterKubbThrowState() {
    }

    public ComputerPlayerAfterKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb) : base(
        playerStateMachine) {
        this.currentKubb = currentKubb;
        getPlayer().getAnimationController().startShootingAnimation();
    }

    public override void onExitingState() {
        getPlayingField().setPhysicsSimulationEnabled(false);
        updateGameStatisticsAfterKubbPlacement();
    }

    public override void update() {
        base.update();
        if (!isKubbShot) {
            // Until release the kubb is repositioned to the hand every frame.
            moveObjectByHand(currentKubb.gameObject);
        }

        // Thrown once, even while the animation still reports the release frame.
        if (!isKubbShot && getPlayer().getAnimationController().hasAnimationReachedReleaseFrame()) {
            throwKubb(currentKubb);
            isKubbShot = true;
        }

        ComputerPlayer computerPlayer = getPlayer();
        AnimatedPlayerController playerController = computerPlayer.getAnimationController();
        // All three conditions must hold: the kubb is out, the field has settled, and the throw
        // animation is over.
        if (isKubbShot 
            && !getPlayingField().isAnythingMovingInLastHalfSecond() 
            && !playerController.getShootAnimationIsRunning())
        {
            getPlayingField().revertInvalidOwnKubbHits(computerPlayer);
            getPlayingField().checkIfKubbsArePlacedInFieldHalf(computerPlayer);
            // The new before-kubb-throw state picks the next FieldNotPlaced kubb, if any.
            playerStateMachine.changeState(new ComputerPlayerBeforeKubbThrowState(playerStateMachine));
        }
    }

    private void throwKubb(Kubb currentKubb) {
        // Physics runs only for the flight; onExitingState switches it off again.
        getPlayingField().setPhysicsSimulationEnabled(true);
        Vector3 kubbPosition = currentKubb.getPosition();
        Vector3 kubbTarget = getKubbTarget();
        ComputerPlayerSkillController playerSkillController = getPlayer().GetComponent<ComputerPlayerSkillController>();
        float shotSuccessRatio = playerSkillController.calculateKubbPlacementSuccessRatio();

        // Both branches scale the maximum error by the inverted success ratio, so a better placer
        // gets a smaller upper bound for misses and hits alike, kept between minimum and maximum.
        float invertedShotSuccessRatio = 1 - shotSuccessRatio;
        if (isRandomMiss(shotSuccessRatio)) {
            // For example, a miss with min 0.5, max 2 and ratio 0.6 gives 2 × 0.4 = 0.8, so each
            // axis offset lies in [0.5, 0.8]. Ratio 0.9 gives 0.2, which is clamped up to 0.5.
            kubbTarget += getRandomDelta(getPlayer().kubbPlacementRandomMissDeltaMin, 
                Mathf.Clamp(getPlayer().kubbPlacementRandomMissDeltaMax * invertedShotSuccessRatio,
                    getPlayer().kubbPlacementRandomMissDeltaMin, getPlayer().kubbPlacementRandomMissDeltaMax));
        } else {
            kubbTarget += getRandomDelta(getPlayer().kubbPlacementRandomHitDeltaMin, 
                Mathf.Clamp(getPlayer().kubbPlacementRandomHitDeltaMax * invertedShotSuccessRatio,
                    getPlayer().kubbPlacementRandomHitDeltaMin, getPlayer().kubbPlacementRandomHitDeltaMax));
        }
        
        // The vertical speed ratio is computed toward the randomised aim point, not the plain kubb
        // target.
        float ratio = TrajectoryCalculator.calcVerticalSpeedRatio(currentKubb.getPosition(), kubbTarget,
            KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR, KUBB_MIN_VERTICAL_SPEED_DISTANCE,
            KUBB_MAX_VERTICAL_SPEED_DISTANCE, KUBB_MIN_VERTICAL_SPEED_RATIO, KUBB_MAX_VERTICAL_SPEED_RATIO);
        Vector3 kubbVelocity = TrajectoryCalculator.calcPerfectTrajectoryAutoVy(kubbPosition,
            kubbTarget, ratio, KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR);
        Vector3 throwDirection = (kubbTarget - kubbPosition).normalized;
        // Facing the throw direction first makes transform.forward equal that direction.
        moveObjectToTargetRotation(currentKubb.gameObject, throwDirection);
        // The spin axis is therefore the throw direction, at 30 rad/s in the negative sense.
        Vector3 kubbAngularVelocity = currentKubb.transform.forward * THROW_SPIN;
        throwObject(currentKubb.gameObject, kubbVelocity, kubbAngularVelocity);
        // Marking the kubb FieldPlaced keeps the next before-kubb-throw state, which takes
        // FieldNotPlaced kubbs, from picking it again.
        currentKubb.setState(Kubb.KubbState.FieldPlaced);
    }
}
