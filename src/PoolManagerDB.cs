/*
 * Asset listing each poolable prefab with its lookup name, and how many copies PoolManager creates
 * at startup when PrespawnPoolItems is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManagerDB : ScriptableObject {

	public bool					PrespawnPoolItems;
	
	[Space(10)]
	public List<PoolItem> AllPoolItemsList = new List<PoolItem>();
	
	
	[System.Serializable]
	public class PoolItem
	{
		public GameObject	PoolGameObject;
		public string		ItemName					= string.Empty;
		public int			PrespawnAmmount				= 1;
	}
}
