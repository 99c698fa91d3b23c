/*
 * Keeps pools of reusable objects keyed by item name, set up from a PoolManagerDB asset loaded
 * from Resources. Start creates one list per configured name. When the asset asks for it, Start
 * also prespawns the set number of inactive copies under a shared parent. GetFreePoolItem returns
 * an inactive member of the named pool, or instantiates and registers a new one when every member
 * is active. An item counts as free again once its GameObject is inactive.
 */
using System.Collections.Generic;
using UnityEngine;


public class PoolManager : MonoBehaviour {

	public static	PoolManager			Instance;

	public	Component aasdas;

	[SerializeField]
	private	PoolManagerDB				PoolDB;

	private	Transform					_poolItemsParent;

	private Dictionary<string, List<Component>>	PoolItemsDict = new Dictionary<string, List<Component>>();

	// Use this for initialization
	public void Awake()
	{
		Instance = this;
	}
	void Start () {

		_poolItemsParent			= new GameObject("Pool_Items_Parent").transform;
		
		// Replaces any PoolDB set in the inspector; if the asset is missing, PoolDB becomes null
		// and every lookup returns null or default.
		PoolDB						= Resources.Load<PoolManagerDB>("PoolManagerDB");

		if (PoolDB)
		{
			foreach (PoolManagerDB.PoolItem poolDbItem in PoolDB.AllPoolItemsList)
			{
				// Dictionary.Add throws on a repeated ItemName, so names must be unique in the
				// asset.
				PoolItemsDict.Add(poolDbItem.ItemName, new List<Component>());

				if (PoolDB.PrespawnPoolItems)
				{
					for (int i = 0; i < poolDbItem.PrespawnAmmount ; i++)
					{
						var createdObject		= Instantiate(poolDbItem.PoolGameObject, _poolItemsParent.position, Quaternion.identity);
						
						if (createdObject)
						{
							createdObject.name	= poolDbItem.ItemName;
							createdObject.transform.SetParent(_poolItemsParent);

							createdObject.gameObject.SetActive(false);
							// Stored as the Transform, though any component would do, since only
							// its gameObject is checked later.
							PoolItemsDict[poolDbItem.ItemName].Add(createdObject.GetComponent<Transform>());
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the item's Transform, either reused or new. It returns null when PoolDB is missing,
	/// the name is unknown, or no matching entry can be instantiated.
	/// </summary>
	public Component GetFreePoolItem(string itemName)
	{
		Component freePoolItem = null;
		
		if (PoolDB == null)
			return null;

		if (!PoolItemsDict.ContainsKey(itemName))
		{
			Debug.LogWarningFormat("Not find pool item : {0}", itemName);
			return null;
		}


		List<Component> curListPoolItems	= PoolItemsDict[itemName];

		if (curListPoolItems == null)
			return null;

		if (curListPoolItems.Count > 0)
		{
			// Free means not active in the hierarchy; the first such item in list order is reused.
			freePoolItem				= curListPoolItems.Find(delegate(Component x){return !x.gameObject.activeInHierarchy; });
		}

		if (freePoolItem == null)
		{
			// Growth has no cap: each call made while every item is active adds one more copy.
			PoolManagerDB.PoolItem		poolDbItem			= PoolDB.AllPoolItemsList.Find(delegate(PoolManagerDB.PoolItem x) { return x.ItemName.Equals(itemName); });

			if (poolDbItem != null)
			{
				GameObject createdObj	= Instantiate(poolDbItem.PoolGameObject, _poolItemsParent.position, Quaternion.identity);

				if (createdObj)
				{
					freePoolItem		= createdObj.transform;
					freePoolItem.name	= poolDbItem.ItemName;
					freePoolItem.transform.SetParent(_poolItemsParent);
					curListPoolItems.Add(freePoolItem);
				}
			}
		}
		return freePoolItem;
	}
	
	/// <summary>
	/// Same lookup as the non-generic version, but returns the object's component of type T, or
	/// default(T) on any failure or when the object has no such component.
	/// </summary>
	public T GetFreePoolItem<T>(string itemName)
	{
		Component freePoolItem = null;

		if (PoolDB == null)
			return default(T);
		
		if (!PoolItemsDict.ContainsKey(itemName))
		{
			Debug.LogWarningFormat("Not find pool item : {0}", itemName);
			return default(T);
		}


		List<Component> curListPoolItems	= PoolItemsDict[itemName];

		if (curListPoolItems == null)
			return default(T);

		if (curListPoolItems.Count > 0)
		{
			freePoolItem				= curListPoolItems.Find(delegate(Component x){return !x.gameObject.activeInHierarchy; });
		}

		if (freePoolItem == null)
		{
			PoolManagerDB.PoolItem		poolDbItem			= PoolDB.AllPoolItemsList.Find(delegate(PoolManagerDB.PoolItem x) { return x.ItemName.Equals(itemName); });

			if (poolDbItem != null)
			{
				Debug.Log("poolDbItem.PoolGameObject:" + poolDbItem.PoolGameObject);
				GameObject createdObj			= Instantiate(poolDbItem.PoolGameObject, _poolItemsParent.position, Quaternion.identity);
				if (createdObj == null)
				{
					Debug.Log("freePoolItem == null");
				}
				if (createdObj)
				{
					createdObj.name	= poolDbItem.ItemName;
					createdObj.transform.SetParent(_poolItemsParent);
					// GetComponent<Component> yields the object's first component, its Transform.
					freePoolItem = createdObj.GetComponent<Component>();
					curListPoolItems.Add(freePoolItem);
				}

			}
		}

		if (freePoolItem == null)
			return default(T);

		
		return freePoolItem.GetComponent<T>();
	}
}
