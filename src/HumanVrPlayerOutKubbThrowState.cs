/// <summary>
/// Entered when the VR player leaves the throw area with a kubb; the kubb is let go of and put
/// back, and play waits until the player returns.
/// </summary>
public class HumanVrPlayerOutKubbThrowState : HumanVrPlayerAbstractThrowState
{
    protected HumanVrPlayerOutKubbThrowState()
    {
        // required for serialization
    }

    public HumanVrPlayerOutKubbThrowState(PlayerStateMachine playerStateMachine, Kubb currentKubb) : base(playerStateMachine)
    {
        // The hinge is removed first, so the hand no longer pulls the returned kubb. Entering
        // without a held kubb puts nothing back.
        if (currentKubb != null)
        {
            removeHingeJoint(currentKubb.gameObject);
            currentKubb.layAtPreviousRaisePositionAndRotation();
            currentKubb.setKinematic(false);
        }
        getPlayingField().getOwnFieldHalf(this.playerStateMachine.getPlayer()).getThrowArea().showBorder(true);
        HUDDisplay.getInstance().flashMainText(I18n.getMessage("left.throw.area"));
    }

    public override void update()
    {
        base.update();

        if (getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).isPlayerInThrowArea())
        {
            getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).getThrowArea().showBorder(false);
            HUDDisplay.getInstance().flashMainText(I18n.getMessage("entered.throw.area"));
            playerStateMachine.changeState(new HumanVrPlayerBeforeKubbThrowState(playerStateMachine));
        }
    }
}
