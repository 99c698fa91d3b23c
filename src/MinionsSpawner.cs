/*
 * Spawns the level's minions once GameManager raises Init. For each configured item it takes that
 * many free objects from the pool by id, places them at spawn points in turn, activates them and
 * records them, pausing SpawnDelay between attempts. When every item is done it raises the static
 * SpawnFinish event with the list, which is what starts worker minions moving. On Start the first
 * item's count is overwritten with the selected level's minion amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 1591

public class MinionsSpawner : MonoBehaviour
{
    [System.Serializable]
    public class SpawnMinionItem
    {
        public string MinionId;
        public int MinionCounts = 1;
    }

    public delegate void SpawnerHandler(List<MinionBase> minions);
    
    public static event SpawnerHandler SpawnFinish;

    [SerializeField] private SpawnMinionItem[] Minions;
    [SerializeField] private Transform[] SpawnPoints;
    [SerializeField] private List<MinionBase> SpawnedMinions = new List<MinionBase>();
    [SerializeField] private float SpawnDelay = 0.5f;
    CameraController _cameraController;

    void Start()
    {
        _cameraController = Camera.main.GetComponent<CameraController>();
        Minions[0].MinionCounts = (AccountManager.Instance.GetSelectedLevel().SpawnedMinionsAmmount);
        GameManager.Init += GameManagerOnInit;
    }

    private void GameManagerOnInit(GameManager gameManager)
    {
        Debug.Log("Init: GM");
        StartCoroutine(SpawnMinions());
    }

    IEnumerator SpawnMinions()
    {
        var pointIndex = 0;
        foreach (var minionItem in Minions)
        {
            for (var i = 0; i < minionItem.MinionCounts; i++)
            {
                var freeMinion = PoolManager.Instance.GetFreePoolItem<MinionBase>(minionItem.MinionId);
                if (freeMinion != null)
                {
                    // The index advances before use, so the first minion goes to SpawnPoints[1],
                    // not [0]; with 3 points the order is 1, 2, 0, 1.
                    pointIndex++;
                    if (pointIndex >= SpawnPoints.Length)
                    {
                        pointIndex = 0;
                    }
                    freeMinion.transform.position = SpawnPoints[pointIndex].position;
                    freeMinion.gameObject.SetActive(true);
                    SpawnedMinions.Add(freeMinion);
                    Debug.Log("Spawn: " + freeMinion.name);
                }
                // The delay also runs when the pool has no free object, so a failed attempt still
                // uses up its time slot.
                yield return new WaitForSeconds(SpawnDelay);
            }
        }
        if (SpawnFinish != null)
        {
            SpawnFinish(this.SpawnedMinions);
        }
    }

    private void OnDestroy()
    {
        GameManager.Init -= GameManagerOnInit;
    }
}
