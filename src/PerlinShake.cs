using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes its object's position with Perlin noise for a short time, then puts it back.
/// </summary>
public class PerlinShake : MonoBehaviour
{
    public float duration = 0.5f;
    public float magnitude = 0.3f;
    public float speed = 20f;

    protected Vector3 _origin;
    protected bool _shaking;

    public void PlayShake()
    {
        if (_shaking)
        {
            return;
        }
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        _shaking = true;
        _origin = transform.position;
        float elapsed = 0f;
        float seed = Random.Range(0f, 100f);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // The shake fades out linearly over its duration.
            float damper = 1f - Mathf.Clamp01(elapsed / duration);
            float x = (Mathf.PerlinNoise(seed + elapsed * speed, 0f) * 2f - 1f) * magnitude * damper;
            float y = (Mathf.PerlinNoise(0f, seed + elapsed * speed) * 2f - 1f) * magnitude * damper;
            transform.position = _origin + new Vector3(x, y, 0f);
            yield return null;
        }

        transform.position = _origin;
        _shaking = false;
    }
}
