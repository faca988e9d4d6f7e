/*
 * UIManager.ShowPopup fills the three texts before pushing this screen, and OK plays the click and
 * pops it.
 */
using UnityEngine.UI;

/// <summary>
/// The notice behind UIManager.ShowPopup; its button closes it.
/// </summary>
public class UIPopup : ScalePopup
{
    public Text txtTitle;
    public Text txtMessage;
    public Text txtButton;
    public Button btnOK;

    public override void FadeIn()
    {
        base.FadeIn();
        btnOK.onClick.AddListener(BtnOK);
    }

    public override void FadeOutEnd()
    {
        base.FadeOutEnd();
        btnOK.onClick.RemoveListener(BtnOK);
    }

    private void BtnOK()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        // Pop closes the top screen, which is this popup unless another screen was pushed over it.
        Singleton<UIManager>.Instance.Pop();
    }
}
