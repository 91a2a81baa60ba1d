/*
 * Walks each Android menu button to its scene and back, using the on-screen Back button and then
 * the Escape key. The go helper types one command and asserts the scene reached. An apk command
 * makes the AR check fail, so PlayAR then leads to the not-working scene instead of the AR menu.
 */
using UnityEngine;
using Xunit;

public class AndroidMenuTest : GameTest
{
    [Fact]
    public void everyMenuButtonLeadsToItsSceneAndBack()
    {
        start("android");
        Assert.Equal(Scenes.KubbMenuAndroid, Engine.sceneName);
        // Each path runs twice, once per way of going back, so both back routes are checked on
        // every scene.
        foreach (string back in new string[] { "button Back", "key Escape" })
        {
            go("button About", Scenes.KubbAbout);
            type("button Homepage");
            Assert.True(printed("HUD BuildText: Build " + BuildtimeInfo.DateTimeString()));
            Assert.True(printed("OpenURL: https://homepage.example/the-kubb-game"));
            go(back, Scenes.KubbMenuAndroid);
            go("button PlayAR", Scenes.KubbArMenu);
            go(back, Scenes.KubbMenuAndroid);
        }
        // From here on the AR check reports an incapable device, so PlayAR no longer reaches the
        // AR menu.
        type("apk UnsupportedDeviceNotCapable");
        foreach (string back in new string[] { "button Back", "key Escape" })
        {
            go("button PlayAR", Scenes.KubbArNotWorking);
            type("button SupportedDevices");
            Assert.True(printed("OpenURL: https://developers.google.com/ar/discover/#supported_devices"));
            go(back, Scenes.KubbMenuAndroid);
        }

        go("button Play", Scenes.KubbLoading);
        go("wait 0.1", Scenes.KubbField);
        Assert.Equal("HumanAndroidPlayer", playingField.getPlayerA().name);
        go("key Escape", Scenes.KubbMenuAndroid);

        // Two Quit lines are expected in the output, one from the button and one from Escape on
        // the menu.
        type("button Quit", "key Escape");
        Assert.Equal(2, Engine.output.FindAll(line => line == "Quit").Count);
        assertNoErrors();
    }

    /// <summary>
    /// The scene is asserted right after the command, with no frames run, so the change has to
    /// happen within the command itself.
    /// </summary>
    private void go(string command, string scene)
    {
        type(command);
        Assert.Equal(scene, Engine.sceneName);
    }
}
