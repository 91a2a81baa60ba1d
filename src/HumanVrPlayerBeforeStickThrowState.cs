using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VR aiming state for batons. The next baton is held at the hand, and releasing grip or trigger
/// throws it; leaving the throw area puts it back until the player returns.
/// </summary>
public class HumanVrPlayerBeforeStickThrowState : HumanVrPlayerAbstractThrowState
{
    private static Vector3 STICK_OFFSET_POSITION = new Vector3(0.0f, -0.01f, 0.05f);
    private static Quaternion STICK_OFFSET_ROTATION = Quaternion.Euler(-16.0f, 0.0f, 0.0f);

    private Stick currentStick;
    private bool isOutOfThrowArea;

    protected HumanVrPlayerBeforeStickThrowState()
    {
        // required for serialization
    }

    public HumanVrPlayerBeforeStickThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        getNextStick();
        getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).getThrowArea().resetArea();
    }

    public override void update()
    {
        base.update();
        PlayingFieldHalf ownFieldHalf = getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer());

        if (!ownFieldHalf.isPlayerInThrowArea())
        {
            if (!isOutOfThrowArea)
            {
                leaveThrowArea(ownFieldHalf);
            }
            return;
        }

        if (isOutOfThrowArea)
        {
            // Back in the area the baton is taken up again.
            isOutOfThrowArea = false;
            ownFieldHalf.getThrowArea().showBorder(false);
            HUDDisplay.getInstance().flashMainText(I18n.getMessage("entered.throw.area"));
            TouchVibrateUtil.vibrateRight();
        }

        if (isHoldingStick())
        {
            moveStickByTouch();

            if (wasTriggerOrGripButtonReleased())
            {
                playerStateMachine.changeState(new HumanVrPlayerAfterStickThrowState(playerStateMachine, currentStick));
            }
        }
    }

    private bool isHoldingStick()
    {
        return currentStick != null;
    }

    /// <summary>
    /// The first baton not yet thrown goes to the hand and the controller vibrates; with none left
    /// nothing is held.
    /// </summary>
    private void getNextStick()
    {
        List<Stick> notThrownSticks = playerStateMachine.getGameStateMachine().getPlayingField().getSticksWithState(Stick.StickState.NotThrown);

        if (notThrownSticks.Count > 0)
        {
            currentStick = notThrownSticks[0];
            moveStickByTouch();
            TouchVibrateUtil.vibrateRight();
        }
    }

    /// <summary>
    /// The baton is put back where it lay, under physics, and the border shows until the player
    /// returns.
    /// </summary>
    private void leaveThrowArea(PlayingFieldHalf ownFieldHalf)
    {
        isOutOfThrowArea = true;
        if (isHoldingStick())
        {
            currentStick.layAtPreviousRaisePositionAndRotation();
            currentStick.setKinematic(false);
        }
        ownFieldHalf.getThrowArea().showBorder(true);
        HUDDisplay.getInstance().flashMainText(I18n.getMessage("left.throw.area"));
    }

    private void moveStickByTouch()
    {
        moveObjectByTouch(currentStick.gameObject, STICK_OFFSET_POSITION, STICK_OFFSET_ROTATION);
    }
}
