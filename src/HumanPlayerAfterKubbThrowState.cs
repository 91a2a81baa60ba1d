/*
 * Runs after a kubb is released. The constructor turns physics on and launches the kubb toward the
 * spot throwDistance along the aim ray. It then hides the aim marks and signals that the player
 * cannot shoot. Each update waits until nothing has moved for half a second. It then reverts
 * invalid hits on the player's own kubbs, checks placement and returns to the before-kubb state.
 * On exit, physics is switched off and statistics are updated.
 */
using UnityEngine;

public class HumanPlayerAfterKubbThrowState : HumanPlayerAbstractThrowState
{
    /// <summary>
    /// Magnitude of the spin, in radians per second, around the kubb's forward axis.
    /// </summary>
    public static float THROW_SPIN = 20f;
    /// <summary>
    /// The min/max distance and ratio constants are only passed to TrajectoryCalculator as bounds
    /// for choosing the vertical speed ratio.
    /// </summary>
    private static float KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR = 1f;
    private static float KUBB_MIN_VERTICAL_SPEED_DISTANCE = 4f;
    private static float KUBB_MAX_VERTICAL_SPEED_DISTANCE = 8f;

    private static float KUBB_MIN_VERTICAL_SPEED_RATIO = 0.5f;
    private static float KUBB_MAX_VERTICAL_SPEED_RATIO = 0.7f;

    protected HumanPlayerAfterKubbThrowState()
    {
    }

    public HumanPlayerAfterKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb, float throwDistance) : base(playerStateMachine)
    {
        throwKubbByLook(currentKubb, throwDistance);
        showTargetLine(false);
        showTargetCircle(false);
        OnCannotShoot();
    }

    public override void onExitingState()
    {
        // Physics was switched on by throwKubbByLook and is turned off again when leaving.
        getPlayingField().setPhysicsSimulationEnabled(false);
        updateGameStatisticsAfterKubbPlacement();   
    }

    public override void update()
    {
        base.update();

        // Placement is judged only once the field has settled, so a kubb still rolling isn't
        // checked early.
        if (!getPlayingField().isAnythingMovingInLastHalfSecond())
        {
            AbstractPlayer player = playerStateMachine.getPlayer();
            getPlayingField().revertInvalidOwnKubbHits(player);
            getPlayingField().checkIfKubbsArePlacedInFieldHalf(player);
            playerStateMachine.changeState(new HumanPlayerBeforeKubbThrowState(playerStateMachine));
        }
    }

    private void throwKubbByLook(Kubb currentKubb, float throwingDistance)
    {
        getPlayingField().setPhysicsSimulationEnabled(true);
        Vector3 throwTarget = getShootingTargetPosition(throwingDistance);
        Vector3 currentKubbPosition = currentKubb.getPosition();

        float verticalSpeedRatio = TrajectoryCalculator.calcVerticalSpeedRatio(
            currentKubbPosition, throwTarget,
            KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR,
            KUBB_MIN_VERTICAL_SPEED_DISTANCE,
            KUBB_MAX_VERTICAL_SPEED_DISTANCE,
            KUBB_MIN_VERTICAL_SPEED_RATIO,
            KUBB_MAX_VERTICAL_SPEED_RATIO);

        Vector3 throwSpeed = TrajectoryCalculator.calcPerfectTrajectoryAutoVy(
            currentKubbPosition, throwTarget, verticalSpeedRatio,
            KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR);

        // The spin axis is the kubb's forward direction, scaled to THROW_SPIN.
        Vector3 spin = currentKubb.getRotation() * Vector3.forward * THROW_SPIN;

        throwObject(currentKubb.gameObject, spin, throwSpeed);
        // Marking it FieldPlaced stops the next before-kubb state from picking it again, because
        // that state selects FieldNotPlaced kubbs.
        currentKubb.setState(Kubb.KubbState.FieldPlaced);
    }

}
