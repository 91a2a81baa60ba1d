/*
 * Throws the held stick toward the point chosen by look and distance, turning it through a full
 * rotation in flight, and judges the result once the field is still. The constructor switches
 * physics on and computes the launch velocity. It then computes the flight time down to the
 * field's height and an angular velocity meant to finish TOTAL_ROTATION_DURING_FLIGHT shortly
 * before landing, releases the stick and marks it Thrown. Update waits for half a second of
 * stillness. It then reverts hits on own kubbs and on base kubbs, flashing a message to a human
 * player for each, shows a shooting hint after short throws and returns to the before-stick state.
 * On exit physics is switched off, kubbs that would fall are put down and shot statistics are
 * updated.
 */
using UnityEngine;

public class HumanThirdPersonPlayerAfterStickThrowState : HumanThirdPersonPlayerAbstractThrowState
{
    private static float STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR = 1.0f;
    private static float STICK_MIN_VERTICAL_SPEED_DISTANCE = 0.0f;
    private static float STICK_MAX_VERTICAL_SPEED_DISTANCE = 5.0f;
    /// <summary>
    /// The lower ratio bound is negative (-1) where the kubb's is 0.5, and the distance band starts
    /// at 0; TrajectoryCalculator receives both ranges unchanged.
    /// </summary>
    private static float STICK_MIN_VERTICAL_SPEED_RATIO = -1.0f;
    private static float STICK_MAX_VERTICAL_SPEED_RATIO = 0.35f;

    /// <summary>
    /// This time is subtracted from the flight time, so the rotation is spread over a shorter span;
    /// for example, a flight of 0.6 s gives a rotation span of 0.5 s.
    /// </summary>
    private static float TIME_TO_FINISH_ROTATION_BEFORE_HIT = 0.1f;
    public static float TOTAL_ROTATION_DURING_FLIGHT = 360f;

    /// <summary>
    /// Throws shorter than this make update show the how-to-shoot hint once the field is still.
    /// </summary>
    private static float MIN_THROW_DISTANCE_FOR_HELP = 1.0f;
    private float throwingDistance;

    protected HumanThirdPersonPlayerAfterStickThrowState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerAfterStickThrowState(PlayerStateMachine playerStateMachine, Stick currentStick, float throwingDistance) : base(playerStateMachine)
    {
        throwStickByLook(currentStick, throwingDistance);
        // Kept for update, which compares it with MIN_THROW_DISTANCE_FOR_HELP.
        this.throwingDistance = throwingDistance;

        showTargetLine(false);
        showTargetCircle(false);
        OnCannotShoot();
    }

    public override void onExitingState()
    {
        getPlayingField().setPhysicsSimulationEnabled(false);
        putDownFieldAndBaseKubbsThatWouldFall();
        updateGameStatisticsAfterStickShot();
    }

    public override void update()
    {
        base.update();

        if (!getPlayingField().isAnythingMovingInLastHalfSecond())
        {
            AbstractPlayer player = playerStateMachine.getPlayer();

            // Both revert calls run for any player and both run even when the first one reverts
            // something; only the message depends on the player being human.
            if (getPlayingField().revertInvalidOwnKubbHits(player) && player.isHumanPlayer())
            {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("dont.shoot.own.kubbs"));
            }
            if (getPlayingField().revertInvalidBaseKubbHits(player) && player.isHumanPlayer())
            {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("shoot.field.kubbs.first"));
            }
            if (throwingDistance < MIN_THROW_DISTANCE_FOR_HELP)
            {
                HelpController.getInstance().displayHowToShootHint();
            }

            playerStateMachine.changeState(new HumanThirdPersonPlayerBeforeStickThrowState(playerStateMachine));
        }
    }

    private void throwStickByLook(Stick currentStick, float throwingDistance)
    {
        getPlayingField().setPhysicsSimulationEnabled(true);

        Vector3 targetPosition = getShootingTargetPosition(throwingDistance);

        float verticalSpeedRatio = TrajectoryCalculator.calcVerticalSpeedRatio(currentStick.getPosition(),
                targetPosition,
                STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR,
                STICK_MIN_VERTICAL_SPEED_DISTANCE, STICK_MAX_VERTICAL_SPEED_DISTANCE,
                STICK_MIN_VERTICAL_SPEED_RATIO, STICK_MAX_VERTICAL_SPEED_RATIO);

        Vector3 launchVelocity = TrajectoryCalculator.calcPerfectTrajectoryAutoVy(currentStick.getPosition(),
                targetPosition,
                verticalSpeedRatio,
                STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR);

        // Flight time uses only the vertical launch speed and the drop from the stick's height to
        // the playing field's height.
        float flightTime = TrajectoryCalculator.calcFlightTime(launchVelocity.y,
                currentStick.getPosition().y, getPlayingField().getPosition().y);

        // The cross product is perpendicular to the launch direction and to world up, so the stick
        // turns in the vertical plane of its flight.
        Vector3 rotationAxis = Vector3.Cross(launchVelocity.normalized, Vector3.up);

        float angularVelocityTime = flightTime - TIME_TO_FINISH_ROTATION_BEFORE_HIT;

        Vector3 start = currentStick.getPosition();
        Vector3 throwDirection = (targetPosition - start).normalized;
        moveObjectToTargetRotation(currentStick.gameObject, throwDirection);

        // The direction is read after moveObjectToTargetRotation, so the angular speed is computed
        // from the orientation the stick has at release.
        Vector3 currentDirection = currentStick.getRotation() * Vector3.forward;
        Vector3 angularVelocity = rotationAxis * TrajectoryCalculator.calcAngularVelocity(currentDirection, TOTAL_ROTATION_DURING_FLIGHT, angularVelocityTime);

        throwObject(currentStick.gameObject, angularVelocity, launchVelocity);

        currentStick.setState(Stick.StickState.Thrown);
    }
}
