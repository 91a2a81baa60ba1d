/*
 * Plays whole web games through scripted human play and checks the HUD lines written to
 * Engine.output. The first test wins twice: once with the name Ada confirmed by Return, and once
 * with an empty name confirmed by the OK button. A hint printed in the first game must not be
 * printed again. The second test loses and reaches the scoreboard with an empty title.
 */
using UnityEngine;
using Xunit;

public class WebTest : GameTest
{
    [Fact]
    public void winsGoOnTheScoreboardWithATypedAndAnEmptyName()
    {
        start("web");
        type("key Space");
        // A throw shorter than one unit brings the shooting hint.
        Assert.True(waitFor(() => playingField.getPlayerA().getPlayerMovementStateMachine().getState() is HumanNonVrPlayerMovementStandingState, 10));
        // A press and release with no movement in between makes the short throw.
        type("mouse down", "mouse up");
        Assert.True(waitFor(() => printed("HUD MainText: Aim with the mouse"), 10));
        Assert.True(playHumanUntil(() => gameState == "GameScoreboardUsernameState", 900, false, false));
        Assert.True(printed("HUD MainText: Walk with"));
        // The name field starts empty.
        Assert.True(printed("HUD UsernameText: "));
        type("type Ada", "key Return");
        Assert.Equal("GameScoreboardState", gameState);
        Assert.True(printed("HUD ScoreboardScores: 1. Ada "));
        type("key Space");
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 1));

        // Clearing the output makes the printed checks below see only the second game.
        Engine.output.Clear();
        Assert.True(playHumanUntil(() => gameState == "GameScoreboardUsernameState", 900, false, false));
        // Each hint is shown once per device.
        Assert.False(printed("HUD MainText: Walk with"));
        type("button OK");
        Assert.Equal("GameScoreboardState", gameState);
        // Sound lines are dropped, so the board text holds only the other output.
        string board = string.Join("\n", Engine.output.FindAll(line => !line.StartsWith("Sound")));
        // The pattern is rank, dot, space, name, then two spaces. With "Ada" that gives "1. Ada
        // 5", and with an empty name it gives "2.   5", which the next line matches.
        Assert.Matches(@"\d\. Ada  \d", board);
        Assert.Matches(@"\d\.   \d", board);
        // No key press is sent here: the new game must start within the wait limit.
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 16));
        assertNoErrors();
    }

    [Fact]
    public void aLossShowsTheScoreboardWithoutAName()
    {
        start("web");
        type("key Space");
        Assert.True(playHumanUntil(() => gameState == "GameStateLost", 60, true, false));
        Assert.True(waitFor(() => gameState == "GameScoreboardState", 6));
        // A loss prints the scoreboard title with nothing after it.
        Assert.True(printed("HUD ScoreboardTitle: "));
        type("key Space");
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 1));
        assertNoErrors();
    }
}
