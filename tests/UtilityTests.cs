/*
 * Gives every test a fresh engine and small builders, then checks the geometry and easing helpers,
 * a camera-visibility extension, an alpha setter, the store links, the menu scene load, and the
 * callback order of a stack of game states. BareScene unloads the engine when a test instance is
 * made and again when it is disposed, so objects one test builds never reach the next. The
 * state-machine test records each callback of a logging state in one shared list and checks the
 * whole sequence at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts each test on an empty engine; a test builds only what it needs, as a scene would.
/// </summary>
public abstract class BareScene : IDisposable
{
    /// <summary>
    /// Parent for Prefab objects, made on the first Prefab call and kept for this test instance.
    /// </summary>
    GameObject _prefabs;

    protected BareScene()
    {
        // xUnit makes a new instance for each test, so this clears whatever the previous test
        // left.
        Engine.Unload();
    }

    /// <summary>
    /// Made inactive, the component added and set, then activated (Awake runs then).
    /// </summary>
    protected static T Build<T>(string name, Action<T> setup = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        setup?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>
    /// Each object goes under one inactive parent, so it stays inactive in the hierarchy and does
    /// not wake.
    /// </summary>
    protected T Prefab<T>(string name) where T : Component
    {
        if (_prefabs == null)
        {
            _prefabs = new GameObject("Prefabs");
            _prefabs.SetActive(false);
        }
        GameObject go = new GameObject(name);
        go.transform.parent = _prefabs.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Frames of 1/60 s until the unscaled time reaches seconds.
    /// </summary>
    protected static void StepTo(float seconds)
    {
        // If the time is already at or past seconds, no frame is stepped.
        while (Time.unscaledTime < seconds)
        {
            Engine.Step(1f / 60f);
        }
    }

    protected static Vector3 V(float x, float y) => new Vector3(x, y);

    /// <summary>
    /// Equal as Unity compares vectors: within 1e-5.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual)
    {
        // The message shows both vectors, which the boolean assert alone would not report.
        Assert.True(expected == actual, "expected " + expected + ", was " + actual);
    }

    public void Dispose()
    {
        // Unloads again so nothing built in the test outlives it.
        Engine.Unload();
    }
}

public class UtilityTests : BareScene
{
    [Fact]
    public void GeometryUtils_AnswersTheDocumentedResults()
    {
        Vector3 hit = Vector3.zero;
        // The diagonals of the square from 0 to 2 cross at (1, 1).
        Assert.True(GeometryUtils.LineLineIntersection2D(V(0f, 0f), V(2f, 2f), V(0f, 2f), V(2f, 0f), ref hit));
        Near(V(1f, 1f), hit);
        // Parallel lines have no intersection.
        Assert.False(GeometryUtils.LineLineIntersection2D(V(0f, 0f), V(1f, 0f), V(0f, 1f), V(1f, 1f), ref hit));
        // The lines would meet at (2, 2), past the first segment's end at (1, 1), so the ends
        // bound the segments.
        Assert.False(GeometryUtils.LineLineIntersection2D(V(0f, 0f), V(1f, 1f), V(0f, 4f), V(4f, 0f), ref hit));
        // A rightward segment's normal points up, a quarter turn to the left.
        GeometryUtils.CalculateNormal(Vector3.zero, V(2f, 0f), out Vector3 normal);
        Near(Vector3.up, normal);
        // 540 - 360 = 180 stays at 180, and -190 + 360 = 170.
        Assert.Equal(180f, GeometryUtils.NormaliseAngle180(540f));
        Assert.Equal(170f, GeometryUtils.NormaliseAngle180(-190f));
        // RotateRight turns a quarter clockwise, so up becomes right.
        Near(V(1f, 0f), GeometryUtils.RotateRight(V(0f, 1f)));
        Near(Vector3.up, GeometryUtils.QuaternionFromRight(V(0f, 1f)) * Vector3.right);
        // Arguments read as start value, start tangent, end value, end tangent, t. t 0 gives 2 and
        // t 1 gives 7. With both tangents 0, t 0.5 weights each end by half: (2 + 6) / 2 = 4.
        Assert.Equal(2f, GeometryUtils.Hermite(2f, 5f, 7f, 3f, 0f));
        Assert.Equal(7f, GeometryUtils.Hermite(2f, 5f, 7f, 3f, 1f));
        Assert.Equal(4f, GeometryUtils.Hermite(2f, 0f, 6f, 0f, 0.5f), 4);
    }

    [Fact]
    public void Utilities_AnswersTheDocumentedResults()
    {
        // Arguments are shape, start b, change c, time t and duration d: 10 × sin(0.5 × 90°) ≈
        // 7.07.
        Assert.Equal(7.07f, Utilities.EaseCurve(Shape.SineOut, 0f, 10f, 0.5f, 1f), 2);
        // RandomCircle measures its angle from +y toward +x, with z carried over. 90° gives x = 1
        // + 2 with y unchanged, and 0° gives y = 1 + 2. DegreeToVector2 instead measures from +x.
        Near(new Vector3(3f, 1f, 2f), Utilities.RandomCircle(new Vector3(1f, 1f, 2f), 2f, 90f));
        Near(V(1f, 3f), Utilities.RandomCircle(V(1f, 1f), 2f, 0f));
        Near(V(0f, 1f), Utilities.DegreeToVector2(90f));
    }

    [Fact]
    public void EaseCurve_EveryShapeGoesFromBToBPlusC_SineOutBackBackToB()
    {
        List<string> wrong = new List<string>();
        foreach (Shape shape in Enum.GetValues(typeof(Shape)))
        {
            float end = shape == Shape.SineOutBack ? 2f : 5f;
            // Failing shapes are collected so one run reports every one of them.
            if (Math.Abs(Utilities.EaseCurve(shape, 2f, 3f, 0f, 4f) - 2f) > 1e-4f || Math.Abs(Utilities.EaseCurve(shape, 2f, 3f, 4f, 4f) - end) > 1e-4f)
            {
                wrong.Add(shape.ToString());
            }
        }
        Assert.Empty(wrong);
        // SineOutBack peaks at b + c halfway and then returns to b.
        Assert.Equal(5f, Utilities.EaseCurve(Shape.SineOutBack, 2f, 3f, 2f, 4f), 4);
    }

    [Fact]
    public void IsVisibleFrom_TellsWhetherTheBoundsMeetTheCameraBox()
    {
        Camera camera = Build<Camera>("Camera", c => c.transform.position = new Vector3(0f, 0f, -10f));
        // The two vertices set the bounds, a unit square around the object's position.
        MeshRenderer quad = Build<MeshRenderer>("Quad", r => r.gameObject.AddComponent<MeshFilter>().mesh.vertices = new[] { V(-0.5f, -0.5f), V(0.5f, 0.5f) });

        Assert.True(quad.IsVisibleFrom(camera));
        quad.transform.position = V(3.2f, 0f);
        // At x 3.2 the square spans 2.7 to 3.7 and still meets the camera box; moved to y 6 it
        // spans 5.5 to 6.5 and does not.
        Assert.True(quad.IsVisibleFrom(camera));
        quad.transform.position = V(0f, 6f);
        Assert.False(quad.IsVisibleFrom(camera));
    }

    [Fact]
    public void SetAlpha_ChangesOnlyTheAlpha()
    {
        Text text = Build<Text>("Text", t => t.color = new Color(1f, 0.5f, 0.25f, 1f));

        text.SetAlpha(0.3f);

        // Comparing as a tuple checks all four channels exactly.
        Assert.Equal((1f, 0.5f, 0.25f, 0.3f), (text.color.r, text.color.g, text.color.b, text.color.a));
    }

    [Fact]
    public void AppConfigs_MakesStoreLinksAndLoadsTheMenuScene()
    {
        // The market and web links carry the same app id.
        Assert.Equal("market://details?id=com.examplestudio.geometryrush", AppConfigs.GetMarketUrl());
        Assert.Equal("https://play.google.com/store/apps/details?id=com.examplestudio.geometryrush", AppConfigs.GetAppUrl());
        Assert.Equal("market://search?q=pub:ExampleStudio", AppConfigs.GetDeveloperUrl());

        AppConfigs.LoadSceneMenu();

        // Loading records the scene name, which is read back here.
        Assert.Equal("MainMenu", SceneManager.lastLoadedScene);
    }

    [Fact]
    public void StateMachine_ChangeExitsPushPausesPopResumes()
    {
        List<string> log = new List<string>();
        GameStateMachine machine = new GameStateMachine();
        Recorder c = new Recorder { Name = "C", Log = log };
        // Changing from A to B cleans up A before B starts; pushing C pauses B, and then only the
        // top state ticks.
        machine.ChangeState(new Recorder { Name = "A", Log = log });
        machine.ChangeState(new Recorder { Name = "B", Log = log });
        machine.PushState(c);
        machine.Update(1f);

        Assert.Same(c, machine.PopState());
        // Popping cleans up C, resumes B and returns C, so the next tick goes to B.
        machine.Update(1f);

        Assert.Equal(new[] { "A init", "A cleanup", "B init", "B pause", "C init", "C tick", "C cleanup", "B resume", "B tick" }, log);
        // Only B remains, since the change replaced A rather than stacking on it.
        Assert.Single(machine.states);
    }

    /// <summary>
    /// Logs each callback as its name plus the event into a shared list, so the order across states
    /// can be checked.
    /// </summary>
    class Recorder : GameState
    {
        public string Name;
        public List<string> Log;

        public override void Init() => Log.Add(Name + " init");
        public override void Cleanup() => Log.Add(Name + " cleanup");
        public override void Pause() => Log.Add(Name + " pause");
        public override void Resume() => Log.Add(Name + " resume");
        public override void Tick(float dt) => Log.Add(Name + " tick");
    }
}
