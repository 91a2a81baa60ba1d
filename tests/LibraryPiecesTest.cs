/*
 * Builds objects directly in the engine world, which is reset before each test, without a game
 * host. The tests cover a trigger notifier, an object that keeps turning, a wheel spun by the up
 * arrow and a material cache. Each test advances time with Engine.frame or Engine.run and then
 * reads the results.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

/// <summary>
/// The library pieces no game scene uses, each built in an empty world and run through the engine
/// loop.
/// </summary>
public class LibraryPiecesTest
{
    /// <summary>
    /// Takes the notifier's calls and records each one with both object names, in the order they
    /// arrive.
    /// </summary>
    private class Recorder : MonoBehaviour, ICollisionNotifiable
    {
        public readonly List<string> calls = new List<string>();

        public void OnCollisionTriggerEnter(GameObject source, GameObject other)
        {
            calls.Add("enter " + source.name + " " + other.name);
        }

        public void OnCollisionTriggerStay(GameObject source, GameObject other)
        {
            calls.Add("stay " + source.name + " " + other.name);
        }

        public void OnCollisionTriggerExit(GameObject source, GameObject other)
        {
            calls.Add("exit " + source.name + " " + other.name);
        }
    }

    public LibraryPiecesTest()
    {
        Engine.reset();
    }

    [Fact]
    public void collisionNotifierForwardsTriggerEnterStayAndExit()
    {
        Recorder recorder = new GameObject("Receiver").AddComponent<Recorder>();
        GameObject trigger = new GameObject("Trigger");
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        // The trigger forwards its events to the recorder's object.
        trigger.AddComponent<CollisionNotifier>().notifiableGO = recorder.gameObject;
        GameObject mover = new GameObject("Mover");
        mover.transform.position = new Vector3(5, 0, 0);
        mover.AddComponent<BoxCollider>();
        mover.AddComponent<Rigidbody>().useGravity = false;
        // Physics has to run in each frame for the trigger to notice the mover.
        Physics.autoSimulation = true;

        Engine.frame();
        // At x 5 the mover is clear of the trigger, so nothing is reported yet.
        Assert.Empty(recorder.calls);
        mover.transform.position = new Vector3(0.5f, 0, 0);
        // Two frames inside give one enter and then one stay, and moving back out gives the exit.
        Engine.frame();
        Engine.frame();
        mover.transform.position = new Vector3(5, 0, 0);
        Engine.frame();

        Assert.Equal(new[] { "enter Trigger Mover", "stay Trigger Mover", "exit Trigger Mover" }, recorder.calls);
    }

    [Fact]
    public void rotateObjectControllerTurnsFifteenDegreesASecondAboutWorldUp()
    {
        GameObject go = new GameObject("Turner");
        Quaternion tilted = Quaternion.Euler(0, 0, 30);
        go.transform.rotation = tilted;
        go.AddComponent<RotateObjectController>();

        Engine.run(2);

        // Two seconds at 15 degrees a second make 30 degrees, applied about world up on top of the
        // tilt.
        Assert.True(Quaternion.Angle(Quaternion.AngleAxis(30, Vector3.up) * tilted, go.transform.rotation) < 0.1f);
    }

    [Fact]
    public void exampleWheelControllerSpinsUpWithTheUpArrow()
    {
        GameObject go = new GameObject("Wheel");
        go.AddComponent<Rigidbody>().useGravity = false;
        ExampleWheelController wheel = go.AddComponent<ExampleWheelController>();
        wheel.acceleration = 50;
        wheel.motionVectorRenderer = go.AddComponent<MeshRenderer>();
        wheel.motionVectorRenderer.sharedMaterial = new Material(Shader.Find("Wheel"));
        Rigidbody body = go.GetComponent<Rigidbody>();

        // The key stays held through both runs.
        Input.pressKey(KeyCode.UpArrow);
        Engine.run(0.2f);
        float early = body.angularVelocity.x;
        Assert.True(early < 0);
        // The motion amount is the negated x spin divided by 100, and it stops at 0.25 once the
        // spin goes past -25.
        Assert.Equal(-early / 100f, wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"), 4);

        Engine.run(1);
        Assert.True(body.angularVelocity.x < -25);
        Assert.Equal(0.25f, wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"));
    }

    [Fact]
    public void materialFactoryCachesOneMaterialPerShaderAndDisposesThem()
    {
        MaterialFactory factory = new MaterialFactory();
        Material uber = factory.Get("Hidden/Post FX/Uber Shader");
        // Asking for the same shader again returns the cached material, while a different shader
        // gets its own.
        Assert.Same(uber, factory.Get("Hidden/Post FX/Uber Shader"));
        Assert.NotSame(uber, factory.Get("Hidden/Post FX/Fog"));
        // The name comes from the shader path, with "Hidden/Post FX/" becoming "PostFX - ".
        Assert.Equal("PostFX - Uber Shader", uber.name);

        factory.Dispose();
        // A frame passes so the disposed materials are destroyed and then compare equal to null.
        Engine.frame();

        Assert.True(uber == null);
        // After disposal the cache is empty, so a new material is made.
        Material fresh = factory.Get("Hidden/Post FX/Uber Shader");
        Assert.NotSame(uber, fresh);
        Assert.False(fresh == null);
    }
}
