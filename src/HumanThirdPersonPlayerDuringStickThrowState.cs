/*
 * Runs the swing of a third-person stick throw in the same way as for kubbs, but with a range
 * starting at 0.75. The timer's progress over 4 seconds sets the throwing distance, which is drawn
 * as the target circle. Ending the throw or running out of time enters the after-stick state with
 * that distance.
 */
using UnityEngine;

public class HumanThirdPersonPlayerDuringStickThrowState : HumanThirdPersonPlayerAbstractThrowState
{
    /// <summary>
    /// This minimum is below 1.0, the distance under which the after-stick state shows the shooting
    /// hint.
    /// </summary>
    private static float MIN_THROWING_DISTANCE = 0.75f;
    private static float MAX_THROWING_DISTANCE = 15.0f;
    private static float SWING_TIME = 4.0f;

    private Stick currentStick;
    private Timer swingTimer;

    protected HumanThirdPersonPlayerDuringStickThrowState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerDuringStickThrowState(PlayerStateMachine playerStateMachine, Stick currentStick) : base(playerStateMachine)
    {
        this.currentStick = currentStick;
        this.swingTimer = new Timer(SWING_TIME);
        swingTimer.start();

        drawTargetCircle(0);
        showTargetLine(true);
        showTargetCircle(true);
    }

    public override void update()
    {
        base.update();

        float throwingDistance = calulateThrowingDistance(swingTimer.getPercentageComplete(), MIN_THROWING_DISTANCE, MAX_THROWING_DISTANCE);
        drawTargetCircle(throwingDistance);
        drawTargetLine();

        moveObjectByHand(currentStick.gameObject);

        // The stick stays at the hand until this frame and is released by the next state's
        // constructor.
        if (playerStateMachine.getPlayer().getEndThrowing() || swingTimer.isTimeUp())
        {
            playerStateMachine.changeState(new HumanThirdPersonPlayerAfterStickThrowState(playerStateMachine, currentStick, throwingDistance));
        }
    }
}
