/*
 * Shows a cloud that drifts right at a slightly randomized speed for a set time after Activate is
 * called, then hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameCloudItem: MonoBehaviour
{
    Transform _transform;

    [SerializeField]
    float MoveDefaultSpeed = 1.5f;
    [SerializeField]
    float MoveTime = 10;

    void Start()
    {
        _transform = transform;
    }

    public void Activate()
    {
        gameObject.SetActive(true);

        StartCoroutine(MoveCoroutine());
    }

    IEnumerator MoveCoroutine()
    {
        // With the default 1.5, speed falls between 2 and 2.5 units per second.
        var moveRandSpeed = MoveDefaultSpeed + Random.Range(0.5f, 1);
        var moveTargetTime = MoveTime;
        // Set here because the coroutine's first step runs before Start.
        _transform = transform;
        // Ends early if the object is deactivated elsewhere.
        while (gameObject.activeInHierarchy && moveTargetTime > 0)
        {
            _transform.Translate(Vector2.right * moveRandSpeed * Time.deltaTime);
            moveTargetTime -= Time.deltaTime;
            yield return null;
        }

        gameObject.SetActive(false);
        yield break;
    }
}
