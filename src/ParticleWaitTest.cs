/*
 * Looks up a named pool once, then loops forever, spawning the particle prefab at the prefab's own
 * position and rotation. Each round waits spawnInterval, then spawns an emitter and waits until it
 * stops.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleWaitTest : MonoBehaviour {
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;

	public float spawnInterval = 0.25f;
	
	// Use this for initialization
	IEnumerator Start () {
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];

		ParticleSystem prefab = particleSystemPrefab;
		Vector3 prefabPos = particleSystemPrefab.transform.position;
		Quaternion prefabRot = particleSystemPrefab.transform.rotation;

		while (true)
		{
			yield return new WaitForSeconds(spawnInterval);

			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// IsAlive(true) also checks child particle systems, and it is polled only every three
			// seconds.
			while (emitter.IsAlive(true))
			{
				yield return new WaitForSeconds(3);
			}

			ParticleSystem p = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// The second spawn is scheduled to despawn after two seconds, while the third spawn
			// below is left active.
			particlesPool.Despawn(p.transform, 2f);
			yield return new WaitForSeconds(2);

			particlesPool.Spawn(prefab, prefabPos, prefabRot);

		}

	}

}
