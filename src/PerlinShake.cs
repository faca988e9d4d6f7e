using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes its object's position with Perlin noise for a short time, by an offset that is taken
/// away again, so that whatever else moves the object meanwhile keeps its say.
/// </summary>
public class PerlinShake : MonoBehaviour
{
    public float duration = 0.5f;
    public float magnitude = 0.3f;
    public float speed = 20f;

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
        Vector3 offset = Vector3.zero;
        float elapsed = 0f;
        float seed = Random.Range(0f, 100f);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // The shake fades out linearly over its duration.
            float damper = 1f - Mathf.Clamp01(elapsed / duration);
            float x = (Mathf.PerlinNoise(seed + elapsed * speed, 0f) * 2f - 1f) * magnitude * damper;
            float y = (Mathf.PerlinNoise(0f, seed + elapsed * speed) * 2f - 1f) * magnitude * damper;
            Vector3 next = new Vector3(x, y, 0f);
            transform.position = transform.position - offset + next;
            offset = next;
            Vector3 shaken = transform.position;
            yield return null;
            if (transform.position != shaken)
            {
                // Put elsewhere by another mover, which took the offset away with it.
                offset = Vector3.zero;
            }
        }

        transform.position = transform.position - offset;
        _shaking = false;
    }
}
