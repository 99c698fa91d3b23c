/*
 * A minion kind that starts walking right at MoveSpeed when activated, setting horizontal velocity
 * only while grounded, and that disappears with a sound when clicked while grounded and not over a
 * UI element.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class MinionBigBen : MinionBase
{
    public override void Activate()
    {
        StartMove();
    }

    protected override IEnumerator MoveCoroutine()
    {
        while (gameObject.activeInHierarchy)
        {
            if (_grounded)
            {
                _rigidbody2D.velocity = new Vector2(1 * MoveSpeed,
                    _rigidbody2D.velocity.y);
            }
            yield return null;
        }
    }

    protected override void OnCasted()
    {
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() && _grounded)
        {
            SFXManager.Instance.PlaySound(Sounds[1], 0.25f, 1.2f);
            gameObject.SetActive(false);
        }
    }
}
