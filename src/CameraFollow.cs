/*
 * Keeps the camera following the player vertically, offset by offsetY, with x pinned to zero
 * during play. SetMainMenuPos sets a fixed menu pose, and ResetPosition snaps the camera onto the
 * player.
 */
using UnityEngine;

public class CameraFollow : Singleton<CameraFollow>, ITick
{
    public Player player;
    public float offsetY = 1f;
    
    [Header("MainMenu position")]
    public float mainMenuPosY;
 
    protected float _refY;

    public void ResetPosition()
    {
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y + offsetY, transform.position.z);
    }

    public void SetMainMenuPos()
    {
        transform.position = new Vector3(0f, mainMenuPosY, transform.position.z);
        transform.rotation = Quaternion.identity;
    }

    public void Tick(float dt)
    {
        // Once the camera is within 4 units below the gate it stops moving, so the view does not
        // scroll past the level's end.
        if (transform.position.y > Singleton<ChunkManager>.Instance.GatePosY - 4f)
        {
            return;
        }

        // _refY carries SmoothDamp's velocity between calls, and dt is passed as the smoothing
        // time.
        float posY = Mathf.SmoothDamp(transform.position.y, player.transform.position.y + offsetY, ref _refY, dt);

        transform.position = new Vector3(0f, posY, transform.position.z);
    }
}
