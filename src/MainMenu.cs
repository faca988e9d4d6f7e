/*
 * Menu state that builds a level behind the menu. It clears pooled objects, generates the level,
 * places the player and camera, pushes the menu screen and logs analytics.
 */
using UnityEngine;

public class MainMenu : GameState
{
    public override void OnEnter()
    {
        base.OnEnter();
        Debug.Log("MainMenu OnEnter");
        // The last run's pooled objects go back before InitLevel spawns this level's.
        Singleton<ObjectManager>.Instance.Init();
        Singleton<ChunkManager>.Instance.InitLevel();
        Singleton<Player>.Instance.ResetPosition();
        // The camera takes the fixed menu pose here; the gameplay tick moves it later.
        Singleton<CameraFollow>.Instance.SetMainMenuPos();
        Singleton<UIManager>.Instance.PushScreen("MainMenu");
        Singleton<FBAnalytics>.Instance.TrackScreen("MainMenu", "MainMenu");
    }
    public override void OnExit()
    {
        base.OnExit();
    }

    public override void Tick(float dt)
    {
        base.Tick(dt);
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
