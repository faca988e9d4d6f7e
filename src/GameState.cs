/*
 * Base class for game states. OnEnter resets the sub-state to FadeIn and then calls Init, OnExit
 * calls Cleanup, and subclasses override these hooks along with Pause, Resume and Tick.
 */
using UnityEngine;

public class GameState
{
    public enum SubState
    {
        FadeIn,
        Stay,
        FadeOut
    }
    protected SubState _subState;

    /// <summary>
    /// The machine sets Owner when it pushes the state; ChangeState(state) needs Owner to be
    /// non-null.
    /// </summary>
    public GameStateMachine Owner { get; set; }
    protected bool _isPaused;

    public virtual void Init()
    {
    }

    public virtual void Cleanup()
    {
    }

    public virtual void Pause()
    {
    }

    public virtual void Resume()
    {
    }

    public void ChangeState(GameStateMachine game, GameState state)
    {
        game.ChangeState(state);
    }

    public void ChangeState(GameState state)
    {
        Owner.ChangeState(state);
    }

    public virtual void OnEnter()
    {
        _subState = SubState.FadeIn;
        Init();
    }

    public virtual void OnExit()
    {
        Cleanup();
    }

    public virtual void Tick(float dt)
    {
    }
}
