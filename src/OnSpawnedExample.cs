/*
 * Logs this object's name and the given pool's poolName from OnSpawned and OnDespawned, both of
 * which receive the SpawnPool as their argument.
 */
using UnityEngine;
using PathologicalGames;

public class OnSpawnedExample : MonoBehaviour
{
	void OnSpawned(SpawnPool pool)
	{
		Debug.Log(string.Format("OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.",
			name, pool.poolName));
	}

	void OnDespawned(SpawnPool pool)
	{
		Debug.Log(string.Format("OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.",
			name, pool.poolName));
	}
}
