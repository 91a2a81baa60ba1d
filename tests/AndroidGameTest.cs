using UnityEngine;
using Xunit;

public class AndroidGameTest : GameTest
{
    [Fact]
    public void nonArGamePlaysByTouchShowsTheScoreboardAndEscapeReturnsToTheMenu()
    {
        start("android");
        type("button Play", "wait 0.1");
        Assert.Equal("GameThrowSticksFirstRoundState", gameState);
        Assert.IsType<HumanAndroidPlayer>(playingField.getPlayerA());

        // Each side throws, then the human throws at the king too early.
        Assert.True(playHumanUntil(() => playingField.getGameStatistics().getRoundsPlayed() == 3, 300, false, true));
        Assert.True(playingField.getGameStatistics().getSticksShot(playingField.getPlayerA()) >= 3);
        Assert.True(playingField.getGameStatistics().getSticksShot(playingField.getPlayerB()) > 0);
        Assert.True(playHumanUntil(() => gameState == "GameStateLost", 60, true, true));
        Assert.True(waitFor(() => gameState == "GameScoreboardState", 6));
        Assert.True(printed("HUD ScoreboardTitle: High scores"));

        type("key Escape");
        Assert.Equal(Scenes.KubbMenuAndroid, Engine.sceneName);
        assertNoErrors();
    }
}
