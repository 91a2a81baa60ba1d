/*
 * Drives the AR flow through host commands that set ARCore availability, tracking state, planes,
 * camera pose, light estimate and screen orientation. The check helper steps through the
 * availability cases. startAr opens the AR field at table or floor scale, and placeAndThrow taps
 * to place the field and then throws a baton. The remaining tests move the field through the
 * re-initialize and debug placement states and check that the light estimate and device
 * orientation reach the scene.
 */
using GoogleARCore;
using UnityEngine;
using UnityEngine.SpatialTracking;
using Xunit;

public class ArTest : GameTest
{
    [Fact]
    public void arCheckLoadsTheArMenuOrTheNotWorkingScene()
    {
        start("android");
        // status and install result, the scene reached, install requests; each pressed after coming back
        check("SupportedInstalled", Scenes.KubbArMenu, 0);
        // Install requests are counted over the whole output, so the expected numbers add up: the
        // not-installed case and the too-old case each add one, and the other cases add none.
        check("SupportedNotInstalled Success", Scenes.KubbArMenu, 1);
        check("SupportedApkTooOld Error", Scenes.KubbArNotWorking, 2);
        check("UnknownTimedOut", Scenes.KubbArNotWorking, 2);
        check("UnsupportedDeviceNotCapable", Scenes.KubbArNotWorking, 2);
        assertNoErrors();
    }

    private void check(string apk, string scene, int installRequests)
    {
        // The apk state is set before PlayAR is pressed, so the check runs against it.
        type("apk " + apk, "button PlayAR");
        Assert.Equal(scene, Engine.sceneName);
        Assert.Equal(installRequests, Engine.output.FindAll(line => line == "ARCore install requested").Count);
        // Back returns to the Android menu, so the next check can press PlayAR again.
        type("button Back");
    }

    [Fact]
    public void tappedPlanePlacesTheFieldInBothScalesAndTheHumanThrows()
    {
        // On table: the device 0.3 above the table looks 50° down; the AR root is scaled 20.
        startAr("OnTable", 20);
        Assert.Equal(new Vector2(0.05f, 0.05f), ARHelper.getInstance().vizPlaneMaterial.GetTextureScale("_MainTex"));
        Assert.True(printed("Looking for surfaces"));
        // While tracking is lost, the click places nothing and no plane is shown, even though a
        // plane and a pose are already set.
        type("arstatus LostTracking", "plane 0 0 0.3 2 2", "arpose 0 0.3 0 0 50", "click 960 540");
        Assert.Empty(Object.FindObjectsOfType<ArTrackedPlaneVisualizer>());
        type("arstatus Tracking", "wait 0.1");
        Assert.True(printed("Touch a surface"));
        // The plane at z 0.3 in AR space shows at z 6 in the scene, which is 0.3 times the root
        // scale of 20.
        Assert.Equal(new Vector3(0, 0, 6), Assert.Single(Object.FindObjectsOfType<ArTrackedPlaneVisualizer>()).transform.position);
        // Looking 50 degrees down from 0.3 above the table, the view meets it 0.3 / tan 50° ≈ 0.25
        // ahead; at scale 20 that is about 5.03 in the scene.
        placeAndThrow(new Vector3(0, 0, 0.3f / Mathf.Tan(50 * Mathf.Deg2Rad) * 20));
        // Placing the field removes the plane visualizers.
        Assert.Empty(Object.FindObjectsOfType<ArTrackedPlaneVisualizer>());

        // On floor: the field is put beside the player, its throw area under the device.
        startAr("OnFloor", 1);
        // The pose has no yaw, so the field is expected on the z axis at 4.4.
        type("plane 0 0 3 4 4", "arpose 0 1.5 0 0 30");
        placeAndThrow(new Vector3(0, 0, 4.4f));
        type("key Escape");
        Assert.Equal(Scenes.KubbMenuAndroid, Engine.sceneName);
        assertNoErrors();
    }

    /// <summary>
    /// Starts a fresh Android host and opens the AR field at the chosen scale; the king stays
    /// hidden until the field is placed.
    /// </summary>
    private void startAr(string scale, float rootScale)
    {
        start("android");
        type("button PlayAR", "button " + scale, "wait 0.1");
        Assert.Equal("GameArInitializeState", gameState);
        Assert.Equal(Vector3.one * rootScale, ARHelper.getInstance().transform.localScale);
        Assert.False(playingField.getKing().gameObject.activeInHierarchy);
    }

