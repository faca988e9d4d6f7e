/*
 * Base that sets a shared static Quitting flag when the application quits.
 */
using UnityEngine;

public abstract class Singleton : MonoBehaviour
{
    public static bool Quitting { get; private set; }

    private void OnApplicationQuit()
    {
        Quitting = true;
    }
}
