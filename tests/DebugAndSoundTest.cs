using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DebugAndSoundTest : GameTest
{
    private readonly ITestOutputHelper log;
    public DebugAndSoundTest(ITestOutputHelper log) { this.log = log; }

    private void dump(string what)
    {
        Kubb k0 = playingField.getKubbs()[0], k1 = playingField.getKubbs()[1];
        log.WriteLine(what + " t=" + Time.time + " " + gameState + " k0 " + k0.getState() + " " + k0.getPosition() + " " + k0.getRotation().eulerAngles
            + " k1 " + k1.getState() + " " + k1.getPosition() + " " + k1.getRotation().eulerAngles + " fallen " + k1.hasFallen() + " would " + k1.wouldFall()
            + " p " + playerState(playingField.getPlayerA()));
    }

    [Fact]
    public void explore()
    {
        start("desktop");
        GameStateMachine machine = playingField.getGameStateMachine();
        machine.changeState(new GameDebugState(machine));
        host.frame();
        dump("after1");
        for (int i = 0; i < 12; i++) { host.wait(0.5f); dump("w"); }
        type("mouse down"); host.wait(1f); type("mouse up");
        for (int i = 0; i < 12; i++) { host.wait(0.5f); dump("w"); }
        foreach (string l in Engine.output) log.WriteLine(l);
    }

    [Fact]
    public void exploreAmbient()
    {
        foreach (string t in new[] { "desktop", "vr", "web", "android" })
        {
            start(t);
            foreach (AudioSource s in Object.FindObjectsOfType<AudioSource>())
                if (s.name == "AmbientSound") log.WriteLine(t + " " + s.mute + " " + s.volume);
        }
    }

    [Fact]
    public void exploreDelay()
    {
        start("desktop");
        Stick s = playingField.getSticks()[0];
        Kubb k = playingField.getKubbs()[0];
        log.WriteLine("t=" + Time.time);
        s.setPosition(k.getPosition()); host.frame(); host.frame();
        log.WriteLine("in delay: " + Engine.output.FindAll(l => l.StartsWith("Sound")).Count);
        s.setPosition(k.getPosition() + new Vector3(3, 0, 0)); host.wait(1.5f);
        s.setPosition(k.getPosition()); host.frame(); host.frame();
        log.WriteLine("after delay: " + Engine.output.FindAll(l => l.StartsWith("Sound")).Count + " t=" + Time.time);
        foreach (string l in Engine.output) if (l.StartsWith("Sound")||l.StartsWith("Exc")) log.WriteLine(l);
    }
}
