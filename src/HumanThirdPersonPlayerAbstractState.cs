using UnityEngine;

/// <summary>
/// Third-person counterpart of the human base: aiming follows the head transform, not the camera,
/// and changes build third-person states.
/// </summary>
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

    private HumanAbstractPlayer getHumanHumanNonVrPlayer()
    {
        return (HumanAbstractPlayer) playerStateMachine.getPlayer();
    }

    protected void OnCannotShoot()
    {
        getHumanHumanNonVrPlayer().OnCannotShoot();
    }

    protected void OnReadyToShoot()
    {
        getHumanHumanNonVrPlayer().OnReadyToShoot();
    }

    protected void showTargetLine(bool show)
    {
        getHumanHumanNonVrPlayer().targetLine.SetActive(show);
    }

    protected void showTargetCircle(bool show)
    {
        getHumanHumanNonVrPlayer().targetCircle.SetActive(show);
    }

    protected void drawTargetLine()
    {
        Ray3 shootingRay = getShootingRay();
        getHumanHumanNonVrPlayer().targetLine.transform.position = shootingRay.getOrigin();
        getHumanHumanNonVrPlayer().targetLine.transform.rotation = Quaternion.LookRotation(shootingRay.getDirection());
    }

    protected void drawTargetCircle(float throwingDistance)
    {
        Vector3 shootingTargetPosition = getShootingTargetPosition(throwingDistance);
        getHumanHumanNonVrPlayer().targetCircle.transform.position = shootingTargetPosition;
    }

    /// <summary>
    /// The local is named for the hand but holds the head transform; its position and forward are
    /// flattened onto the floor.
    /// </summary>
    protected Ray3 getShootingRay()
    {
        Transform handTransform = playerStateMachine.getPlayer().getHeadTransform();
        Vector3 positionOnFloor = getPlayingField().getPositionOnFloor(handTransform.position);
        Vector3 vectorOnFloor = getPlayingField().getVectorOnFloor(handTransform.forward).normalized;
        return new Ray3(positionOnFloor, vectorOnFloor);
    }

    protected Vector3 getShootingTargetPosition(float throwingDistance)
    {
        Ray3 shootingRay = getShootingRay();
        return shootingRay.getOrigin() + shootingRay.getDirection().normalized * throwingDistance;
    }

    /// <summary>
    /// The minimum is added after scaling, so a full curve value gives max + min, as in the
    /// first-person version.
    /// </summary>
    protected float calulateThrowingDistance(float percentage, float minDistance, float maxDistance)
    {
        return maxDistance * getHumanHumanNonVrPlayer().getThrowTargetDistance(percentage) + minDistance;
    }

}
