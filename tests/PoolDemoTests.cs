/*
 * Drives the PoolManager demo behaviours on a bare scene. Pool builds a SpawnPool registered under
 * its name with the given prefabs, and Log swaps Console output for a StringWriter while an action
 * runs and returns what was written. Each test sets up one demo component, advances time to marks
 * around its intervals and checks pool registration, child counts, active instances or log lines.
 */
using System;
using System.IO;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class PoolDemoTests : BareScene
{
    static SpawnPool Pool(string name, params Component[] prefabs)
    {
        return Build<SpawnPool>(name, p =>
        {
            // poolName is set to the same name the demos use to look pools up through
            // PoolManager.Pools.
            p.poolName = name;
            p.prefabs.AddRange(Array.ConvertAll(prefabs, c => c.transform));
        });
    }

    /// <summary>
    /// The finally puts the previous Console writer back even if the action throws, so later output
    /// is not caught in a discarded writer.
    /// </summary>
    static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void DeleteAndCreateInSameFrame_TheNewPoolStaysRegistered()
    {
        SpawnPool prefab = Prefab<SpawnPool>("DemoPool");
        Build<DeleteAndCreateInSameFrame>("Demo", d => d.poolPrefab = prefab);

        // 1.9 s and 2.1 s bracket the demo's 2 s mark: the pool read before is destroyed after and
        // another is registered under the same name; by 4.1 s that one is destroyed too while a
        // pool is still found.
        StepTo(1.9f);
        SpawnPool first = PoolManager.Pools["DemoPool"];
        StepTo(2.1f);
        SpawnPool second = PoolManager.Pools["DemoPool"];

        Assert.True(first == null && second != null);
        StepTo(4.1f);
        Assert.True(second == null && PoolManager.Pools["DemoPool"] != null);
    }

    [Fact]
    public void OnCreatedDelegateExample_RunsWhenItsPoolIsCreated()
    {
        Build<OnCreatedDelegateExample>("Example", e => e.poolName = "CreatedDemo");

        // Creating a pool under another name first shows the delegate answers only to its own pool
        // name.
        string other = Log(() => Pool("OtherDemo"));
        string created = Log(() => Pool("CreatedDemo"));

        Assert.DoesNotContain("RunMe", other);
        Assert.Contains("OnCreatedDelegateExample RunMe ran for pool CreatedDemo", created);
    }

    [Fact]
    public void OnSpawnedExample_LogsSpawnAndDespawnWithItsPool()
    {
        SpawnPool pool = Pool("SpawnDemo", Prefab<OnSpawnedExample>("Cube"));

        // Spawn then Despawn in one action gives two lines; RemoveEmptyEntries drops the empty
        // piece after the trailing newline.
        string[] lines = Log(() => pool.Despawn(pool.Spawn("Cube"))).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

        Assert.Equal("OnSpawnedExample | OnSpawned running for 'Cube001' in pool 'SpawnDemo'.", lines[0]);
        Assert.StartsWith("OnSpawnedExample | OnDespawned", lines[1]);
        Assert.EndsWith(" for 'Cube001' in pool 'SpawnDemo'.", lines[1]);
    }

    [Fact]
    public void ParticleWaitTest_WaitsWhileAlive_ThenSpawnsOneDespawnedAfterTwoSeconds()
    {
        ParticleSystem spark = Prefab<ParticleSystem>("Spark");
        SpawnPool pool = Pool("Particles", spark);
        Build<ParticleWaitTest>("Test", t =>
        {
            t.particlesPoolName = "Particles";
            t.particleSystemPrefab = spark;
        });

        // GetComponentsInChildren without includeInactive skips inactive children, so this counts
        // active instances while childCount counts every instance.
        int Active() => pool.GetComponentsInChildren<ParticleSystem>().Length;

        // None exists at 0.2 s and one is active by 0.35 s; a second appears between 6.2 and 6.45
        // s; between 8.2 and 8.45 s a third child is added while two stay active, so one was
        // despawned as another spawned.
        StepTo(0.2f);
        Assert.Equal(0, pool.transform.childCount);
        StepTo(0.35f);
        Assert.Equal(1, Active());
        StepTo(6.2f);
        Assert.Equal(1, pool.transform.childCount);
        StepTo(6.45f);
        Assert.Equal(2, Active());
        StepTo(8.2f);
        Assert.Equal(2, Active());
        StepTo(8.45f);
        Assert.Equal(3, pool.transform.childCount);
        Assert.Equal(2, Active());
    }

    [Fact]
    public void ReallySimpleAudioSpawner_SpawnsPitchedClipsAndDespawnsTheFirstMusic()
    {
        AudioSource blip = Prefab<AudioSource>("Blip");
        AudioSource music = Prefab<AudioSource>("Music");
        // 441000 samples at 44100 Hz make a 10 s clip.
        music.clip = AudioClip.Create("Music", 441000, 1, 44100, false);
        SpawnPool pool = Build<SpawnPool>("Audio", p =>
        {
            p.prefabs.AddRange(new[] { blip.transform, music.transform });
            ReallySimpleAudioSpawner spawner = p.gameObject.AddComponent<ReallySimpleAudioSpawner>();
            spawner.spawnInterval = 0.5f;
            spawner.prefab = blip;
            spawner.musicPrefab = music;
        });

        StepTo(1.9f);
        // Child 1 is taken as the first music instance.
        Transform firstMusic = pool.transform.GetChild(1);
        AudioSource[] blips = Array.FindAll(pool.GetComponentsInChildren<AudioSource>(), a => a.name.StartsWith("Blip"));
        // At a 0.5 s interval four blips exist by 1.9 s, each pitched within 0.7 to 1.4 and at
        // least one not at 1.
        Assert.Equal(4, blips.Length);
        Assert.All(blips, b => Assert.InRange(b.pitch, 0.7f, 1.4f));
        Assert.Contains(blips, b => b.pitch != 1f);
        Assert.True(firstMusic.GetComponent<AudioSource>().isPlaying);
        // The first music goes inactive by 2.1 s, is active again by 3.1 s, has stopped by 5.1 s,
        // and by 6.2 s two Music instances sit under the pool.
        StepTo(2.1f);
        Assert.False(firstMusic.gameObject.activeSelf);
        StepTo(3.1f);
        Assert.True(firstMusic.gameObject.activeSelf);
        StepTo(5.1f);
        Assert.False(firstMusic.GetComponent<AudioSource>().isPlaying);
        StepTo(6.2f);
        Assert.Equal(2, Array.FindAll(pool.GetComponentsInChildren<AudioSource>(), a => a.name.StartsWith("Music")).Length);
    }

    [Fact]
    public void ReallySimpleParticleSpawner_SpawnsIntoThePoolEveryInterval()
    {
        ParticleSystem puff = Prefab<ParticleSystem>("Puff");
        SpawnPool pool = Pool("FxDemo", puff);
        Build<ReallySimpleParticleSpawner>("Spawner", s =>
        {
            s.transform.position = V(1f, 2f);
            s.poolName = "FxDemo";
            s.spawnInterval = 0.5f;
            s.prefab = puff;
        });

        // At a 0.5 s interval three instances are under the pool by 1.1 s, each at the spawner's
        // position (1, 2).
        StepTo(1.1f);

        Assert.Equal(3, pool.transform.childCount);
        Assert.All(pool.GetComponentsInChildren<ParticleSystem>(), p => Near(V(1f, 2f), p.transform.position));
    }
}
