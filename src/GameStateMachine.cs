/*
 * Stack of game states in which only the top state ticks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStateMachine
{
    public Stack<GameState> states;

    public GameStateMachine()
    {
        states = new Stack<GameState>();
    }

    /// <summary>
    /// Replaces the top state, exiting the old one before entering the new one: from [Menu],
    /// changing to GamePlay leaves [GamePlay].
    /// </summary>
    public void ChangeState(GameState state)
    {
        if (states.Count > 0)
        {
            states.Peek().OnExit();

            states.Pop();
        }

        state.Owner = this;
        states.Push(state);
        state.OnEnter();
    }

    /// <summary>
    /// Pauses the current top but keeps it on the stack: [GamePlay] plus GameOver gives [GamePlay,
    /// GameOver].
    /// </summary>
    public void PushState(GameState state)
    {
        if (states.Count > 0)
        {
            states.Peek().Pause();
        }

        state.Owner = this;
        states.Push(state);
        state.OnEnter();
    }

    /// <summary>
    /// Exits the top state and resumes the one below it. The stack needs at least two states,
    /// because Peek throws on an empty stack.
    /// </summary>
    public GameState PopState()
    {
        GameState state = states.Pop();
        state.OnExit();

        states.Peek().Resume();

        return state;
    }

    public void Update(float dt)
    {
        states.Peek().Tick(dt);
    }
}
