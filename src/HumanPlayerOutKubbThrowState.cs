/*
 * Active while the player is outside their own throw area during the kubb phase. The constructor
 * lays any held kubb back at its previous raise position and shows the area border. It flashes a
 * message and hides the aim marks. Each update lets the player walk. Once the player is back
 * inside the area, the border is hidden and the state returns to before-kubb, which picks the next
 * kubb again.
 */
using UnityEngine;

public class HumanPlayerOutKubbThrowState : HumanPlayerAbstractState
{
    protected HumanPlayerOutKubbThrowState()
    {
    }

    public HumanPlayerOutKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb) : base(playerStateMachine)
    {
        // Entering without a held block puts nothing back.
        if (currentKubb != null)
        {
            currentKubb.layAtPreviousRaisePositionAndRotation();
            // Non-kinematic again, so physics takes over the kubb that was being held.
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
            // A new before-kubb state re-selects the first unplaced kubb and makes it kinematic
            // again.
            playerStateMachine.changeState(new HumanPlayerBeforeKubbThrowState(playerStateMachine));
        }
    }

}
