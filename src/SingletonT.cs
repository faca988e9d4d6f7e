using UnityEngine;

/// <summary>
/// Gives every manager one live instance: the one that woke last, else one found among the active
/// objects, else a new object made for it (none while the application quits).
/// </summary>
public class Singleton<T> : Singleton where T : MonoBehaviour
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
                if (m_Instance == null && !Quitting)
                {
                    m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return m_Instance;
        }
    }

    private void Awake()
    {
        m_Instance = this as T;
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }
}
