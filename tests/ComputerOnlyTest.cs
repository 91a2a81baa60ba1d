/*
 * Runs the desktop game in computer-only mode, with no human input. One test follows a whole game
 * through the king's fall to the restart. The other gives both computers a constant skill boost
 * and checks that a placed field kubb stays on the line from its start to its aim.
 */
using System.Collections.Generic;
using UnityEngine;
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
        // The condition runs once per frame and records each new state name, so states holds the
        // order of states with no repeats in a row.
        bool restarted = waitFor(() =>
        {
            if (states.Count == 0 || states[states.Count - 1] != gameState)
            {
                states.Add(gameState);
                // This is checked only when the screenshot state is first recorded, so it tells
                // whether the king was already down on entry.
                kingDownAtScreenshot |= gameState == "GameDebugScreenshotState" && playingField.isKingInState(King.KingState.Fallen);
            }
            sawFieldKubbRaised |= playingField.getKubbsWithState(Kubb.KubbState.FieldUpright).Count > 0;
            return states.Contains("GameRestartState") && gameState == "GameThrowSticksFirstRoundState";
        }, 2500);

        Assert.True(restarted, string.Join(" ", states));
        Assert.True(sawFieldKubbRaised);
        // GameStateKingFallen hands over on entering, so the screenshot state follows the king's fall.
        Assert.True(kingDownAtScreenshot);
        int screenshot = states.IndexOf("GameDebugScreenshotState");
        // The screenshot state must be followed directly by the restart state.
        Assert.Equal(new[] { "GameDebugScreenshotState", "GameRestartState" }, states.GetRange(screenshot, 2));
        Assert.Contains("GameStatePlaceFieldKubbFirstTry", states);
        Assert.True(printed("Screenshot: "));
        Assert.Equal(1, playingField.getGameStatistics().getRoundsPlayed());
        assertNoErrors();
    }

    [Fact]
    public void skilledComputerPlacesItsKubbStraightAtItsAim()
    {
        start("desktop", "--computer-only");
        foreach (AbstractPlayer player in new[] { playingField.getPlayerA(), playingField.getPlayerB() })
        {
            ComputerPlayerSkillController skill = player.GetComponent<ComputerPlayerSkillController>();
            // A curve that is 1 everywhere and a multiplier of 1 keep the skill values constant
            // for both computers.
            skill.skillLevelBoostCurve = AnimationCurve.Linear(0, 1, 1, 1);
            skill.skillLevelKubbPlacementMultiplier = 1;
        }
        Assert.True(waitFor(() => playingField.getKubbsWithState(Kubb.KubbState.FieldPlaced).Count > 0, 300));
        Kubb placed = playingField.getKubbsWithState(Kubb.KubbState.FieldPlaced)[0];
        AbstractPlayer placer = playingField.getGameStateMachine().getState().getActivePlayer();
        // The aim lies a fifth of the way from the right corner of the placer's own middle line to
        // the centre of the other half.
        Vector3 aim = Vector3.Lerp(playingField.getOwnFieldHalf(placer).getMiddleLineCornerRight(), playingField.getOtherFieldHalf(placer).getCenter(), 0.2f);
        Vector3 from = placed.getPosition();
        Assert.True(waitFor(() => !playingField.isAnythingMovingInLastHalfSecond(), 10));
        // The kubb may slide on along its flight, but not off the line from the hand to the aim.
        Vector3 line = new Vector3(aim.x - from.x, 0, aim.z - from.z).normalized;
        Vector3 flown = new Vector3(placed.getPosition().x - from.x, 0, placed.getPosition().z - from.z);
        // For a unit line, the cross product's magnitude is the slide's distance off that line,
        // and at most 0.05 is allowed.
        Assert.True(Vector3.Cross(line, flown).magnitude < 0.05f, Vector3.Cross(line, flown).ToString());
        assertNoErrors();
    }
}
