using UnityEngine;

/// <summary>
/// The ball's trail: its TrailRenderer emits only while the trail is active.
/// </summary>
[RequireComponent(typeof(TrailRenderer))]
public class Trail : MonoBehaviour
{
    public bool active;

    protected TrailRenderer _trailRenderer;

    protected TrailRenderer TrailRenderer
    {
        get
        {
            if (_trailRenderer == null)
            {
                _trailRenderer = GetComponent<TrailRenderer>();
            }
            return _trailRenderer;
        }
    }

    public void Active()
    {
        active = true;
        TrailRenderer.Clear();
        TrailRenderer.emitting = true;
    }

    public void Deactive()
    {
        active = false;
        TrailRenderer.emitting = false;
    }

    /// <summary>
    /// The trail fades out from the given colour to the same colour at zero alpha.
    /// </summary>
    public void SetColor(Color color)
    {
        TrailRenderer.startColor = color;
        TrailRenderer.endColor = new Color(color.r, color.g, color.b, 0f);
    }

    public void SetSortingOrder(int order)
    {
        TrailRenderer.sortingOrder = order;
    }
}
