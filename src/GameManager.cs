/*
 * Runs the gameplay scene: it spawns the selected level's prefab, loops random background music,
 * points the camera at the last spawned minion and limits how often move sounds play. Start
 * instantiates AccountManager's selected level and subscribes to MinionsSpawner.SpawnFinish. It
 * then starts the music loop and, one second later, raises the static Init event with itself.
 * OnDestroy removes the SpawnFinish handler, because the static event holds it beyond this
 * object's life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public delegate void GmHandler(GameManager gameManager);

    public static GameManager Instance;

    public static event GmHandler Init;

    private bool _playedMoveSound;
    
    [SerializeField]
    private List<AudioClip> GameClips = new	List<AudioClip>();

    private CameraController _cameraController;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    IEnumerator Start()
    {
        _cameraController = FindObjectOfType<CameraController>();

        // Needs AccountManager to have loaded its levels and to hold a SelectedLevelId that
        // matches one of them.
        Instantiate(AccountManager.Instance.GetSelectedLevel().LevelObject, Vector3.zero, Quaternion.identity);

        MinionsSpawner.SpawnFinish += MinionsSpawnerOnSpawnFinish;

        StartCoroutine(PlayGameSounds());

        yield return new WaitForSeconds(1f);

        if (Init != null)
            Init(this);
    }

    private void MinionsSpawnerOnSpawnFinish(List<MinionBase> minions)
    {
        if (_cameraController != null)
        {
            // Targets the last minion in the list, so the list must not be empty.
            _cameraController.SetTarget(minions[minions.Count - 1].transform);
        }
    }



    IEnumerator PlayGameSounds()
    {
        while (gameObject.activeInHierarchy)
        {
            // Any clip can be picked, the same one twice in a row included, and the loop waits for
            // its full length before picking again.
            AudioClip randClip = GameClips[Random.Range(0, GameClips.Count)];
			SFXManager.Instance.ChangeBackgroundMusicTo(randClip);

            yield return new WaitForSeconds(randClip.length);
        }
    }

    public void PlayMoveSound(AudioClip clip, float volume = 0.5f, float pitch = 1)
    {
        // While a move sound is inside its 0.2 second window, further requests are dropped, not
        // queued.
        if (!_playedMoveSound)
        {
            StartCoroutine(PlayMoveSoundCoroutine(clip, volume, pitch));
        }
    }

    IEnumerator PlayMoveSoundCoroutine(AudioClip clip, float volume = 0.5f, float pitch = 1)
    {
        _playedMoveSound = true;
        SFXManager.Instance.PlaySound(clip, volume, pitch);
        yield return new WaitForSeconds(0.2f);
        _playedMoveSound = false;
    }

    void OnDestroy()
    {
        MinionsSpawner.SpawnFinish -= MinionsSpawnerOnSpawnFinish;
    }
}
