/*
 * Handles a third-person player who has left the throw area while placing kubbs. The constructor
 * puts any held kubb back where it was raised, returns it to physics, shows the area border and
 * flashes a message. Each update allows walking. Once the player is back inside the area, it hides
 * the border, flashes a message and returns to the before-kubb state, which picks a kubb again.
 */
using UnityEngine;

public class HumanThirdPersonPlayerOutKubbThrowState : HumanThirdPersonPlayerAbstractState
{
    protected HumanThirdPersonPlayerOutKubbThrowState()
    {
        // required for serialization
    }

    public HumanThirdPersonPlayerOutKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb) : base(playerStateMachine)
    {
        // currentKubb is null when no kubb was left; then nothing is put back.
        if (currentKubb != null)
        {
            currentKubb.layAtPreviousRaisePositionAndRotation();
            // Kinematic is switched off only after the kubb has been laid back, so physics takes
            // over from the restored pose.
            currentKubb.setKinematic(false);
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
            playerStateMachine.changeState(new HumanThirdPersonPlayerBeforeKubbThrowState(playerStateMachine));
        }
    }
}
