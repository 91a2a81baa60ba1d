/*
 * Handles a third-person player who has left the throw area during the stick phase. The
 * constructor puts any held stick back at its raise position, hands it to physics, shows the area
 * border and flashes a message. Each update allows walking. When the player is inside the area
 * again, it hides the border, flashes a message and returns to the before-stick state, which picks
 * a stick and fits the area anew.
 */
using UnityEngine;

public class HumanThirdPersonPlayerOutStickThrowState : HumanThirdPersonPlayerAbstractState
{
    protected HumanThirdPersonPlayerOutStickThrowState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerOutStickThrowState(PlayerStateMachine playerStateMachine, Stick currentStick) : base(playerStateMachine)
    {
        // The baton goes back to where it was raised and is then handed back to physics; with
        // none left there is none held.
        if (currentStick != null)
        {
            currentStick.layAtPreviousRaisePositionAndRotation();
            currentStick.setKinematic(false);
        }

        getPlayingField().getOwnFieldHalf(this.playerStateMachine.getPlayer()).getThrowArea().showBorder(true);
        HUDDisplay.getInstance().flashMainText(I18n.getMessage("left.throw.area"));

        showTargetLine(false);
        showTargetCircle(false);
    }

    public override void update()
    {
        base.update();

        checkWalkingButtons();

        if (getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).isPlayerInThrowArea())
        {
            getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).getThrowArea().showBorder(false);
            HUDDisplay.getInstance().flashMainText(I18n.getMessage("entered.throw.area"));
            // A new before-stick state is built, so the throw area is adjusted again and the walk
            // toward the foremost kubb can start again.
            playerStateMachine.changeState(new HumanThirdPersonPlayerBeforeStickThrowState(playerStateMachine));
        }
    }
}
