/*
 * Third-person counterpart of the human base state. It maps state-change requests onto
 * third-person states and offers the same aiming helpers. The aim ray is built from the player's
 * head transform instead of a camera. The throwing distance is computed the same way. There are no
 * baseline or walk-distance helpers here. The player is cast to HumanAbstractPlayer, so it must be
 * one.
 */
using UnityEngine;

public abstract class HumanThirdPersonPlayerAbstractState : PlayerAbstractState
{
    protected HumanThirdPersonPlayerAbstractState()
    {
    }

    public HumanThirdPersonPlayerAbstractState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
    }

    public override void update()
    {
        base.update();
    }

    protected void checkWalkingButtons()
    {
        // Passes walking input to the player each frame in the states that allow movement.
        playerStateMachine.getPlayer().walk();
    }

    public override void changeToThrowStickState()
    {
        playerStateMachine.changeState(new HumanThirdPersonPlayerBeforeStickThrowState(playerStateMachine));
    }

    public override void changeToThrowKubbState()
    {
        playerStateMachine.changeState(new HumanThirdPersonPlayerBeforeKubbThrowState(playerStateMachine));
    }

    public override void changeToWaitingState()
    {
        playerStateMachine.changeState(new HumanThirdPersonPlayerWaitingState(playerStateMachine));
    }

    public override void changeToWaitingAtSideState()
    {
        playerStateMachine.changeState(new HumanThirdPersonPlayerWaitingAtSideState(playerStateMachine));
    }

    public override void changeToInitialState()
    {
        playerStateMachine.changeState(new HumanThirdPersonPlayerInitialState(playerStateMachine));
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
        // The line is pointed along the flattened aim direction.
        getHumanNonVrPlayer().targetLine.transform.rotation = Quaternion.LookRotation(shootingRay.getDirection());
    }

    protected void drawTargetCircle(float throwingDistance)
    {
        Vector3 shootingTargetPosition = getShootingTargetPosition(throwingDistance);
        getHumanNonVrPlayer().targetCircle.transform.position = shootingTargetPosition;
    }

    /// <summary>
    /// The head's position and forward are flattened onto the floor.
    /// </summary>
    protected Ray3 getShootingRay()
    {
        // The player's head transform is used here rather than a camera.
        Transform headTransform = playerStateMachine.getPlayer().getHeadTransform();
        Vector3 positionOnFloor = getPlayingField().getPositionOnFloor(headTransform.position);
        Vector3 vectorOnFloor = getPlayingField().getVectorOnFloor(headTransform.forward).normalized;
        return new Ray3(positionOnFloor, vectorOnFloor);
    }

    protected Vector3 getShootingTargetPosition(float throwingDistance)
    {
        Ray3 shootingRay = getShootingRay();
        // Example: origin (2,0,0), direction (1,0,0), distance 3 gives (5,0,0).
        return shootingRay.getOrigin() + shootingRay.getDirection().normalized * throwingDistance;
    }

    protected float calulateThrowingDistance(float percentage, float minDistance, float maxDistance)
    {
        // Example: a factor of 0.2 from the player, with max 15 and min 0.75, gives 3.75.
        return maxDistance * getHumanNonVrPlayer().getThrowTargetDistance(percentage) + minDistance;
    }

}
