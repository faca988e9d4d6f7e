/*
 * Removes its object after timeToLive seconds or, when IsHideOutOfCamera is set, once it leaves
 * the main camera's view. Removal destroys the object if IsDestroy is set, otherwise despawns it
 * into the pool named by Constant.POOL_OBJECTS, or only deactivates it when usingPool is false.
 * The countdown restarts from timeToLive on each enable and on ResetTime, so pooled objects get a
 * fresh lifetime each time they are reused.
 */
using PathologicalGames;
using UnityEngine;

public class TimeToLive : MonoBehaviour
{
    public float timeToLive = 5f;
    public bool usingPool = true;
    [HideInInspector]
    public float realTime;
    public bool IsDestroy;
    public bool IsHideOutOfCamera;
    public bool IsExplosion;
    public bool IsItem;

    void OnEnable()
    {
        realTime = timeToLive;
    }

    bool IsOutsideCamera()
    {
        // In screen pixels, so it is compared against Screen.width and Screen.height.
        Vector2 screenPosition = Camera.main.WorldToScreenPoint(this.transform.position);
        if (IsItem)
        {
            // Items count as outside only below, left or right of the screen, so they may rise
            // above the top edge and stay.
            if (screenPosition.y < 0 || screenPosition.x < 0 || screenPosition.x > Screen.width)
            {
                return true;
            }
        }
        else if (screenPosition.y > Screen.height || screenPosition.y < 0 || screenPosition.x < 0 || screenPosition.x > Screen.width)
        {
            return true;
        }

        return false;
    }

    void Update()
    {
        if (IsHideOutOfCamera && IsOutsideCamera())
        {
            if (IsDestroy)
            {
                Destroy(gameObject);
                return;
            }
            else if (usingPool)
            {
                PoolManager.Pools[Constant.POOL_OBJECTS].Despawn(this.transform);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        realTime -= Time.deltaTime;
        if (realTime <= 0)
        {
            realTime = timeToLive;
            if (IsDestroy)
            {
                Destroy(gameObject);
            }
            else if (usingPool)
            {
                PoolManager.Pools[Constant.POOL_OBJECTS].Despawn(this.transform);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void ResetTime()
    {
        realTime = timeToLive;
    }
}
