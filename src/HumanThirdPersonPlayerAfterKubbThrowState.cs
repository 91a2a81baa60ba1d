/*
 * Throws the held kubb in the third-person game toward a point set by the player's look and the
 * chosen distance, then waits for the field to settle. The constructor does the whole throw at
 * once. It switches physics on, computes a launch velocity from the kubb's position and the
 * target, turns the kubb to face the target, releases it with a spin about its forward axis and
 * marks it FieldPlaced. Each update waits until nothing has moved for half a second. It then
 * reverts hits on the player's own kubbs, checks placement in the field half and hands over to the
 * before-kubb state. onExitingState switches physics off and updates the placement statistics.
 */
using UnityEngine;

public class HumanThirdPersonPlayerAfterKubbThrowState : HumanThirdPersonPlayerAbstractThrowState
{
    /// <summary>
    /// These five values are passed unchanged to TrajectoryCalculator for every kubb throw: the
    /// ratio bounds 0.5 and 0.7 go with the distance bounds 4 and 8.
    /// </summary>
    private static float KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR = 1.0f;
    private static float KUBB_MIN_VERTICAL_SPEED_DISTANCE = 4.0f;
    private static float KUBB_MAX_VERTICAL_SPEED_DISTANCE = 8.0f;
    private static float KUBB_MIN_VERTICAL_SPEED_RATIO = 0.5f;
    private static float KUBB_MAX_VERTICAL_SPEED_RATIO = 0.7f;

    /// <summary>
    /// Spin speed along the kubb's forward axis at release; it is public and not read-only, so
    /// other code can read or change it.
    /// </summary>
    public static float THROW_SPIN = 20f;

    protected HumanThirdPersonPlayerAfterKubbThrowState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerAfterKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb, float throwDistance) : base(playerStateMachine)
    {
        // The throw runs here in the constructor, so the kubb is already flying when this state is
        // entered; the aiming aids are hidden after it.
        throwKubbByLook(currentKubb, throwDistance);

        showTargetLine(false);
        showTargetCircle(false);
        OnCannotShoot();
    }

    public override void onExitingState()
    {
        getPlayingField().setPhysicsSimulationEnabled(false);
        updateGameStatisticsAfterKubbPlacement();
    }

    public override void update()
    {
        base.update();

        // Hits are judged only after the field has been still for half a second, so the checks see
        // final positions.
        if (!getPlayingField().isAnythingMovingInLastHalfSecond())
        {
            AbstractPlayer player = playerStateMachine.getPlayer();

            getPlayingField().revertInvalidOwnKubbHits(player);
            getPlayingField().checkIfKubbsArePlacedInFieldHalf(player);
            playerStateMachine.changeState(new HumanThirdPersonPlayerBeforeKubbThrowState(playerStateMachine));
        }
    }

    private void throwKubbByLook(Kubb currentKubb, float throwingDistance)
    {
        getPlayingField().setPhysicsSimulationEnabled(true);

        Vector3 targetPosition = getShootingTargetPosition(throwingDistance);

        // The ratio is computed first and fed to the trajectory call, so both calls use the same
        // start, target and in-front factor.
        float verticalSpeedRatio = TrajectoryCalculator.calcVerticalSpeedRatio(currentKubb.getPosition(),
                targetPosition,
                KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR,
                KUBB_MIN_VERTICAL_SPEED_DISTANCE, KUBB_MAX_VERTICAL_SPEED_DISTANCE,
                KUBB_MIN_VERTICAL_SPEED_RATIO, KUBB_MAX_VERTICAL_SPEED_RATIO);

        Vector3 launchVelocity = TrajectoryCalculator.calcPerfectTrajectoryAutoVy(currentKubb.getPosition(),
                targetPosition,
                verticalSpeedRatio,
                KUBB_SHOOT_IN_FRONT_OF_TARGET_FACTOR);

        // The spin axis is read from the kubb's rotation before it is turned toward the target
        // below, so it follows the orientation the kubb had in the hand.
        Vector3 spinVelocity = currentKubb.getRotation() * Vector3.forward * THROW_SPIN;

        Vector3 start = currentKubb.getPosition();
        Vector3 throwDirection = (targetPosition - start).normalized;
        moveObjectToTargetRotation(currentKubb.gameObject, throwDirection);

        throwObject(currentKubb.gameObject, spinVelocity, launchVelocity);

        // FieldPlaced takes the kubb out of the FieldNotPlaced list, which the before-kubb state
        // draws its next kubb from.
        currentKubb.setState(Kubb.KubbState.FieldPlaced);
    }
}
