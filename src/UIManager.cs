using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the stack of shown screens, found among its children by their object's name, and ticks
/// them every frame.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    public UIGameHUD gameHUD;

    protected Dictionary<string, BaseUI> _screens;
    protected List<BaseUI> _stack = new List<BaseUI>();

    protected override void OnAwake()
    {
        _screens = new Dictionary<string, BaseUI>();
        foreach (BaseUI screen in GetComponentsInChildren<BaseUI>(true))
        {
            _screens[screen.name] = screen;
        }
    }

    public void PushScreen(string name)
    {
        BaseUI screen = _screens[name];
        _stack.Add(screen);
        screen.FadeIn();
    }

    /// <summary>
    /// The top screen fades out and the named one takes its place.
    /// </summary>
    public void HideAndPushScreen(string name)
    {
        Pop();
        PushScreen(name);
    }

    public void Pop()
    {
        if (_stack.Count == 0)
        {
            return;
        }
        BaseUI top = _stack[_stack.Count - 1];
        _stack.RemoveAt(_stack.Count - 1);
        top.FadeOut();
    }

    public void ShowPopup(string title, string message, string button)
    {
        UIPopup popup = (UIPopup)_screens["Popup"];
        popup.txtTitle.text = title;
        popup.txtMessage.text = message;
        popup.txtButton.text = button;
        PushScreen("Popup");
    }

    void Update()
    {
        foreach (BaseUI screen in _stack.ToArray())
        {
            screen.Tick(Time.deltaTime);
        }
    }
}