    private void placeAndThrow(Vector3 fieldPosition)
    {
        // The tap places the field where its ray meets the plane set earlier.
        type("click 960 540");
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 1));
        // Up to 0.01 of error is allowed, and the actual position is printed if the check fails.
        Assert.True(Vector3.Distance(fieldPosition, playingField.transform.position) < 0.01f, playingField.transform.position.ToString());
        // The field hangs under an object that carries an ARCore anchor.
        Assert.NotNull(playingField.transform.parent.GetComponent<Anchor>());
        Assert.True(playingField.getKing().gameObject.activeInHierarchy);
        Assert.False(printed("raycast to raise kubb on floor failed"));
        // The short physics run after placement has to end before the throw.
        type("wait 3.5", "touch 960 540", "wait 0.5", "untouch");
        Assert.True(waitFor(() => playingField.getSticksWithState(Stick.StickState.Thrown).Count == 4, 1));
    }

    [Fact]
    public void debugAndReInitializeStatesPlaceTheFieldAgain()
    {
        start("android");
        type("button PlayAR", "button OnFloor", "wait 0.1", "plane 0 0 0 10 10", "arpose 0 1.5 0 0 30", "click 960 540");
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 1));
        GameStateMachine machine = playingField.getGameStateMachine();
        GameAbstractState before = machine.getState();
        // Switching state by hand hides the king until a new tap places the field again.
        machine.changeState(new GameArReInitializeState(machine));
        Assert.False(playingField.getKing().gameObject.activeInHierarchy);
        // With a yaw of 90 degrees the field lands at x 4.4 instead of z 4.4, and the machine goes
        // back to the state it left.
        type("arpose 0 1.5 0 90 30", "click 960 540");
        Assert.True(waitFor(() => machine.getState() == before, 1));
        Assert.True(playingField.getKing().gameObject.activeInHierarchy);
        Assert.True(Vector3.Distance(new Vector3(4.4f, 0, 0), playingField.transform.position) < 0.01f, playingField.transform.position.ToString());

        // The debug initialize state turns off the camera's pose driver and places the field by
        // itself, with no tap.
        machine.changeState(new GameArDebugInitializeState(machine, playingField.getPlayerA(), playingField.getPlayerB()));
        Assert.False(ARHelper.getInstance().FirstPersonCamera.GetComponent<TrackedPoseDriver>().enabled);
        Assert.True(waitFor(() => gameState == "GameThrowSticksFirstRoundState", 1));
        // The field lies in the plane through (1, 1, 1) whose normal is up tilted 15 degrees about
        // x, and the next line checks that its up matches that normal within 0.1 degrees.
        Assert.True(Mathf.Abs(Vector3.Dot(playingField.transform.position - Vector3.one, Quaternion.Euler(15, 0, 0) * Vector3.up)) < 0.01f);
        Assert.True(Vector3.Angle(Quaternion.Euler(15, 0, 0) * Vector3.up, playingField.transform.up) < 0.1f, playingField.transform.up.ToString());
        assertNoErrors();
    }

    [Fact]
    public void lightEstimateColoursTheAmbientAndTheArLight()
    {
        startAr("OnTable", 20);
        Light arLight = Object.FindObjectsOfType<ARLightController>()[0].arLight.GetComponent<Light>();
        foreach (Color estimate in new Color[] { new Color(0.8f, 0.6f, 0.4f), new Color(0.2f, 0.3f, 0.9f) })
        {
            // Invariant formatting keeps the decimal points of the typed estimate readable under
            // any culture.
            type(System.FormattableString.Invariant($"arlight {estimate.r} {estimate.g} {estimate.b}"));
            Assert.Equal(estimate, RenderSettings.ambientLight);
            Assert.Equal(estimate, arLight.color);
        }
        assertNoErrors();
    }

    [Fact]
    public void deviceOrientationTurnsTheHudAndFaceUpKeepsTheTurn()
    {
        startAr("OnTable", 20);
        Transform hud = HUDDisplay.getInstance().transform;
        // LandscapeRight turns the HUD 180 degrees about z; FaceUp afterwards keeps that turn,
        // checked to two decimal places.
        type("orientation LandscapeRight", "wait 0.3");
        Assert.Equal(180, hud.rotation.eulerAngles.z, 2);
        type("orientation FaceUp", "wait 0.3");
        Assert.Equal(180, hud.rotation.eulerAngles.z, 2);
        assertNoErrors();
    }
}
