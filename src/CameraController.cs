/*
 * Moves the camera smoothly toward a target plus an offset each frame, and lets other scripts
 * switch the target.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	[SerializeField]
	private Transform FollowTarget;

	private Transform _transform;

	[SerializeField]
	private float FolowSpeed = 10;

	[SerializeField]
	private Vector3 FollowOffset = new Vector3(0, 0, -10);

	// Use this for initialization
	void Start ()
	{
		_transform = transform;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (FollowTarget != null)
		{
			// Each frame covers FolowSpeed * deltaTime of the remaining gap, for example 10 *
			// 0.016 = 0.16. Lerp clamps the fraction, so a value of 1 or more snaps straight onto
			// the target.
			_transform.position = Vector3.Lerp(transform.position, FollowTarget.position + FollowOffset, FolowSpeed * Time.deltaTime);
		}
	}
	
	
	public void SetTarget(Transform newTarget)
	{
		FollowTarget = newTarget;
	}
}
