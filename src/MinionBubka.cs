/*
 * A minion kind that, once activated, watches what it stands on. Each frame while it is grounded,
 * if the ground object has a MinionsInteractiveObject component, it jumps with a small impulse and
 * plays a sound. After 0.1 seconds it moves that object down by the object's own bounds height.
 * Clicking it while not over UI hides it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class MinionBubka : MinionBase
{
    public override void Activate()
    {
        StartCoroutine(JumpCoroutine());
    }

    protected override void OnCasted()
    {
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            SFXManager.Instance.PlaySound(Sounds[1], 0.25f, 1.2f);
            gameObject.SetActive(false);
        }
    }

    private IEnumerator JumpCoroutine()
    {
        while (gameObject.activeInHierarchy)
        {
            if (_grounded)
            {
                // Wider radius than the 0.1 ground check in the base, so the object is found even
                // at the edge of contact.
                Collider2D groundObject = Physics2D.OverlapCircle(GroundCheckTransform.position, 0.2f, GroundLayer);
                if (groundObject != null)
                {
                    MinionsInteractiveObject minionsIntObject = groundObject.GetComponent<MinionsInteractiveObject>();
                    if (minionsIntObject != null)
                    {
                        Debug.Log("minionsIntObject:" + minionsIntObject, minionsIntObject);
                        _rigidbody2D.AddForce(Vector2.up*2, ForceMode2D.Impulse);
                        SFXManager.Instance.PlaySound(Sounds[1], 0.25f, 1.2f);
                        _animator.SetTrigger("JumpTrigger");
                        yield return new WaitForSeconds(0.1f);
                        // Lowering by the full bounds height sinks the block by exactly its
                        // height, for example 1 unit for a block 1 unit tall, while the minion is
                        // still in the air after its jump.
                        minionsIntObject.transform.position -= new Vector3(0, minionsIntObject.GetBounds().size.y, 0);
                    }
                }
            }
            yield return null;
        }
    }
}
