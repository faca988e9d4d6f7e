/*
 * Builds each level's track by stitching chunk layouts end to end: the start chunk, then a
 * shuffled mix drawn from four difficulty pools in the counts the level data gives, then the end
 * chunk. Each chunk's bezier points are appended to the shared points array, shifted up by the
 * running _mapHeight, and its obstacles and coins are spawned with the same offset. After that,
 * the gate is placed below the top, the four bezier meshes are filled from the points and drawn,
 * and the spinners listed in the level data are spawned.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChunkManager : Singleton<ChunkManager>
{
    [Header("Components")]
    public BezierMesh meshMaskL;
    public BezierMesh meshMaskR;

    public BezierMesh meshBorderL;
    public BezierMesh meshBorderR;

    public Transform gate;

    [Header("Gate")]
    public float gateMarginY = 4f;

    [Space(1f)]
    [Header("Custom Chunks")]
    public CustomChunk chunkStart;
    public CustomChunk chunkEnd;

    public List<CustomChunk> superEasyChunks;
    public List<CustomChunk> easyChunks;
    public List<CustomChunk> mediumChunks;
    public List<CustomChunk> hardChunks;

    [HideInInspector] public Vector3[] points;
    [HideInInspector] public BezierControlPointMode[] modes;

    /// <summary>
    /// _pointCount is how many slots of points are filled; _mapHeight is the summed height of the
    /// chunks inserted so far and serves as the y offset for the next chunk.
    /// </summary>
    protected int _pointCount;
    protected float _mapHeight;
    protected List<CustomChunk> _levelChunks;

    public float GatePosY
    {
        get { return gate.position.y; }
    }

    /// <summary>
    /// Track length up to the gate: _mapHeight 100 with gateMarginY 4 gives 96, the length
    /// PlayerStats divides by.
    /// </summary>
    public float MapHeight
    {
        get { return _mapHeight - gateMarginY; }
    }

    void Start ()
	{

	}

    public void InitLevel()
    {
        int level = Singleton<Profile>.Instance.Level;
        LevelData levelData = Singleton<DataManager>.Instance.GetLevelData(level);

        Debug.Log("Level: " + level);
        Debug.Log("LevelData: " + levelData);

        _pointCount = 0;
        _mapHeight = 0f;
        // All chunks of one level together must supply at most 300 points, since InsertChunk
        // writes into this array by index.
        points = new Vector3[300];
        modes = new BezierControlPointMode[100];

        InsertFirstChunk();
        ShuffeLevel();
        for (int i=0; i<_levelChunks.Count; i++)
        {
            InsertChunk(_levelChunks[i]);
        }
        InsertChunk(chunkEnd);
        InsertGate();
        Draw();

        SpawnSpinner(levelData);
    }

    void SpawnSpinner(LevelData levelData)
    {
        foreach (SpinnerData spinnerData in levelData.spinnerDatas)
        {
            // Spinners sit at x 0 and at an absolute y taken from the level data, without any
            // chunk offset.
            Vector3 spinnerPos = new Vector3(0f, spinnerData.posY, 0f);
            Transform spinnerTrans = ObjectFactory.Spawn(Constant.OBJ_SPINNER, spinnerPos, Quaternion.identity);

            spinnerTrans.GetComponent<Spinner>().TargetZ = spinnerData.rotationZ;
            spinnerTrans.GetComponent<Spinner>().Init(spinnerPos);
        }
    }

    /// <summary>
    /// Each pool must hold at least as many chunks as the level asks for from it. After a pool is
    /// shuffled its first N entries are taken, so a chunk repeats within a level only if a pool
    /// lists it twice.
    /// </summary>
    void ShuffeLevel()
    {
        _levelChunks = new List<CustomChunk>();

        int level = Singleton<Profile>.Instance.Level;
        LevelData data = Singleton<DataManager>.Instance.GetLevelData(level);

        Shuffe(superEasyChunks);
        Shuffe(easyChunks);
        Shuffe(mediumChunks);
        Shuffe(hardChunks);

        for (int i=0; i<data.superEasy; i++)
        {
            _levelChunks.Add(superEasyChunks[i]);
        }
        for (int i = 0; i < data.easy; i++)
        {
            _levelChunks.Add(easyChunks[i]);
        }
        for (int i = 0; i < data.medium; i++)
        {
            _levelChunks.Add(mediumChunks[i]);
        }
        for (int i = 0; i < data.hard; i++)
        {
            _levelChunks.Add(hardChunks[i]);
        }

        // The final shuffle mixes the difficulties, so chunks come in random order rather than
        // grouped from easy to hard.
        Shuffe(_levelChunks);
    }

    /// <summary>
    /// In-place Fisher–Yates shuffle: each position i swaps with a random index in [i, Count),
    /// because Random.Range's int overload excludes the max. Swapping an entry with itself is
    /// allowed.
    /// </summary>
    void Shuffe(List<CustomChunk> chunks)
    {
        for (int i = 0; i < chunks.Count; i++)
        {
            CustomChunk chunk = chunks[i];

            int randomIndex = Random.Range(i, chunks.Count);

            chunks[i] = chunks[randomIndex];
            chunks[randomIndex] = chunk;
        }
    }

    void InsertGate()
    {
        // The gate sits gateMarginY below the top of the last chunk, the same height MapHeight
        // reports.
        gate.position = new Vector3(0f, _mapHeight - gateMarginY, 0f);
    }

    void InsertFirstChunk()
    {
        InsertChunk(chunkStart);
    }

    /// <summary>
    /// Chunk points are local to the chunk, and adding _mapHeight lifts them onto the track. Every
    /// chunk after the first skips its point 0, where it joins the previous chunk's last point: a
    /// 4-point start chunk followed by a 4-point chunk yields 7 points.
    /// </summary>
    void InsertChunk(CustomChunk customChunk)
    {
        int start = 0;

        if (_pointCount > 0)
        {
            start = 1;
        }

        for (int i=start; i<customChunk.PointCount; i++)
        {
            points[_pointCount] = customChunk.bezierMeshData.points[i];
            points[_pointCount] += Vector3.up * _mapHeight;

            _pointCount++;
        }

        for (int i=0; i<customChunk.obstacleDatas.Count; i++)
        {
            ObstacleData data = customChunk.obstacleDatas[i];
            SpawnObstacle(data);
        }

        for (int i = 0; i < customChunk.itemDatas.Count; i++)
        {
            EntityData data = customChunk.itemDatas[i];
            SpawnCoin(data);
        }

        // Height grows only after spawning, so this chunk's obstacles and coins use the same
        // offset as its points.
        _mapHeight += customChunk.ChunkHeight;
    }

    /// <summary>
    /// Picks one chunk from easyChunks uniformly at random and appends it to the track.
    /// </summary>
    void InsertRandomChunk()
    {
        CustomChunk chunk = easyChunks[Random.Range(0, easyChunks.Count)];
        InsertChunk(chunk);
    }

    void SpawnCoin(EntityData entityData)
    {
        Coin coin = ObjectFactory.SpawnCoin(Constant.OBJ_COIN);

        // Entity positions are chunk-local, so the current _mapHeight lifts them to the chunk's
        // place on the track.
        coin.transform.position = entityData.position + Vector3.up * _mapHeight;
        coin.transform.rotation = entityData.rotation;

        coin.Init(entityData.position + Vector3.up * _mapHeight);
    }

    void SpawnObstacle(ObstacleData obstacleData)
    {
        // The pool entry name is the obstacle type's enum name, so each ObstacleType value needs a
        // pool prefab with exactly that name.
        Obstacle obstacle = ObjectFactory.SpawnObstacle(obstacleData.obstacleType.ToString());
        obstacle.transform.position = obstacleData.position + Vector3.up * _mapHeight;
        obstacle.transform.rotation = obstacleData.rotation;

        // Init runs after positioning because Obstacle.Init records the current localPosition as
        // its start position.
        obstacle.Init(obstacleData);

        Singleton<ObjectManager>.Instance.AddObstacle(obstacle);
    }

    void Draw()
    {
        // All four meshes take the same points. The R pair is inverted after SetData and before
        // Draw, so the inversion applies to the data that gets drawn.
        meshMaskL.SetData(points, _pointCount);
        meshBorderL.SetData(points, _pointCount);

        meshMaskR.SetData(points, _pointCount);
        meshBorderR.SetData(points, _pointCount);

        meshBorderR.Inverse();
        meshMaskR.Inverse();

        meshMaskL.Draw();
        meshBorderL.Draw();

        meshMaskR.Draw();
        meshBorderR.Draw();
    }
}
