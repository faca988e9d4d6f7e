/*
 * Repeatedly instantiates a SpawnPool prefab and destroys pools through PoolManager every two
 * seconds, alternating between destroying one pool by its poolName and destroying all pools.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class DeleteAndCreateInSameFrame : MonoBehaviour {
	
	public SpawnPool poolPrefab;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DoIt());
	}

	IEnumerator DoIt()
	{
		while (true)
		{
			var pool = Instantiate(poolPrefab);
			yield return new WaitForSeconds(2);

			PoolManager.Pools.Destroy(pool.poolName);

			pool = Instantiate(poolPrefab);
			yield return new WaitForSeconds(2);

			PoolManager.Pools.DestroyAll();
		}

	}

}
