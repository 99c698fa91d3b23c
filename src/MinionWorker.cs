/*
 * The basic minion kind. It starts walking right when the spawner reports that spawning has
 * finished. A click while it is grounded, not over UI and not already jumping makes it jump with
 * an impulse of 5 and play a sound. The inJump flag stays set for one second to block repeated
 * jumps, and it is cleared on disable so a minion reused from the pool can jump again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class MinionWorker : MinionBase
{
    [SerializeField] private float JumpHeight = 0.5f;
    [SerializeField] private float JumpSpeed = 2f;
    private bool inJump;

    public override void Init()
    {
        base.Init();
        // Removed in OnDestroy, which also runs the base's removal.
        MinionsSpawner.SpawnFinish += MinionsSpawnerOnSpawnFinish;
    }

    private void MinionsSpawnerOnSpawnFinish(System.Collections.Generic.List<MinionBase> minions)
    {
        StartMove();
    }

    protected override IEnumerator MoveCoroutine()
    {
        while (gameObject.activeInHierarchy)
        {
            if (_grounded)
            {
                _rigidbody2D.velocity = new Vector2(1*MoveSpeed, _rigidbody2D.velocity.y);
            }
            yield return null;
        }
    }

    protected override void OnCasted()
    {
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() && _grounded && !inJump)
        {
            StartCoroutine(JumpCoroutine());
        }
    }

    private IEnumerator JumpCoroutine()
    {
        inJump = true;
        _rigidbody2D.AddForce(Vector2.up*5, ForceMode2D.Impulse);
        SFXManager.Instance.PlaySound(Sounds[1], 0.25f, 1.2f);
        _animator.SetTrigger("JumpTrigger");
        yield return new WaitForSeconds(1);
        inJump = false;
    }


    private void OnDisable()
    {
        inJump = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MinionsSpawner.SpawnFinish -= MinionsSpawnerOnSpawnFinish;
    }
}
