/*
 * Owns the game state machine and the three state objects. It starts in the main menu with looping
 * music and passes each frame's deltaTime to the top state. Switching to gameplay or the menu
 * replaces the top state, while game over is pushed on top of gameplay so that popping returns to
 * it.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>, ITick
{
    protected GameStateMachine _stateMachine;
    protected GamePlay _gamePlay;
    protected MainMenu _mainMenu;
    protected GameOver _gameOver;

    void Start()
    {
        _stateMachine = new GameStateMachine();

        _gamePlay = new GamePlay();
        _mainMenu = new MainMenu();
        _gameOver = new GameOver();

        _stateMachine.ChangeState(_mainMenu);
        Singleton<SoundManager>.Instance.PlayMusic(MusicType.Music, loop: true);
    }

    public void PushGamePlay()
    {
        Singleton<Profile>.Instance.GamePlayCount++;
        _stateMachine.ChangeState(_gamePlay);
    }

    public void PushMainMenu()
    {
        _stateMachine.ChangeState(_mainMenu);
    }

    public void PushGameOver()
    {
        _stateMachine.PushState(_gameOver);
    }

    public void PopState()
    {
        _stateMachine.PopState().Resume();
    }

    void Update()
    {
        _stateMachine.Update(Time.deltaTime);
    }

    void FixedUpdate()
    {
    }

    private void OnGUI()
    {
    }

    public void Tick(float dt)
    {
    }
}
