/*
 * Checks how each build target starts. The desktop field must reach the first throw round, and
 * each set of platform arguments must reach its first scene with the expected player in slot A.
 */
using UnityEngine;
using Xunit;

public class FieldTest : GameTest
{
    [Fact]
    public void fieldSceneReachesTheFirstThrowingState()
    {
        start("desktop");
        Assert.Equal("GameTitleState", gameState);
        type("key Space");
        // Space leaves the title state, and the first throw round must start within one second of
        // frames.
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 1));
        Assert.Equal("HumanPlayerBeforeStickThrowState", playerState(playingField.getPlayerA()));
        Assert.Equal(3, playingField.getSticksWithState(Stick.StickState.NotThrown).Count);
        // Some base kubbs may still be raising at this point, so both states count towards the
        // ten.
        Assert.Equal(10, playingField.getKubbsWithState(Kubb.KubbState.BaseUpright).Count + playingField.getKubbsWithState(Kubb.KubbState.BaseRaising).Count);
        assertNoErrors();
    }

    [Theory]
    [InlineData("KubbField", "HumanDesktopPlayer", "desktop")]
    [InlineData("KubbField", "HumanDesktopPlayer", "web")]
    [InlineData("KubbField", "HumanVrPlayer", "vr")]
    [InlineData("KubbField", "HumanThirdPersonPlayer", "desktop", "--third-person")]
    [InlineData("KubbField", "ComputerDebugPlayer", "desktop", "--computer-only")]
    [InlineData("KubbMenuAndroid", null, "android")]
    public void everyTargetReachesItsFirstSceneAndShowsIt(string scene, string playerA, params string[] args)
    {
        start(args);
        type("show");
        Assert.True(printed("Scene: " + scene));
        // The Android target opens on its menu, which has no field, so the player and king checks
        // are skipped.
        if (playerA != null)
        {
            Assert.Equal(playerA, playingField.getPlayerA().name);
            Assert.True(printed("Player " + playerA + ": "));
            Assert.True(printed("King: Upright"));
        }
        assertNoErrors();
    }
}
