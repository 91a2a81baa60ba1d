/*
 * Runs the swing of a third-person kubb throw. A 4-second timer turns elapsed time into a throwing
 * distance between 1.5 and 15, which the target circle and line show while the kubb stays at the
 * hand. When the player ends the throw or the timer runs out, the after-kubb state is entered with
 * the distance reached, and that state performs the throw.
 */
using UnityEngine;

public class HumanThirdPersonPlayerDuringKubbThrowState : HumanThirdPersonPlayerAbstractThrowState
{
    private static float MIN_THROWING_DISTANCE = 1.5f;
    private static float MAX_THROWING_DISTANCE = 15.0f;
    private static float SWING_TIME = 4.0f;

    private Kubb currentKubb;
    private Timer swingTimer;

    protected HumanThirdPersonPlayerDuringKubbThrowState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerDuringKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb) : base(playerStateMachine)
    {
        this.currentKubb = currentKubb;
        this.swingTimer = new Timer(SWING_TIME);
        swingTimer.start();

        // The circle starts at distance 0, so it can be shown before the first update gives it its
        // real size.
        drawTargetCircle(0);
        showTargetLine(true);
        showTargetCircle(true);
    }

    public override void update()
    {
        base.update();

        // The distance is recomputed every frame from the timer's progress; the value from the
        // frame in which the throw ends is the one passed on.
        float throwingDistance = calulateThrowingDistance(swingTimer.getPercentageComplete(), MIN_THROWING_DISTANCE, MAX_THROWING_DISTANCE);
        drawTargetCircle(throwingDistance);
        drawTargetLine();

        Quaternion targetRotationAnimation = Quaternion.Slerp(KUBB_OFFSET_ROTATION_AIM, KUBB_OFFSET_ROTATION_THROW, swingTimer.getPercentageComplete());

        moveObjectByHand(currentKubb.gameObject);

        if (playerStateMachine.getPlayer().getEndThrowing() || swingTimer.isTimeUp())
        {
            playerStateMachine.changeState(new HumanThirdPersonPlayerAfterKubbThrowState(playerStateMachine, currentKubb, throwingDistance));
        }
    }
}
