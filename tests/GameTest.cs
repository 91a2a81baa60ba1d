using System;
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

    protected static bool printed(string text)
    {
        return Engine.output.Exists(line => line.Contains(text));
    }

    protected static void assertNoErrors()
    {
        Assert.True(Engine.errors.Count == 0, Engine.errors.Count == 0 ? "" : Engine.errors[0].ToString());
    }
}
