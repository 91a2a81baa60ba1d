/*
 * Swing phase of a kubb throw. A 4-second timer starts, and each frame its completion fraction
 * sets the throwing distance between 1.5 and 15. The target circle and line are redrawn each
 * frame. The kubb's tilt is blended from the aim pose toward the throw pose. The swing ends on the
 * player's end-throwing input or when the timer runs out, and the after-kubb state launches the
 * kubb.
 */
using UnityEngine;

public class HumanPlayerDuringKubbThrowState : HumanPlayerAbstractThrowState
{
    private static float MIN_THROWING_DISTANCE = 1.5f;
    private static float MAX_THROWING_DISTANCE = 15f;

    private static float SWING_TIME = 4f;

    private Kubb currentKubb;
    private Timer swingTimer;

    protected HumanPlayerDuringKubbThrowState()
    {
    }

    public HumanPlayerDuringKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb) : base(playerStateMachine)
    {
        this.currentKubb = currentKubb;
        swingTimer = new Timer(SWING_TIME);
        swingTimer.start();
        // Places the circle at the ray origin before it is shown, so it doesn't appear at a stale
        // position.
        drawTargetCircle(0f);
        showTargetLine(true);
        showTargetCircle(true);
    }

    public override void update()
    {
        base.update();

        float throwingDistance = calulateThrowingDistance(swingTimer.getPercentageComplete(), MIN_THROWING_DISTANCE, MAX_THROWING_DISTANCE);
        drawTargetCircle(throwingDistance);
        drawTargetLine();

        // The same completion fraction drives the tilt: at 0.5, the tilt is halfway between -35
        // and 25 degrees of pitch.
        Quaternion swingRotation = Quaternion.Slerp(KUBB_OFFSET_ROTATION_AIM, KUBB_OFFSET_ROTATION_THROW, swingTimer.getPercentageComplete());
        moveKubbByLook(currentKubb, swingRotation);

        if (playerStateMachine.getPlayer().getEndThrowing() || swingTimer.isTimeUp())
        {
            // The distance computed this frame is the one the kubb is launched with.
            playerStateMachine.changeState(new HumanPlayerAfterKubbThrowState(playerStateMachine, currentKubb, throwingDistance));
        }
    }
}
