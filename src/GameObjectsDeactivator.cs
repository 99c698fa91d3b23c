using UnityEngine;

public class GameObjectsDeactivator : MonoBehaviour
{
    
	// Use this for initialization
	void Start ()
	{
		
	}

	/// <summary>
	/// Flower minions go through Deactivate so Deactivated listeners run; other minions are just
	/// hidden.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D coll)
	{
		MinionBase minion = coll.transform.GetComponentInParent<MinionBase>();

		if (minion != null)
		{
			if (minion.MType == MinionBase.MinionType.Flower)
				minion.Deactivate();
			else
				minion.gameObject.SetActive(false);
		}

		// Any body hitting this trigger with its own Rigidbody2D is hidden too.
		Rigidbody2D rb2d = coll.GetComponent<Rigidbody2D>();
		
		if (rb2d != null)
			rb2d.gameObject.SetActive(false);
	}
}
