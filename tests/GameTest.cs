using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh run of the example host per test, with its own PlayerPrefs file and
/// the printed lines kept in Engine.output instead of the console.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string prefsFile = Path.Combine(Path.GetTempPath(), "kubb-test-" + Guid.NewGuid() + ".playerprefs");
    protected Host host;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("KUBB_PLAYERPREFS", prefsFile);
        PlayerPrefs.reload();
        Engine.printer = line => { };
    }

    public virtual void Dispose()
    {
        File.Delete(prefsFile);
    }

    protected void start(params string[] args)
    {
        host = Host.start(args);
    }

    /// <summary>Typed lines, as on the example's standard input.</summary>
    protected void type(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.command(line);
        }
    }

    /// <summary>Runs frames until the condition holds; false if it did not within the seconds.</summary>
    protected bool waitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Engine.frameDeltaTime)
        {
            if (condition())
            {
                return true;
            }
            host.frame();
        }
        return condition();
    }

    protected static PlayingField playingField
    {
        get { return PlayingField.getInstance(); }
    }

    protected static string gameState
    {
        get { return playingField.getGameStateMachine().getState().GetType().Name; }
    }

    protected static string playerState(AbstractPlayer player)
    {
        return player.getPlayerStateMachine().getState().GetType().Name;
    }

    /// <summary>
    /// Turns the human player's view to the target and throws what it holds so that it lands there:
    /// by mouse on desktop and web, by one finger on Android. The swing reaches
    /// minDistance + 15 * (held seconds / 4) from the camera's floor point.
    /// </summary>
    protected void throwAt(Vector3 target, float minDistance, bool touch)
    {
        Assert.True(waitFor(() => playingField.getPlayerA().getPlayerMovementStateMachine().isInTargetPosition()
            || playingField.getPlayerA().getPlayerMovementStateMachine().getState() is HumanNonVrPlayerMovementStandingState, 10));
        Transform view = playingField.getPlayerA().getHeadTransform();
        Vector3 fromFloor = target - new Vector3(view.position.x, target.y, view.position.z);
        float turn = Mathf.DeltaAngle(view.eulerAngles.y, Mathf.Atan2(fromFloor.x, fromFloor.z) * Mathf.Rad2Deg);
        float seconds = (fromFloor.magnitude - minDistance) * 4 / 15;
        if (touch)
        {
            // A drag turns by 0.2 degrees a pixel; a touch that stays put swings from its next frame.
            type("touch 500 500", "drag " + (500 + turn / 0.2f).ToString(CultureInfo.InvariantCulture) + " 500", "untouch", "touch 500 500");
            host.wait(seconds);
            type("untouch");
        }
        else
        {
            type("look " + (turn / 2).ToString(CultureInfo.InvariantCulture) + " 0", "mouse down");
            host.wait(seconds - Engine.frameDeltaTime);
            type("mouse up");
        }
    }

    /// <summary>
    /// Plays the human's turns (slot A) until the condition holds: batons at the other half's
    /// standing field kubbs, then its base kubbs, then the king (at once if kingFirst), and kubbs
    /// thrown into the other half. False if the condition did not hold within the seconds.
    /// </summary>
    protected bool playHumanUntil(System.Func<bool> condition, float seconds, bool kingFirst, bool touch)
    {
        AbstractPlayer human = playingField.getPlayerA();
        int placed = 0;
        float end = Time.time + seconds;
        while (!condition() && Time.time < end)
        {
            string state = playerState(human);
            if (state.EndsWith("BeforeStickThrowState") && playingField.getSticksWithState(Stick.StickState.NotThrown).Count > 0)
            {
                Kubb kubb = playingField.getForemostUprightFieldKubbInOtherHalf(human);
                if (kubb == null && playingField.getUprightBasekubbsInOtherHalf(human).Count > 0)
                {
                    kubb = playingField.getUprightBasekubbsInOtherHalf(human)[0];
                }
                throwAt(kubb == null || kingFirst ? playingField.getKing().getPosition() : kubb.getPosition(), 0.75f, touch);
            }
            else if (state.EndsWith("BeforeKubbThrowState") && playingField.getKubbsWithState(Kubb.KubbState.FieldNotPlaced).Count > 0)
            {
                throwAt(new Vector3(-2 + (placed++ % 5), 0, 1), 1.5f, touch);
            }
            else
            {
                host.frame();
            }
        }
        return condition();
    }

    protected static bool printed(string text)
    {
        return Engine.output.Exists(line => line.Contains(text));
    }

    protected static void assertNoErrors()
    {
        Assert.True(Engine.errors.Count == 0, Engine.errors.Count == 0 ? "" : Engine.errors[0].ToString());
    }
}
