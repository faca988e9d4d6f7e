/*
 * Static helpers over the single PoolManager pool named by Constant.POOL_OBJECTS. They spawn by
 * prefab name, optionally set position and rotation, and despawn single transforms or the whole
 * pool.
 */
using UnityEngine;
using PathologicalGames;

public class ObjectFactory
{
    public static Coin SpawnCoin(string name)
    {
        // GetComponent returns null if the spawned prefab has no Coin, so the name must refer to a
        // coin prefab.
        return PoolManager.Pools[Constant.POOL_OBJECTS].Spawn(name).GetComponent<Coin>();
    }

    public static Obstacle SpawnObstacle(string name)
    {
        return PoolManager.Pools[Constant.POOL_OBJECTS].Spawn(name).GetComponent<Obstacle>();
    }

    public static Obstacle SpawnObstacle(string name, Vector3 pos, Quaternion rotation)
    {
        Obstacle obs = PoolManager.Pools[Constant.POOL_OBJECTS].Spawn(name).GetComponent<Obstacle>();
        obs.transform.position = pos;
        obs.transform.rotation = rotation;
        return obs;
    }

    public static void Despawn(Transform trans)
    {
        PoolManager.Pools[Constant.POOL_OBJECTS].Despawn(trans);
    }

    public static void DespawnAll()
    {
        // Despawns everything spawned from this pool, which includes every obstacle, coin, spinner
        // and effect created through these helpers.
        PoolManager.Pools[Constant.POOL_OBJECTS].DespawnAll();
    }

    public static Transform Spawn(string name, Vector3 pos, Quaternion rotation)
    {
        Transform trans = PoolManager.Pools[Constant.POOL_OBJECTS].Spawn(name);
        trans.position = pos;
        trans.rotation = rotation;
        return trans;
    }
}
