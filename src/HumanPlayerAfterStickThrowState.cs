/*
 * Runs after a stick is released. The constructor launches the stick on a computed trajectory. It
 * spins the stick end over end, timed so one full turn ends 0.1 seconds before the computed flight
 * time runs out. Each update waits until the field has been still for half a second. It then
 * reverts illegal hits on own kubbs and on base kubbs, flashing a message to a human player for
 * each. A hint is shown if the throw was shorter than 1 unit, and the state returns to
 * before-stick. On exit, physics is switched off, kubbs that would fall are put down and
 * statistics are updated.
 */
using UnityEngine;

public class HumanPlayerAfterStickThrowState : HumanPlayerAbstractThrowState
{
    private static float STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR = 1f;
    /// <summary>
    /// Left at the default 0, so the lower distance bound passed to the trajectory calculator is
    /// zero.
    /// </summary>
    private static float STICK_MIN_VERTICAL_SPEED_DISTANCE;
    private static float STICK_MAX_VERTICAL_SPEED_DISTANCE = 5f;

    private static float STICK_MIN_VERTICAL_SPEED_RATIO = -1f;
    private static float STICK_MAX_VERTICAL_SPEED_RATIO = 0.35f;
    private static float TIME_TO_FINISH_ROTATION_BEFORE_HIT = 0.1f;
    public static float TOTAL_ROTATION_DURING_FLIGHT = 360f;

    /// <summary>
    /// Kept so that update can decide whether to show the how-to-shoot hint.
    /// </summary>
    private float throwingDistance;

    protected HumanPlayerAfterStickThrowState()
    {
    }

    private static float MIN_THROW_DISTANCE_FOR_HELP = 1f;

    public HumanPlayerAfterStickThrowState(PlayerStateMachine playerStateMachine, Stick currentStick, float throwingDistance) : base(playerStateMachine)
    {
        throwStickByLook(currentStick, throwingDistance);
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

            // Each revert call returns whether it changed anything. The message is shown only
            // then, and only to a human player.
            if (getPlayingField().revertInvalidOwnKubbHits(player) && player.isHumanPlayer())
            {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("dont.shoot.own.kubbs"));
            }

            if (getPlayingField().revertInvalidBaseKubbHits(player) && player.isHumanPlayer())
            {
                HUDDisplay.getInstance().flashMainText(I18n.getMessage("shoot.field.kubbs.first"));
            }

            // A distance below 1 unit triggers the hint after the throw settles.
            if (throwingDistance < MIN_THROW_DISTANCE_FOR_HELP)
            {
                HelpController.getInstance().displayHowToShootHint();
            }

            playerStateMachine.changeState(new HumanPlayerBeforeStickThrowState(playerStateMachine));
        }
    }

    private void throwStickByLook(Stick currentStick, float throwingDistance)
    {
        getPlayingField().setPhysicsSimulationEnabled(true);
        Vector3 throwTarget = getShootingTargetPosition(throwingDistance);
        Vector3 currentStickPosition = currentStick.getPosition();

        float verticalSpeedRatio = TrajectoryCalculator.calcVerticalSpeedRatio(
            currentStickPosition, throwTarget,
            STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR,
            STICK_MIN_VERTICAL_SPEED_DISTANCE,
            STICK_MAX_VERTICAL_SPEED_DISTANCE,
            STICK_MIN_VERTICAL_SPEED_RATIO,
            STICK_MAX_VERTICAL_SPEED_RATIO);

        Vector3 throwSpeed = TrajectoryCalculator.calcPerfectTrajectoryAutoVy(
            currentStickPosition, throwTarget, verticalSpeedRatio, STICK_SHOOT_IN_FRONT_OF_TARGET_FACTOR);

        // Flight time comes from the vertical launch speed, the stick's height and the field's
        // height.
        float flightTime = TrajectoryCalculator.calcFlightTime(throwSpeed.y, currentStickPosition.y, getPlayingField().getPosition().y);
        // The cross product of the flight direction and up is horizontal and perpendicular to the
        // flight, so the stick tumbles in the vertical plane of the throw.
        Vector3 rotationAxis = Vector3.Cross(throwSpeed.normalized, Vector3.up);
        // Example: a flight time of 0.8 s leaves 0.7 s for the full rotation.
        float rotationTime = flightTime - TIME_TO_FINISH_ROTATION_BEFORE_HIT;
        Vector3 currentStickDirection = currentStick.getRotation() * Vector3.forward;

        Vector3 rotationAngularVelocity = rotationAxis * TrajectoryCalculator.calcAngularVelocity(currentStickDirection, TOTAL_ROTATION_DURING_FLIGHT, rotationTime);

        throwObject(currentStick.gameObject, rotationAngularVelocity, throwSpeed);
        // Marking it Thrown stops the next before-stick state from picking it again, because that
        // state selects NotThrown sticks.
        currentStick.setState(Stick.StickState.Thrown);
    }
}
