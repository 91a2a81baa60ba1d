/*
 * Plays the Android game without AR through the host's typed commands. One test plays a touch game
 * until the human loses, then checks the scoreboard and the way back to the menu. The other throws
 * a baton while the field's opening physics run is still going and checks that it still lands.
 */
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
        // With kingFirst true every baton goes at the king while base kubbs still stand, and the
        // game treats that as a loss.
        Assert.True(playHumanUntil(() => gameState == "GameStateLost", 60, true, true));
        // The scoreboard state follows the loss within six seconds of frames.
        Assert.True(waitFor(() => gameState == "GameScoreboardState", 6));
        Assert.True(printed("HUD ScoreboardTitle: High scores"));

        // Escape on the field leads straight back to the Android menu scene.
        type("key Escape");
        Assert.Equal(Scenes.KubbMenuAndroid, Engine.sceneName);
        assertNoErrors();
    }

    [Fact]
    public void batonThrownBeforeTheStartingPhysicsRunEndsStillLands()
    {
        start("android");
        // The field runs physics for 3 s after it starts; this baton is still flying then.
        type("button Play", "wait 1.9", "touch 500 500", "wait 0.9", "untouch");
        // Index 0 is the baton just thrown; the test then waits until the human may throw again.
        Stick stick = playingField.getSticksWithState(Stick.StickState.Thrown)[0];
        Assert.True(waitFor(() => playerState(playingField.getPlayerA()) == "HumanPlayerBeforeStickThrowState", 8));
        // A height under 0.05 shows the baton came down once the physics run had ended.
        Assert.True(stick.getPosition().y < 0.05f);
        assertNoErrors();
    }
}
