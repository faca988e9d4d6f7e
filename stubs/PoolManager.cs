// Stand-in for PoolManager (PathologicalGames), an asset-store pooling package: named pools that
// reuse despawned instances and tell them OnSpawned / OnDespawned.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        public delegate void OnCreatedDelegate(SpawnPool pool);

        private readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();
        private readonly Dictionary<string, OnCreatedDelegate> m_OnCreated = new Dictionary<string, OnCreatedDelegate>();

        public SpawnPool this[string poolName]
        {
            get { return m_Pools[poolName]; }
        }

        public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
        {
            m_OnCreated.TryGetValue(poolName, out OnCreatedDelegate current);
            m_OnCreated[poolName] = current + createdDelegate;
        }

        public bool Destroy(string poolName)
        {
            if (!m_Pools.TryGetValue(poolName, out SpawnPool pool))
            {
                return false;
            }
            m_Pools.Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }

        public void DestroyAll()
        {
            foreach (SpawnPool pool in new List<SpawnPool>(m_Pools.Values))
            {
                Object.Destroy(pool.gameObject);
            }
            m_Pools.Clear();
        }

        internal void Add(SpawnPool pool)
        {
            m_Pools[pool.poolName] = pool;
            if (m_OnCreated.TryGetValue(pool.poolName, out OnCreatedDelegate createdDelegate) && createdDelegate != null)
            {
                createdDelegate(pool);
            }
        }

        /// <summary>
        /// Unregisters only this pool: a same-named pool made since stays.
        /// </summary>
        internal void Remove(SpawnPool pool)
        {
            if (m_Pools.TryGetValue(pool.poolName, out SpawnPool current) && current == pool)
            {
                m_Pools.Remove(pool.poolName);
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public List<Transform> prefabs = new List<Transform>();

        private readonly List<Transform> m_Spawned = new List<Transform>();
        private readonly Dictionary<Transform, Transform> m_PrefabOf = new Dictionary<Transform, Transform>();
        private readonly Dictionary<Transform, List<Transform>> m_Despawned = new Dictionary<Transform, List<Transform>>();

        void Awake()
        {
            if (poolName == "")
            {
                poolName = gameObject.name.Replace("(Clone)", "");
            }
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(string prefabName)
        {
            Transform prefab = prefabs.Find(p => p.name == prefabName);
            return SpawnInstance(prefab, prefab.position, prefab.rotation);
        }

        public T Spawn<T>(T prefab) where T : Component
        {
            return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
        }

        public T Spawn<T>(T prefab, Vector3 pos, Quaternion rot) where T : Component
        {
            return SpawnInstance(prefab.transform, pos, rot).GetComponent<T>();
        }

        /// <summary>
        /// Reuses a despawned instance of the prefab when there is one, else makes a new one.
        /// </summary>
        private Transform SpawnInstance(Transform prefab, Vector3 pos, Quaternion rot)
        {
            if (!m_Despawned.TryGetValue(prefab, out List<Transform> despawned))
            {
                despawned = m_Despawned[prefab] = new List<Transform>();
            }

            Transform instance;
            if (despawned.Count > 0)
            {
                instance = despawned[despawned.Count - 1];
                despawned.RemoveAt(despawned.Count - 1);
                instance.position = pos;
                instance.rotation = rot;
                instance.gameObject.SetActive(true);
            }
            else
            {
                instance = Instantiate(prefab, pos, rot);
                // Numbers count every instance the pool made, across all its prefabs, so a second
                // prefab's first instance can end in 002. PoolManager numbers each prefab's
                // instances on their own, from 001.
                instance.name = prefab.name + (m_PrefabOf.Count + 1).ToString("000");
                instance.parent = transform;
                m_PrefabOf[instance] = prefab;
            }

            m_Spawned.Add(instance);
            instance.gameObject.SendMessage("OnSpawned", this);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            if (!m_Spawned.Remove(instance))
            {
                Debug.LogWarning(poolName + " has not spawned " + instance.name);
                return;
            }
            m_Despawned[m_PrefabOf[instance]].Add(instance);
            instance.gameObject.SendMessage("OnDespawned", this);
            instance.gameObject.SetActive(false);
        }

        public void Despawn(Transform instance, float seconds)
        {
            StartCoroutine(DespawnLater(instance, seconds));
        }

        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(instance);
        }

        public void DespawnAll()
        {
            foreach (Transform instance in m_Spawned.ToArray())
            {
                Despawn(instance);
            }
        }
    }
}
