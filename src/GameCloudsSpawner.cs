/*
 * Spawns clouds from the pool at random spawn points on a repeating timer. A coroutine started in
 * Start waits about SpawnDefaultDelay seconds. It then takes a free pooled item for a random cloud
 * id, places it at a random point and activates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCloudsSpawner : MonoBehaviour
{
	[SerializeField]
	private string[] CloudsIds;

	[SerializeField]
	private Transform[] SpawnPoints;

	[SerializeField]
	private bool CanSpawn = true;

	[SerializeField]
	private float			SpawnDefaultDelay = 2;


	
	// Use this for initialization
	void Start () {
		StartCoroutine(SpawnCloudsCoroutine());
	}

	IEnumerator SpawnCloudsCoroutine()
	{
		// CanSpawn is checked only before each wait, so clearing it stops the loop after at most
		// one more spawn.
		while (CanSpawn)
		{
			// With the default of 2, each wait lasts between 1.5 and 2.5 seconds.
			yield return  new WaitForSeconds(SpawnDefaultDelay + Random.Range(-0.5f, 0.5f));
			SpawnRandomCloud();
		}
	}


	void SpawnRandomCloud()
	{
		string randCloudId = CloudsIds[Random.Range(0, CloudsIds.Length)];

		GameCloudItem freePoolItem = PoolManager.Instance.GetFreePoolItem<GameCloudItem>(randCloudId);
		// When the pool gives nothing, this tick is skipped and the loop carries on.
		if (freePoolItem == null)
		{
			return;
		}

		freePoolItem.transform.position = SpawnPoints[Random.Range(0, SpawnPoints.Length)].position;
		freePoolItem.Activate();
	}
}
