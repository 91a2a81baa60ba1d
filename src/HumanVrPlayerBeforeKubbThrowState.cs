/*
 * Gives a VR player the next unplaced kubb to hold and throws it on release. The constructor takes
 * the first FieldNotPlaced kubb, places it at the hand, pulses the controller and resets the throw
 * area. On the first fixed update the kubb is hung from the hand by a spring hinge, and each
 * update keeps it placed at the hand. Releasing the trigger or grip enters the after-kubb state;
 * being outside the throw area enters the out-of-area state with the kubb, which may be null.
 */
using System.Collections.Generic;
using UnityEngine;

public class HumanVrPlayerBeforeKubbThrowState : HumanVrPlayerAbstractThrowState
{
    /// <summary>
    /// These values are passed to addHingeJoint: KUBB_OFFSET_POSITION is the anchor on the hand,
    /// KUBB_ANCHOR_OFFSET_POSITION the connected anchor on the kubb, KUBB_OFFSET_ROTATION the
    /// spring's target angle and KUBB_SPRING_STRENGTH its strength.
    /// </summary>
    private static Vector3 KUBB_OFFSET_POSITION = new Vector3(0.02f, -0.05f, -0.05f);
    private static Vector3 KUBB_ANCHOR_OFFSET_POSITION = new Vector3(0.0f, 0.0f, -0.075f);
    private static float KUBB_OFFSET_ROTATION = 15.0f;
    private static float KUBB_SPRING_STRENGTH = 5.0f;

    /// <summary>
    /// These offsets are used by moveKubbByTouch to place the kubb directly in hand space, separate
    /// from the hinge values above.
    /// </summary>
    private static Vector3 KUBB_MOVE_OFFSET_POSITION = new Vector3(0.0f, -0.01f, 0.045f);
    private static Quaternion KUBB_MOVE_OFFSET_ROTATION = Quaternion.Euler(-16.0f, 0.0f, 0.0f);

    private Kubb currentKubb;

    protected HumanVrPlayerBeforeKubbThrowState()
    {
        // required for serialization
    }

    public HumanVrPlayerBeforeKubbThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
        getNextKubb();
        getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).getThrowArea().resetArea();
    }

    public override void update()
    {
        base.update();
        // The kubb is placed at the hand before the release check, so the throw starts from the
        // current hand pose.
        if (currentKubb != null) moveKubbByTouch();

        // A release throws the kubb, and the area is then not checked in the same frame.
        if (currentKubb != null && wasTriggerOrGripButtonReleased())
        {
            playerStateMachine.changeState(new HumanVrPlayerAfterKubbThrowState(playerStateMachine, currentKubb));
            return;
        }

        if (!getPlayingField().getOwnFieldHalf(playerStateMachine.getPlayer()).isPlayerInThrowArea())
        {
            playerStateMachine.changeState(new HumanVrPlayerOutKubbThrowState(playerStateMachine, currentKubb));
        }
    }

    private void getNextKubb()
    {
        List<Kubb> kubbsToThrow = playerStateMachine.getGameStateMachine().getPlayingField().getKubbsWithState(Kubb.KubbState.FieldNotPlaced);

        // When no kubb is left, currentKubb stays null and nothing is held.
        if (kubbsToThrow.Count > 0)
        {
            currentKubb = kubbsToThrow[0];

            // Placing the kubb here also makes it kinematic before the hinge is added on the first
            // fixed update.
            moveKubbByTouch();

            TouchVibrateUtil.vibrateRight();
        }
    }

    protected override void OnFirstFixedUpdate()
    {
        // The hinge is attached in the fixed update rather than the constructor; with no kubb,
        // nothing is attached.
        if (currentKubb != null) addHingeJoint(playerStateMachine.getPlayer().getHandTransform().gameObject, currentKubb.gameObject, KUBB_OFFSET_ROTATION, KUBB_OFFSET_POSITION, KUBB_ANCHOR_OFFSET_POSITION, KUBB_SPRING_STRENGTH);
    }

    private void moveKubbByTouch()
    {
        moveObjectByTouch(currentKubb.gameObject, KUBB_MOVE_OFFSET_POSITION, KUBB_MOVE_OFFSET_ROTATION);
    }
}
