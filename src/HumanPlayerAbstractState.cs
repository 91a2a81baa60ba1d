/*
 * Base for the human player's states: it maps each state-change request onto a concrete human
 * state and provides the aiming and walking helpers those states share. Aiming flattens the
 * camera's position and forward onto the floor to form a ray. The target line sits on that ray,
 * and the target circle sits a given distance along it. Walk helpers compute a spot set back
 * behind a line and skip walking when the body is already within 1.5 units of it. Every helper
 * reaches the player through the state machine and casts it to HumanAbstractPlayer.
 */
using UnityEngine;

public abstract class HumanPlayerAbstractState : PlayerAbstractState
{
    /// <summary>
    /// Units a shooting spot is set back behind a line, stepping against the left sideline's
    /// direction.
    /// </summary>
    protected const float BEHIND_LINE_SHOOTING_POSITION = 0.5f;
    /// <summary>
    /// Walk targets at or below this distance from the body are ignored by isWorthWalkingThere.
    /// </summary>
    protected static float MIN_DISTANCE_TO_WALK = 1.5f;

    protected HumanPlayerAbstractState()
    {
    }

    public HumanPlayerAbstractState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
    }

    public override void update()
    {
        base.update();
    }

    protected void checkWalkingButtons()
    {
        playerStateMachine.getPlayer().walk();
    }

    public override void changeToThrowStickState()
    {
        playerStateMachine.changeState(new HumanPlayerBeforeStickThrowState(playerStateMachine));
    }

    public override void changeToThrowKubbState()
    {
        playerStateMachine.changeState(new HumanPlayerBeforeKubbThrowState(playerStateMachine));
    }

    public override void changeToWaitingState()
    {
        playerStateMachine.changeState(new HumanPlayerWaitingState(playerStateMachine));
    }

    public override void changeToWaitingAtSideState()
    {
        playerStateMachine.changeState(new HumanPlayerWaitingAtSideState(playerStateMachine));
    }

    public override void changeToInitialState()
    {
        playerStateMachine.changeState(new HumanPlayerInitialState(playerStateMachine));
    }

    private HumanAbstractPlayer getHumanNonVrPlayer()
    {
        // Direct cast, so a player that isn't a HumanAbstractPlayer throws InvalidCastException
        // here.
        return (HumanAbstractPlayer) playerStateMachine.getPlayer();
    }

    protected void OnCannotShoot()
    {
        getHumanNonVrPlayer().OnCannotShoot();
    }

    protected void OnReadyToShoot()
    {
        getHumanNonVrPlayer().OnReadyToShoot();
    }

    protected void showTargetLine(bool show)
    {
        getHumanNonVrPlayer().targetLine.SetActive(show);
    }

    protected void showTargetCircle(bool show)
    {
        getHumanNonVrPlayer().targetCircle.SetActive(show);
    }

    protected void drawTargetLine()
    {
        Ray3 shootingRay = getShootingRay();
        getHumanNonVrPlayer().targetLine.transform.position = shootingRay.getOrigin();
        getHumanNonVrPlayer().targetLine.transform.rotation = Quaternion.LookRotation(shootingRay.getDirection());
    }

    protected void drawTargetCircle(float throwingDistance)
    {
        Vector3 shootingTargetPosition = getShootingTargetPosition(throwingDistance);
        getHumanNonVrPlayer().targetCircle.transform.position = shootingTargetPosition;
    }

    protected Ray3 getShootingRay()
    {
        Transform cameraTransform = playerStateMachine.getPlayer().getCamera().transform;
        Vector3 positionOnFloor = getPlayingField().getPositionOnFloor(cameraTransform.position);
        // Normalized after flattening, so a distance along the ray is measured in world units.
        Vector3 vectorOnFloor = getPlayingField().getVectorOnFloor(cameraTransform.forward).normalized;
        return new Ray3(positionOnFloor, vectorOnFloor);
    }

    protected Vector3 getShootingTargetPosition(float throwingDistance)
    {
        Ray3 shootingRay = getShootingRay();
        // Example: origin (0,0,0), direction (0,0,1), distance 5 gives (0,0,5).
        return shootingRay.getOrigin() + shootingRay.getDirection().normalized * throwingDistance;
    }

    protected float calulateThrowingDistance(float percentage, float minDistance, float maxDistance)
    {
        // The player maps the swing percentage to a factor that scales maxDistance, and
        // minDistance is added. Example: a factor of 0.5 with max 15 and min 1.5 gives 9.
        return maxDistance * getHumanNonVrPlayer().getThrowTargetDistance(percentage) + minDistance;
    }

    protected void setPlayerTargetPositionAndRotationShootingFromBaseline(Vector3 target)
    {
        AbstractPlayer player = playerStateMachine.getPlayer();
        PlayingFieldHalf fieldHalf = getPlayingField().getOwnFieldHalf(player);
        // Projects the target onto the baseline and then steps back 0.5 units, so the player
        // stands behind the line, level with the target.
        Vector3 nearestPointOnBaseline = MathUtils.getNearestPointOnRay(target, fieldHalf.getBaseLine());
        Vector3 targetPosition = nearestPointOnBaseline - fieldHalf.getLeftSideLine().getDirection().normalized * BEHIND_LINE_SHOOTING_POSITION;
        // The facing points from the standing spot to the target, so the player turns toward it on
        // arrival.
        Vector3 targetRotation = (target - targetPosition).normalized;

        if (isWorthWalkingThere(targetPosition))
        {
            getPlayerMovementStatemachine().setPlayerTarget(targetPosition, targetRotation);
        }
    }

    protected bool isWorthWalkingThere(Vector3 position)
    {
        AbstractPlayer player = playerStateMachine.getPlayer();
        // Example: a body 1.2 units from the position returns false, and no walk target is set.
        return Vector3.Distance(player.getBodyTransform().position, position) > MIN_DISTANCE_TO_WALK;
    }

}
