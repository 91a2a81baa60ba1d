/*
 * Swing phase of a stick throw. A 4-second timer starts, and each frame its completion fraction
 * sets the throwing distance between 0.75 and 15. The target circle and line are redrawn, and the
 * stick is held with its fixed offset. The swing ends on the player's end-throwing input or when
 * the timer runs out, and the after-stick state launches the stick.
 */
using UnityEngine;

public class HumanPlayerDuringStickThrowState : HumanPlayerAbstractThrowState
{
    private static float MIN_THROWING_DISTANCE = 0.75f;
    private static float MAX_THROWING_DISTANCE = 15f;

    private static float SWING_TIME = 4f;

    private Stick currentStick;
    private Timer swingTimer;

    protected HumanPlayerDuringStickThrowState()
    {
    }

    public HumanPlayerDuringStickThrowState(PlayerStateMachine playerStateMachine, Stick currentStick) : base(playerStateMachine)
    {
        this.currentStick = currentStick;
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
        moveStickByLook(currentStick);

        if (playerStateMachine.getPlayer().getEndThrowing() || swingTimer.isTimeUp())
        {
            // The distance computed this frame is the one the stick is launched with.
            playerStateMachine.changeState(new HumanPlayerAfterStickThrowState(playerStateMachine, currentStick, throwingDistance));
        }
    }
}
