/*
 * Gives the world-space bounds of this object's 2D collider, which must be present.
 */
using UnityEngine;

public class MinionsInteractiveObject : MonoBehaviour
{

	public Bounds GetBounds()
	{
		return GetComponent<Collider2D>().bounds;
	} 
}
