/*
 * Draws editor gizmos for one chunk. The first box is 6 units wide and spans ChunkHeight up from
 * the transform. The red box is 11 units tall and has the main camera's aspect ratio.
 */
using UnityEngine;

public class Chunk : MonoBehaviour
{
    public CustomChunk customChunk;

    private void OnDrawGizmos()
    {
        Vector3 boundsChunkPos = transform.position + customChunk.ChunkHeight / 2f * Vector3.up;
        Vector2 boundsChunkSize = new Vector2(6f, customChunk.ChunkHeight);
        DebugExtension.DrawBounds(new Bounds(boundsChunkPos, boundsChunkSize));

        Vector3 boundsPos = transform.position + 5.5f * Vector3.up;
        // The width is aspect times 11, so the box has the same width-to-height ratio as the
        // camera.
        Vector2 boundsSize = new Vector2(Camera.main.aspect * 5.5f * 2f, 11f);
        DebugExtension.DrawBounds(new Bounds(boundsPos, boundsSize), color: Color.red);
    }
}
