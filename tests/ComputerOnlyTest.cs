using System.Collections.Generic;
using Xunit;

public class ComputerOnlyTest : GameTest
{
    [Fact]
    public void computerOnlyGamePlaysToTheKingAndStartsAgain()
    {
        start("desktop", "--computer-only");
        List<string> states = new List<string>();
        bool sawFieldKubbRaised = false;
        bool kingDownAtScreenshot = false;
        bool restarted = waitFor(() =>
        {
            if (states.Count == 0 || states[states.Count - 1] != gameState)
            {
                states.Add(gameState);
                kingDownAtScreenshot |= gameState == "GameDebugScreenshotState" && playingField.isKingInState(King.KingState.Fallen);
            }
            sawFieldKubbRaised |= playingField.getKubbsWithState(Kubb.KubbState.FieldUpright).Count > 0;
            return states.Contains("GameRestartState") && gameState == "GameThrowSticksFirstRoundState";
        }, 1500);

        Assert.True(restarted, string.Join(" ", states));
        Assert.True(sawFieldKubbRaised);
        // GameStateKingFallen hands over on entering, so the screenshot state follows the king's fall.
        Assert.True(kingDownAtScreenshot);
        int screenshot = states.IndexOf("GameDebugScreenshotState");
        Assert.Equal(new[] { "GameDebugScreenshotState", "GameRestartState" }, states.GetRange(screenshot, 2));
        Assert.Contains("GameStatePlaceFieldKubbFirstTry", states);
        Assert.True(printed("Screenshot: "));
        Assert.Equal(1, playingField.getGameStatistics().getRoundsPlayed());
        assertNoErrors();
    }
}
