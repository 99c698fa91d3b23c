/*
 * Shared behaviour for the minion characters. On Start it caches its rigidbody, child colliders
 * and animator and subscribes to GameRaycaster.CastCollider. Each physics step it refreshes the
 * grounded flag and the animator's Grounded and IsMoved parameters. When a cast collider matches
 * one of its own colliders, the virtual OnCasted hook runs. Subclasses override OnCasted, Activate
 * and MoveCoroutine to give each kind its own click reaction and movement. Deactivate stops
 * coroutines, raises the static Deactivated event and then hides the object.
 */
using System;
using System.Collections;
using UnityEngine;
#pragma warning disable 1591

/// <summary>
/// Base class for manipulate Minions
/// </summary>
public class MinionBase : MonoBehaviour
{
    /// <summary>
    /// Chosen per prefab; the finish point counts only Flower minions.
    /// </summary>
    public MinionType MType;

    /// <summary>
    /// Raised by Deactivate before the object is hidden, so listeners still see it active.
    /// </summary>
    public delegate void MinionDeactivateHandler(MinionBase minion);

    /// <summary>
    /// Static, so one subscription hears every minion; a handler stays attached until it removes
    /// itself.
    /// </summary>
    public static event MinionDeactivateHandler Deactivated;

    [SerializeField] protected Transform GroundCheckTransform;
    [SerializeField] protected LayerMask GroundLayer;
    [SerializeField] protected float MoveSpeed = 5f;
    [SerializeField] protected Vector3 MoveVector = new Vector3(1f, 0, 0);

    protected Rigidbody2D _rigidbody2D;
    protected Transform _transform;
    protected Collider2D[] _colliders2D;
    protected Animator _animator;

    [SerializeField] protected bool _grounded;
    [SerializeField] protected AudioClip[] Sounds;

    bool _playedMoveSound;

    private void Start()
    {
        Init();
    }

    private void FixedUpdate()
    {
        CustomFixedUpdate();
    }

    protected virtual void CustomFixedUpdate()
    {
        // The minion is grounded when any collider on GroundLayer lies within 0.1 units of
        // GroundCheckTransform; subclasses read _grounded to decide whether to move or jump.
        _grounded = Physics2D.OverlapCircle(GroundCheckTransform.position, 0.1f, GroundLayer);
        _animator.SetBool("Grounded", _grounded);
        // The 0.01 threshold keeps tiny leftover speeds from counting as moving.
        _animator.SetBool("IsMoved", Math.Abs(_rigidbody2D.velocity.magnitude) > 0.01f);
    }

    public virtual void Init()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _transform = transform;
        _colliders2D = GetComponentsInChildren<Collider2D>();
        _animator = GetComponent<Animator>(); 
        // Paired with the removal in OnDestroy, because the event is static and would otherwise
        // keep this handler after the object is destroyed.
        GameRaycaster.CastCollider += GameRaycasterOnCastCollider;
    }

    public enum MinionType
    {
        Worker,
        BigBen,
        Bubka,
        Flower
    }

    public virtual void Activate()
    {
    }

    private void GameRaycasterOnCastCollider(Collider2D castedCollider)
    {
        // A minion may have several child colliders; OnCasted runs once for each one that matches.
        foreach (Collider2D collider in _colliders2D)
        {
            if (castedCollider.Equals(collider))
            {
                OnCasted();
            }
        }
    }

    protected virtual void OnCasted()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Jump UP");
        }
    }

    protected void StartMove()
    {
        StartCoroutine(MoveCoroutine());
    }

    protected virtual IEnumerator MoveCoroutine()
    {
        yield return null;
    }

    public void PlayMoveSound()
    {
        GameManager.Instance.PlayMoveSound(Sounds[0], 0.25f, 1.2f);
    }
    
    public void Deactivate()
    {
        // Stopping coroutines first ends any movement or jump loop before listeners are told and
        // the object is hidden.
        StopAllCoroutines();
        if (Deactivated != null)
        {
            Deactivated(this);
        }
        gameObject.SetActive(false);
    }

    protected virtual void OnDestroy()
    {
        GameRaycaster.CastCollider -= GameRaycasterOnCastCollider;
    }
}
