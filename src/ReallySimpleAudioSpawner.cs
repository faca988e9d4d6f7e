/*
 * Uses the SpawnPool on the same GameObject to spawn the audio prefab at this transform every
 * spawnInterval seconds. Each spawned clip gets a random pitch from 0.7 to 1.4. When musicPrefab
 * is set, a second coroutine runs once through a fixed sequence.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;


public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public float spawnInterval = 2;
	public AudioSource prefab;
	public AudioSource musicPrefab;
	
	SpawnPool pool;

	// Use this for initialization
	void Start () {
		pool = GetComponent<SpawnPool>();
		StartCoroutine(Spawner());
		if (musicPrefab != null)
		{
			StartCoroutine(MusicSpawner());
		}
	}

	IEnumerator MusicSpawner()
	{
		// The first music spawn is despawned after two seconds, while the later two are only
		// stopped and are never despawned.
		var music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		pool.Despawn(music.transform);

		yield return new WaitForSeconds(1f);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		music.Stop();

		yield return new WaitForSeconds(1f);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		music.Stop();
	}

	IEnumerator Spawner()
	{
		while (true)
		{
			AudioSource clip = pool.Spawn(prefab, transform.position, transform.rotation);
			clip.pitch = UnityEngine.Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}


}
