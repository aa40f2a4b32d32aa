/*
 * xUnit tests that build components in code, run Engine.Load and one-second frames, and check the
 * resulting transforms, particle plays and camera stacks. Each test starts from an empty scene,
 * since the constructor unloads the object list all tests share, and vectors are compared within a
 * small distance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AudioVisualizer;
using TELROFEN.Graphics;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;

// One class, so that its tests, which share the engine stand-in's scene, run one at a time.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so this clears GameObject.all before each one and
    /// objects from earlier tests get no messages.
    /// </summary>
    public JobTests() => Engine.Unload();

    /// <summary>
    /// A distance of 1e-4 absorbs float error in the quaternion maths.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 1e-4f, $"want {want}, got {got}");

    static List<GameObject> Objects(int count) => Enumerable.Range(0, count).Select(i => new GameObject()).ToList();

    [Fact]
    public void ObjectCircleLaysObjectsOnTheCircleWithUpOutward()
    {
        var circle = new GameObject().AddComponent<ObjectCircle>();
        circle.objects = Objects(4);
        circle.radius = 2;
        Engine.Load();
        // Four objects step 90° around the circle from +x towards +y at radius 2, each with its up
        // pointing away from the centre.
        Vector3[] want = { new Vector3(2, 0, 0), new Vector3(0, 2, 0), new Vector3(-2, 0, 0), new Vector3(0, -2, 0) };
        for (int i = 0; i < 4; i++)
        {
            Near(want[i], circle.objects[i].transform.position);
            Near(want[i].normalized, circle.objects[i].transform.up);
        }
    }

    [Fact]
    public void ObjectSphereLaysObjectsOnTheSphereFacingOutward()
    {
        var sphere = new GameObject().AddComponent<ObjectSphere>();
        sphere.objectsToPlace = Objects(4);
        Engine.Load();
        // With no radius set, the expected distance is 3; the heights are the midpoints of four
        // 1.5-high bands up the 6-high sphere: -3 + 0.75 = -2.25, then +1.5 each.
        float[] heights = { -2.25f, -0.75f, 0.75f, 2.25f };
        for (int i = 0; i < 4; i++)
        {
            Transform placed = sphere.objectsToPlace[i].transform;
            Assert.Equal(3, placed.position.magnitude, 4);
            Assert.Equal(heights[i], placed.position.y, 4);
            Near(placed.position.normalized, placed.forward);
        }
    }

    [Fact]
    public void CameraCircleOrbitsAndFacesTheTarget()
    {
        var orbit = new GameObject().AddComponent<CameraCircle>();
        orbit.transform.position = new Vector3(0, 0, -10);
        orbit.target = new GameObject().transform;
        orbit.rotationAxis = Vector3.up;
        orbit.rotationSpeed = 90;
        Engine.Load();
        Engine.Frame(1);
        // Turning (0, 0, -10) a quarter turn about up, left-handed, gives (-10, 0, 0), from which
        // the target at the origin lies along +x.
        Near(new Vector3(-10, 0, 0), orbit.transform.position);
        Near(Vector3.right, orbit.transform.forward);
    }

    [Theory]
    [InlineData(0.5f, 2f)]
    [InlineData(0f, 0f)]
    public void CameraMovementDriftsAlongItsRightAxis(float lerpSpeed, float moved)
    {
        var drift = new GameObject().AddComponent<CameraMovement>();
        // This quarter turn makes the local right axis world (0, 0, -1), hence the negative z; at
        // lerpSpeed 0.5 the expected move is 2, half of speed 4 over the one-second frame.
        drift.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        drift.speed = 4;
        drift.lerpSpeed = lerpSpeed;
        Engine.Load();
        Engine.Frame(1);
        Near(new Vector3(0, 0, -moved), drift.transform.position);
    }

    /// <summary>
    /// updateRate 2 expects a play on every third tick and 0 on every tick; the Stop after each
    /// tick keeps each letter to that tick alone.
    /// </summary>
    [Theory]
    [InlineData(2, "__P__P")]
    [InlineData(0, "PPPPPP")]
    public void ParticleControllerPlaysOnceInUpdateRatePlusOneTicks(int updateRate, string plays)
    {
        var controller = new GameObject().AddComponent<ParticleController>();
        var system = new GameObject().AddComponent<ParticleSystem>();
        controller.particleSystems = new List<ParticleSystem> { system };
        controller.updateRate = updateRate;
        Engine.Load();
        string played = "";
        for (int tick = 0; tick < 6; tick++)
        {
            Engine.Frame(1);
            played += system.isPlaying ? "P" : "_";
            system.Stop();
        }
        Assert.Equal(plays, played);
    }

    [Fact]
    public void RotateSpinsAboutItsOwnUpAxis()
    {
        var spin = new GameObject().AddComponent<Rotate>();
        spin.transform.position = new Vector3(1, 2, 3);
        spin.speed = 90;
        Engine.Load();
        Engine.Frame(1);
        // Speed 90 over one second turns forward (0, 0, 1) to +x with the position kept, so the
        // spin is about the object's own axis.
        Near(Vector3.right, spin.transform.forward);
        Near(new Vector3(1, 2, 3), spin.transform.position);
    }

    static Camera MainCamera() => new GameObject { tag = "MainCamera" }.AddComponent<Camera>();

    static AddToCameraStack StackAdder(Camera overlay)
    {
        var adder = new GameObject().AddComponent<AddToCameraStack>();
        typeof(AddToCameraStack).GetField("OverlayCamera", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(adder, overlay);
        return adder;
    }

    [Fact]
    public void AddToCameraStackHoldsTheOverlayInTheStackWhileEnabled()
    {
        Camera main = MainCamera(), overlay = new GameObject().AddComponent<Camera>();
        var adder = StackAdder(overlay);
        Engine.Load();
        Assert.Equal(new[] { overlay }, main.GetUniversalAdditionalCameraData().cameraStack);
        adder.enabled = false;
        Assert.Empty(main.GetUniversalAdditionalCameraData().cameraStack);
    }

    [Fact]
    public void AddToCameraStackLeavesTheStackAloneOutOfAScene()
    {
        Camera main = MainCamera();
        // A default Scene is not valid, so the adder's object is in no scene, as with a prefab
        // asset.
        StackAdder(new GameObject().AddComponent<Camera>()).gameObject.scene = default;
        Engine.Load();
        // GetComponent is used because GetUniversalAdditionalCameraData would add the data itself.
        Assert.Null(main.gameObject.GetComponent<UniversalAdditionalCameraData>());
    }

    [Fact]
    public void AddToCameraStackAnswersFalseWithoutAMainCamera()
    {
        var adder = StackAdder(null);
        Engine.Load();
        adder.enabled = false;
        Assert.False(adder.AddToStack(null, null));
        Assert.False(adder.RemoveFromStack(null, null));
    }

    [Fact]
    public void AddToCameraStackLooksUpADestroyedMainCameraAgain()
    {
        Camera overlay = new GameObject().AddComponent<Camera>();
        var adder = StackAdder(overlay);
        Camera main = MainCamera();
        Engine.Load();
        // Destroy takes effect at once here, and the off-then-on toggle makes the adder look up
        // the new MainCamera-tagged camera.
        Object.Destroy(main.gameObject);
        Camera replacement = MainCamera();
        adder.enabled = false;
        adder.enabled = true;
        Assert.Equal(new[] { overlay }, replacement.GetUniversalAdditionalCameraData().cameraStack);
    }
}
