/*
 * Drives endless 2D terrain from a shared KeypointGenerator. Custom sequences chosen at random are
 * appended ahead of the camera, and two MeshGenerators take turns drawing chunks of up to 21
 * keypoints as the camera nears the end of the drawn terrain. m_LastUsedKeypointIndex marks the
 * last drawn keypoint, and when the buffer fills, the keypoints before it are dropped by shifting
 * the rest to the front. Static helpers report which keypoint lies under a given x and the height,
 * slope and normal there.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Result of GetTerrainBelow. Fields other than position and found are filled only when found is
/// true.
/// </summary>
public struct TerrainInfo
{
    public Keypoint keypoint;
    public bool found;
    public float height;
    public Vector3 normal;
    public Vector3 direction;
    public float angle;
    public Vector3 position;
}

public class TerrainManager : Singleton<TerrainManager> 
{
    [Header("Mesh Renderer")]
    public MeshGenerator meshGenerator1;

    public MeshGenerator meshGenerator2;

	[HideInInspector]
	public Vector3 lastGenerateVertex;

	[Header("Terrain Settings")]
	public float meshHeight = 10f;

	public float colliderOffset = 0.5f;

    public Vector2 keypointOrigin;

    public float spawnTerrainAheadOffset = 5f;

    public float spawnCustomSequenceAheadOffset = 50f;

	[Header("Custom Sequence")]
	public List<CustomSequence> customSequences;

    [HideInInspector]
	public KeypointGenerator keypoints;

    [HideInInspector]
    private int m_LastUsedKeypointIndex;
	
    public int LastUsedKeypointIndex {
        get {
            return m_LastUsedKeypointIndex;
        }
        set {
            m_LastUsedKeypointIndex = value;
        }
    }

    private float m_NextSequenceInsertPosition;

    private int m_SequenceCount;

    private void Awake() {
        Debug.Log("Awake " + gameObject.name);

		keypoints = new KeypointGenerator(keypointOrigin);
		LastUsedKeypointIndex = 0;

		Initialize();
    }

    /// <summary>
    /// Returns meshGenerator1 if meshGenerator2 drew last, and meshGenerator2 otherwise. The flag
    /// on the generator not returned is cleared, and the returned one sets its own flag in
    /// DrawMesh, so the previous chunk stays on screen while the next one is built.
    /// </summary>
    public MeshGenerator GetFreeMeshGenerator() {
        if (meshGenerator2.lastMesh) {
            meshGenerator2.lastMesh = false;

            return meshGenerator1;
        }
        else {
            meshGenerator1.lastMesh = false;

            return meshGenerator2;
        }
    }

	public void Initialize()
    {
        Debug.Log("Initialize");

        //reset keypoints
        keypoints.Reset();
		// Starting at -1 makes the first chunk begin at keypoint 0.
		LastUsedKeypointIndex = -1;

        //reset sequenceCount
        m_SequenceCount = 0;

        //reset sequence insert position
        m_NextSequenceInsertPosition = keypoints.LastUsedPosition.x;

        InsertCustomSequence ();
	}

    public void ChangeMaterial(Material newMat) {
        meshGenerator1.ChangeMat (newMat);
        meshGenerator2.ChangeMat (newMat);
    }

    private void Update()
    {
        // Compaction keeps the last drawn keypoint as slot 0, so the next chunk starts at slot 1.
        // Keypoint x values are unchanged, so nothing moves in the world.
        if(LastUsedKeypointIndex > 100)
        {
            keypoints.ResetToIndex(LastUsedKeypointIndex);
            LastUsedKeypointIndex = 0;
        }

        // The next sequence goes in once the camera comes within spawnCustomSequenceAheadOffset of
        // the end of the last one.
        if (Camera.main.transform.position.x + spawnCustomSequenceAheadOffset > m_NextSequenceInsertPosition)
        {
            InsertCustomSequence();
        }

        // The next mesh is drawn once the camera comes within spawnTerrainAheadOffset of the end of
        // the last one, so the mesh under the camera stays in place.
        if (Camera.main.transform.position.x + spawnTerrainAheadOffset <= lastGenerateVertex.x)
        {
            return;
        }

        //draw new mesh
        int startIndex = m_LastUsedKeypointIndex + 1;
		// Example: with 10 last drawn and EndIndex 40, the chunk covers 11 to 31; with EndIndex
		// 25, it covers 11 to 25.
		int endIndex = startIndex + 20 < keypoints.EndIndex ? startIndex + 20 : keypoints.EndIndex;
        DrawMesh (startIndex, endIndex);
    }

    public void DrawNextMesh() {
        //draw new mesh
        int startIndex = m_LastUsedKeypointIndex + 1;
        int endIndex = startIndex + 20 < keypoints.EndIndex ? startIndex + 20 : keypoints.EndIndex;
        DrawMesh (startIndex, endIndex);
    }

    //draw mesh from startIndex to endIndex
    void DrawMesh(int startIndex, int endIndex)
    {
        Debug.Log ("DrawMesh " + startIndex + " " + endIndex);

        // Equal indices draw nothing, so a single undrawn keypoint waits until more keypoints are
        // added.
        if (startIndex >= endIndex) {
            return;
        }

        GetFreeMeshGenerator().DrawMesh(startIndex, endIndex);
		m_LastUsedKeypointIndex = endIndex;
    }

	void InsertKeypoints(ref Keypoint[] keypointList, bool spawnImmediate = false)
    {
        // When spawnImmediate is set, the previously last drawn keypoint is drawn again as the
        // first of the range.
        int oldIndex = m_LastUsedKeypointIndex;
        int newIndex = keypoints.Add(ref keypointList);
        if (!spawnImmediate)
        {
            return;
        }
        DrawMesh(oldIndex, newIndex);
    }

    public static int InKeypoint(float position)
    {
        for (int i = 0; i < Singleton<TerrainManager>.Instance.keypoints.Length; i++)
        {
            if (InKeypoint(position, Singleton<TerrainManager>.Instance.keypoints.list[i]))
            {
                return i;
            }
        }
        return -1;
    }

    public static bool InKeypoint(float position, int index)
    {
        return InKeypoint(position, Singleton<TerrainManager>.Instance.keypoints.list[index]);
    }

    public  static bool InKeypoint(float position, Keypoint keypoint)
    {
        // The span is half-open: for start 2 and end 5, position 2 is outside and position 5 is
        // inside.
        return position > keypoint.start && position <= keypoint.end;
    }

    public static Keypoint GetKeypoint(int index)
    {
        return Singleton<TerrainManager>.Instance.keypoints.list[index];
    }

    public static Keypoint GetKeypoint(float position)
    {
        Keypoint[] list = Singleton<TerrainManager>.Instance.keypoints.list;

        int length = Singleton<TerrainManager>.Instance.keypoints.Length;

        // Fallback with width 0 for when no keypoint ends beyond position. The height helpers read
        // width 0 as no terrain and return 0.
        Keypoint key = new Keypoint();

        for (int i = 0; i < length; i++)
        {
            // Takes the first keypoint whose end x lies past position. A position exactly at an
            // end therefore belongs to the next keypoint, and a position before the first start
            // gets the first keypoint.
            if (position < list[i].x)
            {
                key = list[i];
                break;
            }
        }

        return key;
    }

    public static float GetTerrainHeight(float position)
    {
        Keypoint key = GetKeypoint(position);

        if (key.width == 0)
        {
            return 0;
        }

        // Uses the same curve evaluation as the mesh builders: the distance from the keypoint's
        // start, over its full width.
        return Utilities.EaseCurve(key.shape, key.startPoint.y, key.height, position - key.start, key.width);
    }

    public static float GetTerrainHeightWithKeypoint (float position, ref Keypoint key)
    {
        key = GetKeypoint(position);

        if (key.width == 0)
        {
            return 0;
        }

        return Utilities.EaseCurve(key.shape, key.startPoint.y, key.height, position - key.start, key.width);
    }

    public static TerrainInfo GetTerrainBelow(float x)
    {
        return GetTerrainBelow(new Vector3(x, 0, 0));
    }

    public static TerrainInfo GetTerrainBelow(Vector3 point)
    {
        TerrainInfo terrain = new TerrainInfo();
        Keypoint key = new Keypoint();
        float y = GetTerrainHeightWithKeypoint(point.x, ref key);

        terrain.position = new Vector3(point.x, y, 0);

        // A height of exactly 0 is what the lookup returns when no keypoint covers x, so it is
        // read as no terrain.
        if (y != 0)
        {
            // The direction is the chord from a sample 0.1 units back up to this point.
            Vector2 prev = new Vector2(point.x - 0.1f, GetTerrainHeight(point.x - 0.1f));

            terrain.keypoint = key;
            terrain.found = true;
            // Positive when the point is above the surface.
            terrain.height = point.y - y;
            terrain.direction = ((Vector2)terrain.position - prev).normalized;
            // Crossing with -forward turns the direction 90 degrees counterclockwise: (1, 0, 0)
            // gives (0, 1, 0), which points up for flat ground.
            terrain.normal = Vector3.Cross(terrain.direction, -Vector3.forward);
            terrain.angle = Utilities.GetAngleFromVector(terrain.direction);
        }
        else
        {
            terrain.found = false;
        }

        return terrain;
    }

    /// <summary>
    /// customSequences must hold at least one sequence. The chosen sequence's own Keypoint objects
    /// are left as they are.
    /// </summary>
    private void InsertCustomSequence() {
        CustomSequence custom = customSequences[Random.Range(0, customSequences.Count)];

        // Example: EndIndex 45 plus a 6-keypoint sequence gives 51, which reaches the 50 slots, so
        // the buffer is compacted before adding.
        if (keypoints.EndIndex + custom.keypoints.Count >= keypoints.MaxKeypoint)
        {
            keypoints.ResetToIndex(LastUsedKeypointIndex);
            LastUsedKeypointIndex = 0;
        }
		
		if (m_SequenceCount > 100)
        {
            m_SequenceCount = 0;
		}

        if(custom != null)
        {
            // Copies, so a sequence that goes in again leaves its earlier keypoints where they are.
            List<Keypoint> copies = custom.keypoints.ConvertAll(key => key.Clone());
            keypoints.Add(ref copies);
        }
        
        // The next insertion happens once the camera comes within spawnCustomSequenceAheadOffset
        // of this end x.
        m_NextSequenceInsertPosition = keypoints.LastUsedPosition.x;

        m_SequenceCount++;
    }
}
