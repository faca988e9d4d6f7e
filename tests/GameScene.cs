using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts each test on the host's scene with a fresh profile, and drives it with the host's
/// command runner.
/// </summary>
public abstract class GameScene : IDisposable
{
    protected readonly string _prefsPath = Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Guid.NewGuid().ToString("N") + ".txt");

    protected GameScene()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", _prefsPath);
        Start();
    }

    /// <summary>
    /// As the host starts: the scene, then one frame so that every Start has run.
    /// </summary>
    protected void Start()
    {
        Engine.Unload();
        Scene.Build();
        Engine.Step(Program.FrameTime);
    }

    /// <summary>
    /// Runs the commands, one a line, and answers what they printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            Program.Run(command, output);
        }
        return output.ToString();
    }

    protected Player Player => Singleton<Player>.Instance;
    protected Profile Profile => Singleton<Profile>.Instance;
    protected PlayerStats Stats => Singleton<PlayerStats>.Instance;

    public void Dispose()
    {
        Engine.Unload();
        File.Delete(_prefsPath);
    }
}
