/*
 * Drives a desktop game started with the third-person option through text input commands, and
 * checks player state names, baton positions and the game state machine. The first test follows
 * one baton: it is picked up, carried out of the throw area with W, brought back with S, thrown,
 * and played on until player B is active. The second test throws all three batons, the last one at
 * the king, then steps out with none left and checks the message. Both tests end with
 * assertNoErrors.
 */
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
        // The movement state must settle to standing before the hand position is compared.
        Assert.True(waitFor(() => playingField.getPlayerA().getPlayerMovementStateMachine().getState() is HumanNonVrPlayerMovementStandingState, 10));
        Assert.True(Vector3.Distance(playingField.getPlayerA().getHandTransform().position, held.getPosition()) < 0.05f);

        // Holding W leads to the out state, and holding S after W is released leads back to the
        // before-throw state.
        type("hold W");
        Assert.True(waitFor(() => playerState(playingField.getPlayerA()) == "HumanThirdPersonPlayerOutStickThrowState", 5));
        type("release W", "hold S");
        Assert.True(waitFor(() => playerState(playingField.getPlayerA()) == "HumanThirdPersonPlayerBeforeStickThrowState", 5));
        type("release S");

        // The baton must be thrown, and nothing may have moved in the last half second, so its
        // resting position is read.
        Assert.True(playHumanUntil(() => held.getState() == Stick.StickState.Thrown && !playingField.isAnythingMovingInLastHalfSecond(), 20, false, false));
        // Landed means more than 3 units forward along z and under 0.05 in height.
        Assert.True(held.getPosition().z > 3 && held.getPosition().y < 0.05f);
        Assert.True(playHumanUntil(() => playingField.getGameStateMachine().getState().getActivePlayer() == playingField.getPlayerB(), 60, false, false));
        // At least one kubb must be in the FieldNotPlaced state once the turn has passed.
        Assert.True(playingField.getKubbsWithState(Kubb.KubbState.FieldNotPlaced).Count > 0);
        assertNoErrors();
    }

    [Fact]
    public void steppingOutWithNoBatonLeftShowsTheAreaLeft()
    {
        start("desktop", "--third-person");
        type("key Space");
        AbstractPlayer human = playingField.getPlayerA();
        // Two batons land clear of the pieces, the last one knocks the king over too early.
        for (int left = 3; left > 0; left--)
        {
            // The loop counts 3, 2, 1, and each pass needs exactly `left` unthrown batons, so each
            // throw must register before the next one.
            Assert.True(waitFor(() => playerState(human) == "HumanThirdPersonPlayerBeforeStickThrowState"
                && playingField.getSticksWithState(Stick.StickState.NotThrown).Count == left, 20));
            // The first two throws aim at (2, 0, 1.5), and the third aims at wherever the king
            // stands.
            throwAt(left > 1 ? new Vector3(2, 0, 1.5f) : playingField.getKing().getPosition(), 0.75f, false);
        }
        // While the mistake shows, the player is back aiming with no baton and steps back out.
        Assert.True(waitFor(() => gameState == "GameStateKingFallen" && playerState(human) == "HumanThirdPersonPlayerBeforeStickThrowState", 10));
        type("hold S");
        // With no baton left, holding S still leads to the out state, and the message checked next
        // is printed.
        Assert.True(waitFor(() => playerState(human) == "HumanThirdPersonPlayerOutStickThrowState", 2));
        type("release S");
        Assert.True(printed("You left the throw area."));
        assertNoErrors();
    }
}
