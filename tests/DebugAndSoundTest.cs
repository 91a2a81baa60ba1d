using UnityEngine;
using Xunit;

public class DebugAndSoundTest : GameTest
{
    [Fact]
    public void stickThrownIntoKubbPlaysCollisionSoundsAndLKeyLogsKubbStates()
    {
        start("desktop");
        type("key Space");
        // The human first walks to the waiting spot at (-3, 0, -4.5) and stands there.
        host.wait(5);
        Assert.False(printed("Sound:"));

        // Kubb10 stands at (-2.5, 0, 4): 2.7 degrees to the right, 8.5 away (swing of 2.07 s).
        type("look 1.35 0", "mouse down");
        host.wait(2.07f);
        type("mouse up");
        Assert.True(waitFor(() => printed("Sound: Kubb10 plays kubb-hits-stick"), 3));
        Assert.True(printed("Sound: Stick1 plays stick-hits-kubb at volume 1"));
        // Only the kubb's clip for sticks is scaled by the impact speed.
        float volume = GameObject.Find("Kubb10").GetComponent<AudioSource>().volume;
        Assert.True(volume > 0 && volume < 1);

        host.wait(3);
        type("key L");
        Assert.True(printed(" --- KUBB STATES ----"));
        Assert.True(printed("Kubb10 : BaseFallen(ComputerPlayer)"));
        Assert.True(printed("Kubb6 : BaseUpright(ComputerPlayer)"));
        Assert.True(printed("Kubb1 : BaseUpright(HumanNonVrPlayer)"));
        assertNoErrors();
    }

    [Fact]
    public void debugStateLeansKubbOnAnotherThatThenCountsAsFallen()
    {
        start("desktop");
        GameStateMachine machine = playingField.getGameStateMachine();
        machine.changeState(new GameDebugState(machine));
        host.frame();

        Assert.Equal("GameThrowSticksState", gameState);
        Assert.Equal("HumanPlayerBeforeStickThrowState", playerState(playingField.getPlayerA()));
        Kubb lower = playingField.getKubbs()[0];
        Kubb leaning = playingField.getKubbs()[1];
        Assert.True(Vector3.Distance(lower.getPosition() + new Vector3(0, 0, 0.125f), leaning.getPosition()) < 0.001f);
        // Tipped 25.5 degrees towards kubb 0: past the 25 degrees at which a kubb would fall,
        // short of the 45 degrees that counts as fallen.
        Assert.True((leaning.getRotation() * Vector3.forward).z < 0);
        Assert.True(leaning.wouldFall());
        Assert.False(leaning.hasFallen());

        // Once its raise is over it tips onto kubb 0 and counts as a fallen base kubb.
        host.wait(1.5f);
        Assert.True(leaning.hasFallen());
        Assert.Equal(Kubb.KubbState.BaseFallen, leaning.getState());
        Assert.Equal(Kubb.KubbState.BaseUpright, lower.getState());
        assertNoErrors();
    }
}
