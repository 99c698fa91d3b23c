/*
 * Every frame, finds the collider on CastLayer under the mouse pointer and raises CastCollider
 * with it.
 */
using UnityEngine;

public class GameRaycaster : MonoBehaviour
{
	public delegate void CastHandler(Collider2D castedCollider);
	
	public static event CastHandler CastCollider;
	
	[SerializeField]
	private LayerMask CastLayer;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector2 mRay = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// A zero direction makes this a point test at the cursor's world position.
		RaycastHit2D rayHit = Physics2D.Raycast (mRay, Vector2.zero, Mathf.Infinity, CastLayer);
		
		if (rayHit.collider != null)
		{
			if (CastCollider != null)
				CastCollider(rayHit.collider);
		}
	}
}
