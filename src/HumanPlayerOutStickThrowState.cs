/// <summary>
/// Active while the player is outside their throw area during the stick phase. The constructor lays
/// any held stick back at its previous raise position, returns it to physics and shows the area
/// border. It flashes a message and hides the aim marks. Each update lets the player walk. On
/// re-entry, the border is hidden and a new before-stick state picks the first unthrown stick
/// again.
/// </summary>
public class HumanPlayerOutStickThrowState : HumanPlayerAbstractState
{
    protected HumanPlayerOutStickThrowState()
    {
    }

    public HumanPlayerOutStickThrowState(PlayerStateMachine playerStateMachine, Stick currentStick) : base(playerStateMachine)
    {
        // A null stick is passed when none was held; then nothing is put back.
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
            playerStateMachine.changeState(new HumanPlayerBeforeStickThrowState(playerStateMachine));
        }
    }
}
