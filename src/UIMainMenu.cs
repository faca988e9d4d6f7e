using UnityEngine.UI;

/// <summary>
/// Main menu: Play leaves the menu and starts a run.
/// </summary>
public class UIMainMenu : BaseUI
{
    public Button btnPlay;

    public override void FadeIn()
    {
        base.FadeIn();
        btnPlay.onClick.AddListener(BtnPlay);
    }

    public override void FadeOutEnd()
    {
        base.FadeOutEnd();
        btnPlay.onClick.RemoveListener(BtnPlay);
    }

    private void BtnPlay()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        Singleton<UIManager>.Instance.Pop();
        Singleton<GameManager>.Instance.PushGamePlay();
    }
}
