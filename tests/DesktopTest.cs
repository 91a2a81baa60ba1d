/*
 * Plays desktop games with simulated mouse throws, using playHumanUntil and throwAt from GameTest
 * to pick targets and swing lengths. The tests cover a human win and the restart, an early throw
 * at the king and the resulting loss, and walking out of and back into the throw area. A last test
 * checks that the throw area moves when field kubbs stand in the human's own half.
 */
using UnityEngine;
using Xunit;

public class DesktopTest : GameTest
{
    [Fact]
    public void humanBeatsTheComputerAndTheGameRestarts()
    {
        start("desktop");
        type("key Space");
        // Up to 900 seconds of play send batons at kubbs first and at the king last.
        Assert.True(playHumanUntil(() => gameState == "GameStateWon", 900, false, false));
        Assert.True(playingField.winObject.activeSelf);
        Assert.True(playingField.winObject.GetComponent<AudioSource>().playCount > 0);
        Assert.True(printed("Kubbs missed the field. You get a second chance."));
        Assert.True(playingField.getGameStatistics().getSticksShot(playingField.getPlayerB()) > 0);
        // After the win the game restarts by itself: the win object is hidden and all ten base
        // kubbs stand or are being raised again.
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 6));
        Assert.False(playingField.winObject.activeSelf);
        Assert.Equal(10, playingField.getKubbsWithStates(Kubb.KubbState.BaseUpright, Kubb.KubbState.BaseRaising).Count);
        assertNoErrors();
    }

    [Fact]
    public void kingShotBeforeTheKubbsLosesAndMarksTheMissingKubbsRed()
    {
        start("desktop");
        type("key Space");
        // After the first turn of each side the human throws at the king.
        Assert.True(playHumanUntil(() => playingField.getGameStatistics().getRoundsPlayed() == 3, 300, false, false));
        Assert.True(playHumanUntil(() => gameState == "GameStateLost", 60, true, false));
        Assert.True(playingField.looseObject.activeSelf);
        // A base kubb still upright in the other half carries the red material.
        Kubb standing = playingField.getUprightBasekubbsInOtherHalf(playingField.getPlayerA())[0];
        Assert.Equal(Color.red, standing.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.color);
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 6));
        assertNoErrors();
    }

    [Fact]
    public void leavingTheThrowAreaPutsTheBatonBack()
    {
        start("desktop");
        type("key Space");
        // The keys are held only once the human stands at its spot, so they move the player
        // instead of the walk to that spot.
        Assert.True(waitFor(() => playingField.getPlayerA().getPlayerMovementStateMachine().getState() is HumanNonVrPlayerMovementStandingState, 10));
        // Walking forward with W leaves the throw area, and the baton is put back at (1.5, 0, -5).
        type("hold W");
        Assert.True(waitFor(() => playerState(playingField.getPlayerA()) == "HumanPlayerOutStickThrowState", 3));
        type("release W");
        Assert.True(printed("You left the throw area."));
        Assert.Equal(new Vector3(1.5f, 0, -5), playingField.getSticks()[0].getPosition());
        // Walking back with S returns the player to the throw area.
        type("hold S");
        Assert.True(waitFor(() => playerState(playingField.getPlayerA()) == "HumanPlayerBeforeStickThrowState", 3));
        type("release S");
        Assert.True(printed("You are back in the throw area."));
        assertNoErrors();
    }

    [Fact]
    public void walkUpToFieldKubbsInTheOwnHalfStaysInTheMovedThrowArea()
    {
        start("desktop");
        type("key Space");
        AbstractPlayer human = playingField.getPlayerA();
        // Play continues until field kubbs stand in the human's own half while it is ready to
        // throw.
        Assert.True(playHumanUntil(() => playerState(human) == "HumanPlayerBeforeStickThrowState" && playingField.hasFieldKubbsStandingInOwnHalf(human), 300, false, false));
        float from = human.getBodyTransform().position.z;
        // Moving more than one unit forward and standing again shows the walk-up ended without
        // leaving the moved throw area.
        Assert.True(waitFor(() => human.getBodyTransform().position.z - from > 1
            && human.getPlayerMovementStateMachine().getState() is HumanNonVrPlayerMovementStandingState, 10));
        Assert.False(printed("You left the throw area."));
        assertNoErrors();
    }
}
