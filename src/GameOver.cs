/*
 * Game-over state pushed over gameplay. On entry it shows the level-completed screen if the player
 * finished the level, otherwise the game-over screen, and records a screen view.
 */
using UnityEngine;

public class GameOver : GameState
{
    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void Init()
    {
        base.Init();
        // Init runs from the base OnEnter, so this screen choice is made once per push.
        if (Singleton<Player>.Instance.IsCompletedLevel())
        {
            Singleton<UIManager>.Instance.HideAndPushScreen("LevelCompleted");
        }
        else
        {
            Singleton<UIManager>.Instance.HideAndPushScreen("GameOver");
        }

        Singleton<FBAnalytics>.Instance.TrackScreen("GameOver", "GameOver");
    }

    public override void Cleanup()
    {
        base.Cleanup();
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
