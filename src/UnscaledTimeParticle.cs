/*
 * When Time.timeScale drops below 0.01, steps the attached particle system by real frame time so
 * its effects keep playing during a pause.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{
    private float lastTime;
    private ParticleSystem ps;

    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    private void OnEnable()
    {
        lastTime = Time.realtimeSinceStartup;
    }
    void Update()
    {
        if (Time.timeScale < 0.01f)
        {
            ps.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
