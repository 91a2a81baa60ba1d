using UnityEngine;
using Xunit;

public class ThirdPersonTest : GameTest
{
    [Fact]
    public void thirdPersonPlayerThrowsBatonsAndReachesTheComputersTurn()
    {
        start("desktop", "--third-person");
        Assert.Equal("HumanThirdPersonPlayerInitialState", playerState(playingField.getPlayerA()));
        type("key Space");
        Assert.True(waitFor(() => playerState(playingField.getPlayerA()) == "HumanThirdPersonPlayerBeforeStickThrowState", 1));
        Stick held = playingField.getSticksWithState(Stick.StickState.NotThrown)[0];
        Assert.True(waitFor(() => playingField.getPlayerA().getPlayerMovementStateMachine().getState() is HumanNonVrPlayerMovementStandingState, 10));
        Assert.True(Vector3.Distance(playingField.getPlayerA().getHandTransform().position, held.getPosition()) < 0.05f);

        type("hold W");
        Assert.True(waitFor(() => playerState(playingField.getPlayerA()) == "HumanThirdPersonPlayerOutStickThrowState", 5));
        type("release W", "hold S");
        Assert.True(waitFor(() => playerState(playingField.getPlayerA()) == "HumanThirdPersonPlayerBeforeStickThrowState", 5));
        type("release S");

        Assert.True(playHumanUntil(() => held.getState() == Stick.StickState.Thrown && !playingField.isAnythingMovingInLastHalfSecond(), 20, false, false));
        Assert.True(held.getPosition().z > 3 && held.getPosition().y < 0.05f);
        Assert.True(playHumanUntil(() => playingField.getGameStateMachine().getState().getActivePlayer() == playingField.getPlayerB(), 60, false, false));
        Assert.True(playingField.getKubbsWithState(Kubb.KubbState.FieldNotPlaced).Count > 0);
        assertNoErrors();
    }
}
