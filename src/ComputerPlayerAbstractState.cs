/*
 * Base for the computer player's high-level states: it routes each change request from the player
 * state machine to the matching computer-player state and offers two helpers that pick where the
 * player stands to throw. Both helpers project the target onto a throwing line in the player's own
 * half and step back from it by BEHIND_LINE_SHOOTING_POSITION. The stand point is set as the
 * movement target, facing the target, only when it lies more than MIN_DISTANCE_TO_WALK from the
 * body.
 */
using UnityEngine;

public abstract class ComputerPlayerAbstractState : PlayerAbstractState {

    protected static float MIN_DISTANCE_TO_WALK = 1.5f;
    private const float BEHIND_LINE_SHOOTING_POSITION = 0.5f;

    protected ComputerPlayerAbstractState() {
    }

    public ComputerPlayerAbstractState(PlayerStateMachine playerStateMachine) : base(playerStateMachine) {
    }

    public ComputerPlayer getPlayer() {
        // The cast throws InvalidCastException if the player behind the movement state machine is
        // not a ComputerPlayer.
        return (ComputerPlayer) getPlayerMovementStatemachine().getPlayer();
    }

    public override void changeToThrowStickState() {
        playerStateMachine.changeState(new ComputerPlayerBeforeStickThrowState(playerStateMachine));
    }

    public override void changeToThrowKubbState() {
        playerStateMachine.changeState(new ComputerPlayerBeforeKubbThrowState(playerStateMachine));
    }

    public override void changeToWaitingState() {
        playerStateMachine.changeState(new ComputerPlayerWaitingState(playerStateMachine));
    }

    public override void changeToWaitingAtSideState() {
        playerStateMachine.changeState(new ComputerPlayerWaitingAtSideState(playerStateMachine));
    }

    public override void changeToInitialState() {
        playerStateMachine.changeState(new ComputerPlayerInitialState(playerStateMachine));
    }

    protected void setPlayerTargetPositionAndRotationShootingFromBaseline(Vector3 target) {
        AbstractPlayer player = playerStateMachine.getPlayer();
        PlayingFieldHalf ownHalf = getPlayingField().getOwnFieldHalf(player);
        // The stand point starts as the baseline point nearest the target.
        Vector3 nearestPointOnBaseline = MathUtils.getNearestPointOnRay(target, ownHalf.getBaseLine());
        // It is then moved 0.5 units opposite to the left side line's direction.
        Vector3 shootPosition = nearestPointOnBaseline - ownHalf.getLeftSideLine().
            getDirection().normalized * BEHIND_LINE_SHOOTING_POSITION;
        Vector3 targetForward = (target - shootPosition).normalized;
        // Within 1.5 units no target is set, so the player does not make a short walk.
        if (isWorthWalkingThere(shootPosition)) {
            getPlayerMovementStatemachine().setPlayerTarget(shootPosition, targetForward);
        }
    }

    protected void setPlayerTargetPositionAndRotationShootingFromField(Vector3 target) {
        AbstractPlayer player = playerStateMachine.getPlayer();
        PlayingFieldHalf ownHalf = getPlayingField().getOwnFieldHalf(player);
        Vector3 foremostKubbPosition = getPlayingField().
            getForemostUprightFieldKubbInOwnHalf(player).getPosition();
        Vector3 nearestPointOnLeftSideLine =
            MathUtils.getNearestPointOnRay(foremostKubbPosition, ownHalf.getLeftSideLine());
        // The throwing line runs parallel to the baseline through the left-side-line point nearest
        // the foremost upright field kubb in the own half.
        Ray3 shootRay = new Ray3(nearestPointOnLeftSideLine, ownHalf.getBaseLine().getDirection());
        Vector3 nearestPointOnShootingRay = MathUtils.getNearestPointOnRay(target, shootRay);
        Vector3 shootPosition = nearestPointOnShootingRay - ownHalf.getLeftSideLine().
            getDirection().normalized * BEHIND_LINE_SHOOTING_POSITION;
        Vector3 targetForward = (target - shootPosition).normalized;
        if (isWorthWalkingThere(shootPosition)) {
            getPlayerMovementStatemachine().setPlayerTarget(shootPosition, targetForward);
        }
    }

    private bool isWorthWalkingThere(Vector3 position) {
        AbstractPlayer player = playerStateMachine.getPlayer();
        // The comparison is strict: a point exactly 1.5 units away counts as not worth walking to.
        return (Vector3.Distance(player.getBodyTransform().position, position) > MIN_DISTANCE_TO_WALK);
    }
}
