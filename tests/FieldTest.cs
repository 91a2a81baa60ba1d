using Xunit;

public class FieldTest : GameTest
{
    [Fact]
    public void fieldSceneReachesTheFirstThrowingState()
    {
        start("desktop");
        Assert.Equal("GameTitleState", gameState);
        type("key Space");
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 1));
        Assert.Equal("HumanPlayerBeforeStickThrowState", playerState(playingField.getPlayerA()));
        Assert.Equal(3, playingField.getSticksWithState(Stick.StickState.NotThrown).Count);
        Assert.Equal(10, playingField.getKubbsWithState(Kubb.KubbState.BaseUpright).Count + playingField.getKubbsWithState(Kubb.KubbState.BaseRaising).Count);
        assertNoErrors();
    }
}
