/*
 * Gameplay state. Entering pushes the HUD, clears pooled objects, builds the level, resets the
 * player and stats, and logs analytics. Each tick then advances the player, camera, obstacles and
 * stats, in that order.
 */
using UnityEngine;

public class GamePlay : GameState
{
    public override void OnEnter()
    {
        base.OnEnter();
        Debug.Log("GamePlay OnEnter");
        InitGame();
    }

    void InitGame()
    {
        Singleton<UIManager>.Instance.PushScreen("GameHUD");
        // The pool is cleared before InitLevel spawns, since the main menu has already built a
        // level whose objects would otherwise remain alongside the new ones.
        Singleton<ObjectManager>.Instance.Init();
        Singleton<ChunkManager>.Instance.InitLevel();
        Singleton<Player>.Instance.Init();
        Singleton<PlayerStats>.Instance.Init();
        Singleton<FBAnalytics>.Instance.TrackScreen("GamePlay", "GamePlay");
        Singleton<FBAnalytics>.Instance.TrackPlay(Singleton<Profile>.Instance.CurrentSkin);
    }

    public override void OnExit()
    {
        base.OnExit();
        Debug.Log("GamePlay OnExit");
    }

    public override void Tick(float dt)
    {
        base.Tick(dt);
        // While the player is dead or idle nothing here ticks, so the camera and obstacles freeze
        // too.
        if (Singleton<Player>.Instance.IsDead() || Singleton<Player>.Instance.IsIdle())
        {
            return;
        }

        Singleton<Player>.Instance.Tick(dt);
        Singleton<CameraFollow>.Instance.Tick(dt);
        Singleton<ObjectManager>.Instance.Tick(dt);
        Singleton<PlayerStats>.Instance.Tick(dt);
    }

    public override void Pause()
    {
        base.Pause();
    }

    public override void Resume()
    {
        base.Resume();
        Time.timeScale = 1f;
    }
}
