/*
 * Captures the screen size and the instance from Singleton<Player>.Instance once, on Awake.
 */
using UnityEngine;

public class PlayerDebug : MonoBehaviour
{
    public GUIStyle gUIStyle;

    private Player m_Player;
    float scrW;
    float scrH;

    void Awake()
    {
        scrW = Screen.width;
        scrH = Screen.height;
        m_Player = Singleton<Player>.Instance;
    }
}
