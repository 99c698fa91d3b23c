/*
 * Counts flower minions that reach the finish trigger and rates the level once every spawned
 * minion is gone. When MinionsSpawner raises SpawnFinish, it copies the spawned list. It removes
 * each minion reported through MinionBase.Deactivated and moves the camera to the last minion
 * still left. When the list empties, it compares the finish count with the spawned count, stores
 * the rating and raises LevelIsFinished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelFinishPoint : MonoBehaviour
{
    public enum LevelFinishRating
    {
        None,
        Bad,
        Good,
        Excellent
    };
    
    public delegate void FinishLevelHandler(LevelFinishPoint finishPoint);

    public static event FinishLevelHandler LevelIsFinished;
    
    
    
    [SerializeField]
    private int MinionsFinishLevel;

    [SerializeField]
    private LevelFinishRating LevelRating;

    private List<MinionBase> _spawnedMinions;
    private int _spawnedMinionsAmmount;
    private CameraController _cameraController;

    // Use this for initialization
	void Start ()
	{
		_cameraController = FindObjectOfType<CameraController>();
		
		if (_cameraController != null)
			_cameraController.SetTarget(transform);
	}
	

	void Awake()
	{
        // Subscribed in Awake rather than Start, so the handlers are in place before other
        // objects' Start methods run.
        MinionBase.Deactivated += MinionBaseOnDeactivated;
        MinionsSpawner.SpawnFinish += MinionsSpawnerOnSpawnFinish;
    }

    private void MinionBaseOnDeactivated(MinionBase minion)
    {
        // Depends on SpawnFinish having filled _spawnedMinions; a minion not in the list gives -1,
        // which RemoveAt rejects with an exception.
        int destroyMinionIndex =
            _spawnedMinions.FindIndex(delegate(MinionBase x) { return x.Equals(minion); });
        _spawnedMinions.RemoveAt(destroyMinionIndex);

        if (_cameraController != null)
        {
            if (_spawnedMinions.Count > 0)
                _cameraController.SetTarget(_spawnedMinions[_spawnedMinions.Count - 1].transform);
            else
            {
                // With no minions left, the camera is sent to a new empty object at the origin.
                GameObject zeroPointGo = new GameObject("ZeroPointGo");
                zeroPointGo.transform.position = Vector3.zero;
                _cameraController.SetTarget(zeroPointGo.transform);
            }
        }

        if (_spawnedMinions.Count == 0)
        {
            CalculateLevelRating();
        }
    }

    private void MinionsSpawnerOnSpawnFinish(List<MinionBase> minions)
    {
        // The count is kept apart from the list because the list shrinks as minions are
        // deactivated. The list is copied so that removals don't change the spawner's list.
        _spawnedMinionsAmmount = minions.Count;
        _spawnedMinions = new List<MinionBase>(minions);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        Debug.Log("coll:" + coll.transform.root.name);
        MinionBase minion = coll.transform.GetComponentInParent<MinionBase>();

        if (minion != null && minion.MType == MinionBase.MinionType.Flower)
        {
            Debug.Log("minion:" + minion.name);
            MinionsFinishLevel++;
            
            minion.Deactivate();
        }
    }


    void CalculateLevelRating()
    {
        // The rating is all or nothing: with 5 spawned, 5 finished gives Excellent and 4 gives
        // Bad; Good is never chosen here.
        if (MinionsFinishLevel >= _spawnedMinionsAmmount)
        {
            LevelRating = LevelFinishRating.Excellent;
        }
        else
        {
            LevelRating = LevelFinishRating.Bad;
        }

        
        if (LevelIsFinished != null)
            LevelIsFinished(this);
        
    }

    /// <summary>
    /// Returns None, or the inspector value, until CalculateLevelRating has run.
    /// </summary>
    public LevelFinishRating GetCalculatedRating()
    {
        return LevelRating;
    }



    void OnDestroy()
    {
        // Both events are static, so these handlers would otherwise stay attached after this
        // object is destroyed.
        MinionBase.Deactivated -= MinionBaseOnDeactivated;
        MinionsSpawner.SpawnFinish -= MinionsSpawnerOnSpawnFinish;

    }
}
