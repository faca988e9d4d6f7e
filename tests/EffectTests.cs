/*
 * Exercises the effect components on a bare scene: TimeToLive's three ways of ending (despawn to
 * the pool, destroy, deactivate) and its out-of-camera check, UnscaledTimeParticle running while
 * Time.timeScale is zero, EffectWall handing one mesh to several particle shapes, and the two
 * popups fading on unscaled time. Each test builds its objects, advances time to chosen marks and
 * checks state just before and just after the behaviour is due.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : BareScene
{
    /// <summary>
    /// IsHideOutOfCamera is set from outOfCamera, which only the camera test turns on.
    /// </summary>
    static TimeToLive Ttl(string name, Vector3 position, float seconds, bool outOfCamera = false)
    {
        return Build<TimeToLive>(name, t =>
        {
            t.transform.position = position;
            t.timeToLive = seconds;
            t.IsHideOutOfCamera = outOfCamera;
        });
    }

    [Fact]
    public void TimeToLive_WhenTimeIsUp_DespawnsToObjects_OrDestroys_OrDeactivates()
    {
        TimeToLive prefab = Prefab<TimeToLive>("Fx");
        prefab.timeToLive = 1f;
        // Registering the prefab with the pool makes Spawn("Fx") hand out a pooled instance, the
        // one expected to go back to the pool at 1 s.
        SpawnPool pool = Build<SpawnPool>("Objects", p => p.prefabs.Add(prefab.transform));
        Transform fx = pool.Spawn("Fx");
        TimeToLive destroyed = Ttl("Destroyed", Vector3.zero, 1f);
        destroyed.IsDestroy = true;
        TimeToLive hidden = Ttl("Hidden", Vector3.zero, 1f);
        // With usingPool and IsDestroy both off, the outcome expected is deactivation.
        hidden.usingPool = false;

        // 0.9 s is just before the 1 s lifetime and 1.1 s just after, so the checks bracket the
        // moment of expiry.
        StepTo(0.9f);
        Assert.True(fx.gameObject.activeSelf && destroyed != null && hidden.gameObject.activeSelf);
        StepTo(1.1f);

        Assert.False(fx.gameObject.activeSelf);
        // Spawning again returns the same Transform, which shows the expired instance was
        // despawned into the pool rather than destroyed.
        Assert.Same(fx, pool.Spawn("Fx"));
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(destroyed == null);
        Assert.True(hidden != null && !hidden.gameObject.activeSelf);
    }

    [Fact]
    public void TimeToLive_OutsideTheCamera_GoesAtOnce_AnItemMayLeaveThroughTheTop()
    {
        Build<Camera>("Camera", c => c.tag = "MainCamera").transform.position = new Vector3(0f, 0f, -10f);
        // Lifetimes of 100 s mean whatever is gone after one 1/60 s step was removed by the camera
        // check, not by expiry.
        TimeToLive aside = Ttl("Aside", V(20f, 0f), 100f, true);
        aside.IsDestroy = true;
        TimeToLive above = Ttl("Above", V(0f, 10f), 100f, true);
        above.usingPool = false;
        TimeToLive item = Ttl("Item", V(0f, 10f), 100f, true);
        item.usingPool = false;
        // IsItem lets this one stay active at the same position where the plain one is hidden.
        item.IsItem = true;
        TimeToLive inside = Ttl("Inside", Vector3.zero, 100f, true);

        Engine.Step(1f / 60f);

        Assert.True(aside == null);
        Assert.False(above.gameObject.activeSelf);
        Assert.True(item.gameObject.activeSelf && inside.gameObject.activeSelf);
    }

    [Fact]
    public void UnscaledTimeParticle_PlaysOnWhileTimeIsStopped()
    {
        ParticleSystem fx = Build<ParticleSystem>("Fx", p => p.gameObject.AddComponent<UnscaledTimeParticle>());

        StepTo(4.6f);
        Assert.True(fx.IsAlive());
        // It is still alive at 4.6 s; with the time scale at zero it can only finish by 5.1 s if
        // it keeps advancing on unscaled time.
        Time.timeScale = 0f;
        StepTo(5.1f);

        Assert.False(fx.IsAlive());
    }

    [Fact]
    public void EffectWall_SetMesh_ShapesEveryParticleSystemFromTheMesh()
    {
        ParticleSystem[] systems = { Build<ParticleSystem>("Left"), Build<ParticleSystem>("Right") };
        foreach (ParticleSystem system in systems)
        {
            // ShapeModule is a struct view onto the system, so setting enabled through the copy
            // still changes it; starting disabled lets the test see SetMesh turn the shape on.
            ParticleSystem.ShapeModule shape = system.shape;
            shape.enabled = false;
        }
        EffectWall wall = Build<EffectWall>("EffectWall", w => w.particleSystems = systems);
        Mesh mesh = new Mesh();

        wall.SetMesh(mesh);

        Assert.All(systems, s => Assert.True(s.shape.enabled && s.shape.shapeType == ParticleSystemShapeType.Mesh && s.shape.mesh == mesh));
    }

    /// <summary>
    /// Builds an inactive popup with the child order the assertions read: child 0 is the Backdrop
    /// Image, child 1 the Content that is moved or scaled.
    /// </summary>
    static T Popup<T>() where T : BaseUI
    {
        GameObject go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.SetActive(false);
        new GameObject("Backdrop", typeof(RectTransform), typeof(Image)).transform.parent = go.transform;
        new GameObject("Content", typeof(RectTransform)).transform.parent = go.transform;
        return go.AddComponent<T>();
    }

    [Fact]
    public void Popups_FadeInAndOutOnUnscaledTime()
    {
        MovePopup move = Popup<MovePopup>();
        ScalePopup scale = Popup<ScalePopup>();
        BaseUI[] popups = { move, scale };
        // With the time scale at zero, any progress in the fades must come from unscaled time.
        Time.timeScale = 0f;

        move.FadeIn();
        scale.FadeIn();
        StepTo(0.4f);

        Assert.All(popups, p => Assert.True(p.gameObject.activeSelf && p.transform.GetChild(0).GetComponent<Image>().color.a == 0.6f));
        Assert.Equal(0f, move.transform.GetChild(1).localPosition.y);
        Near(Vector3.one, scale.transform.GetChild(1).localScale);
        move.FadeOut();
        scale.FadeOut();
        // After fading out, the popups are inactive, the backdrop is transparent, the moved
        // content is back at startY and the scaled content is at zero.
        StepTo(0.8f);
        Assert.All(popups, p => Assert.True(!p.gameObject.activeSelf && p.transform.GetChild(0).GetComponent<Image>().color.a == 0f));
        Assert.Equal(move.startY, move.transform.GetChild(1).localPosition.y);
        Near(Vector3.zero, scale.transform.GetChild(1).localScale);
    }
}
