/*
 * Runs the game in VR mode, with headset, hand and grip input given as text commands. It checks
 * grabbing by grip, throwing on release, haptic pulse counts, the HUD camera, throw-area messages
 * and the hand-over to player B. Every throw sends the same Swing command after placing the hand
 * at (0.2, 1.3, 0.2). The second test moves the head one unit along z and back before throwing.
 */
using UnityEngine;
using UnityEngine.XR;
using Xunit;

public class VrTest : GameTest
{
    // From the hand's spot in the tracking space, this swing knocks over a base kubb of the computer.
    private const string Swing = "hand 0.2 1.4 0.4 -0.7 3 7.8";

    [Fact]
    public void vrPlayerThrowsBatonsByReleasingGrip()
    {
        start("vr");
        type("key Space");
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 1));
        AbstractPlayer vr = playingField.getPlayerA();
        Assert.Equal("HumanVrPlayerBeforeStickThrowState", playerState(vr));
        // The HUD canvas must render with the VR camera as its world camera.
        Assert.Same(playingField.vrCamera, HUDDisplay.getInstance().GetComponent<Canvas>().worldCamera);

        Stick stick = playingField.getSticksWithState(Stick.StickState.NotThrown)[0];
        // Gripping with the hand at this spot brings the stick to the hand, within 0.1.
        type("grip on", "hand 0.2 1.3 0.2");
        Assert.True(Vector3.Distance(stick.getPosition(), vr.getHandTransform().position) < 0.1f);
        Vector3 held = stick.getPosition();
        type(Swing, "grip off");
        Assert.Equal(Stick.StickState.Thrown, stick.getState());
        Assert.Equal(2, InputDevices.hapticImpulses.Count);

        Assert.True(waitFor(() => playerState(vr) == "HumanVrPlayerBeforeStickThrowState", 6));
        Assert.True(stick.getPosition().z - held.z > 6);
        Assert.True(stick.getPosition().y < 0.1f);
        // A speed under 0.01 means the stick has come to rest.
        Assert.True(stick.GetComponent<Rigidbody>().velocity.magnitude < 0.01f);
        Assert.Equal(3, InputDevices.hapticImpulses.Count);

        type("grip on", "hand 0.2 1.3 0.2", Swing, "grip off");
        Assert.True(waitFor(() => playerState(vr) != "HumanVrPlayerAfterStickThrowState", 6));
        // The last baton of the turn lands before the turn ends.
        Stick last = playingField.getSticksWithState(Stick.StickState.NotThrown)[0];
        type("grip on", "hand 0.2 1.3 0.2", Swing, "grip off");
        Assert.True(waitFor(() => gameState != "GameThrowSticksFirstRoundState" || last.getPosition().z > 0 && last.getPosition().y < 0.1f, 3));
        Assert.Equal("GameThrowSticksFirstRoundState", gameState);
        Assert.True(waitFor(() => gameState == "GameStatePlaceFieldKubbFirstTry", 6));
        // After the first round, placing field kubbs is player B's turn.
        Assert.Same(playingField.getPlayerB(), playingField.getGameStateMachine().getState().getActivePlayer());
        assertNoErrors();
    }

    [Fact]
    public void headsetStepsOutOfTheThrowAreaAndBack()
    {
        start("vr");
        type("key Space");
        Stick stick = playingField.getSticksWithState(Stick.StickState.NotThrown)[0];
        // One metre forward is over the base line.
        type("grip on", "hand 0.2 1.3 0.2", "head 0 1.7 1");
        Assert.True(printed("You left the throw area. Go back to throw."));
        // While the head is outside the area, the stick ends up below 0.1 instead of at the hand's
        // height of 1.3.
        Assert.True(stick.getPosition().y < 0.1f);
        type("head 0 1.7 0");
        Assert.True(printed("You are back in the throw area."));
        type(Swing, "grip off");
        // Back in the area, the same swing throws the stick.
        Assert.Equal(Stick.StickState.Thrown, stick.getState());
        Assert.True(waitFor(() => stick.getPosition().z > 0 && stick.getPosition().y < 0.1f, 3));
        assertNoErrors();
    }
}
