/*
 * Holds the game's level list and the selected level, loading it at startup and writing it back as
 * JSON when the application quits. Start loads levels.sav from the persistent data path through
 * DataSaverAndLoader. If no file is read, it falls back to a LevelsData JSON text asset in
 * Resources. Each JSON record becomes a GameLevelsData that also loads its level prefab from
 * Resources. Other scripts reach it through the static Instance set in Awake: they set
 * SelectedLevelId and then call GetSelectedLevel or GetNextLevel.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccountManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so scripts that read it in their own Start find it set, and a later
	/// instance overwrites it.
	/// </summary>
	public static AccountManager Instance;

	private int _selectedLevelId;

	/// <summary>
	/// Written only by GetSelectedLevel, as the position of the selected level in
	/// LevelsData.Levels.
	/// </summary>
	private int _selectedLevelIndex;
    public int SelectedLevelId
    {
	    get { return _selectedLevelId; }
	    set
	    {
		    _selectedLevelId = value;

		    // Zero is still stored; the warning only flags it.
		    if (value == 0)
		    {
			    Debug.LogWarning("JsonLevelsData ID == 0");
		    }
	    }
    }
	
	[SerializeField]
	private JsonLevelsDataContainer JsonLData;
	
	[SerializeField]
	private LevelsDataContainer	LevelsData;

	[System.Serializable]
	public class JsonLevelsDataContainer
	{
		public List<JsonLevelsData> Levels;
	}
	
	[System.Serializable]
	public class LevelsDataContainer
	{
		public List<GameLevelsData> Levels;
	}

	[System.Serializable]
	public class GameLevelsData : JsonLevelsData
	{
		public GameObject LevelObject;

		/// <summary>
		/// Passes the plain fields through the base constructor, then loads the prefab at
		/// ResourcesPath; Resources.Load gives null when nothing is there, which leaves LevelObject
		/// null.
		/// </summary>
		public GameLevelsData(JsonLevelsData jsonLevelsData) : base(jsonLevelsData.Id, jsonLevelsData.SpawnedMinionsAmmount, jsonLevelsData.StarsAmmount, jsonLevelsData.UiBlocks, jsonLevelsData.ResourcesPath)
		{
			LevelObject = Resources.Load<GameObject>(jsonLevelsData.ResourcesPath);
		}
	}
	
	[System.Serializable]
	public class JsonLevelsData
	{
		public int Id;
		public int SpawnedMinionsAmmount;
		public int StarsAmmount;
		public List<UIBlockItem> UiBlocks;
		public string ResourcesPath;

		public JsonLevelsData(int id, int spawnedMinionsAmmount, int starsAmmount, List<UIBlockItem> uiBlocks, string resourcesPath)
		{
			Id = id;
			SpawnedMinionsAmmount = spawnedMinionsAmmount;
			StarsAmmount = starsAmmount;
			UiBlocks = uiBlocks;
			ResourcesPath = resourcesPath;
		}
	}

	
	[System.Serializable]
	public class UIBlockItem
	{
		public string Id;
		public int Ammount;
	}

	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Keeps this object across scene loads, so a selection made in the menu is still there in
		// the game scene.
		DontDestroyOnLoad(gameObject);
		LoadLevelsData();
	}

	public LevelsDataContainer GetLevelsData()
	{
		return LevelsData;
	}

	public GameLevelsData GetSelectedLevel()
	{
		// FindIndex returns -1 when no level has SelectedLevelId, and the indexer then throws, so
		// the id must name a loaded level.
		_selectedLevelIndex = LevelsData.Levels.FindIndex(delegate(GameLevelsData x) {	return x.Id.Equals(SelectedLevelId);});
		return LevelsData.Levels[_selectedLevelIndex];
	}


	public GameLevelsData GetNextLevel()
	{
		// For SelectedLevelId 3 this looks for Id 4; past the last id, Find gives null and the
		// selected level itself is returned.
		GameLevelsData nextLevel = LevelsData.Levels.Find(delegate(GameLevelsData x) {	return x.Id.Equals(SelectedLevelId + 1);});
		if (nextLevel == null)
			nextLevel = GetSelectedLevel();

		return nextLevel;
	}

	void OnApplicationQuit()
	{
		SaveLevelsData();
	}
	
	public void SaveLevelsData()
	{
		string path = Application.persistentDataPath + "/levels.sav";
		JsonLevelsDataContainer levelsToSave = new JsonLevelsDataContainer();
		levelsToSave.Levels = new List<JsonLevelsData>();
		foreach (GameLevelsData gLevel in LevelsData.Levels)
		{
			// Builds plain JsonLevelsData records, so the saved JSON carries no LevelObject;
			// UiBlocks is the same list object, not a copy.
			levelsToSave.Levels.Add(new JsonLevelsData(gLevel.Id, gLevel.SpawnedMinionsAmmount, gLevel.StarsAmmount, gLevel.UiBlocks,  gLevel.ResourcesPath));
		}
		DataSaverAndLoader.SaveJsonData(levelsToSave, path);
	}

	public void LoadLevelsData()
	{
		string path = Application.persistentDataPath + "/levels.sav";
		Debug.Log("path:" + path);
		JsonLevelsDataContainer jsonLevels =
			DataSaverAndLoader.LoadJsonData<JsonLevelsDataContainer>(path);
		
		// Null means no save file was found. A saved file's levels are appended to whatever list
		// LevelsData already holds.
		if (jsonLevels != null)
		{
			foreach (JsonLevelsData levelData in jsonLevels.Levels)
			{
				LevelsData.Levels.Add(new GameLevelsData(levelData));
			}
		}
		else
		{
			TextAsset textAsset = Resources.Load<TextAsset>("LevelsData");

			if (textAsset != null)
			{
				JsonLData = JsonUtility.FromJson<JsonLevelsDataContainer>(textAsset.text);
				
				if (JsonLData != null)
				{
					// This branch starts a fresh list, replacing any levels set in the inspector.
					LevelsData.Levels = new List<GameLevelsData>();
					foreach (JsonLevelsData jsonLData in JsonLData.Levels)
					{
						LevelsData.Levels.Add(new GameLevelsData(jsonLData));
					}
				}
			}
		}
	}
}
