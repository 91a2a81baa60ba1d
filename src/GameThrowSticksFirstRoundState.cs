/*
 * First stick round, which differs from the normal round in using the first-round stick setup. It
 * also moves both players to the side before the active player starts throwing.
 */
using UnityEngine;

public class GameThrowSticksFirstRoundState : GameThrowSticksState
{

    protected GameThrowSticksFirstRoundState() { }

    public GameThrowSticksFirstRoundState(GameStateMachine gameStateMachine) : base(gameStateMachine) { }

    public override void onEnteringState()
    {
        gameStateMachine.getPlayingField().getGameStatistics().incrementGameRound();
        gameStateMachine.getPlayingField().setUpSticksFirst();
        stickToThrow = gameStateMachine.getPlayingField().getSticksWithState(Stick.StickState.NotThrown).Count;

        activePlayer.changeToWaitingAtSideState();
        inactivePlayer.changeToWaitingAtSideState();
        activePlayer.changeToThrowingStickState();
    }
}
