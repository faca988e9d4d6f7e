/*
 * Spawns the particle prefab at this transform's position and rotation every spawnInterval
 * seconds, forever. The pool is looked up by poolName on every spawn, not cached.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;


public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public float spawnInterval = 1;
	public ParticleSystem prefab;
	
	void Start()
	{
		StartCoroutine(ParticleSpawner());
	}
	
	IEnumerator ParticleSpawner()
	{
		while (true)
		{
			PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
	
}
