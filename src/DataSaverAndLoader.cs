/*
 * Writes any JsonUtility-serializable object to a file as JSON and reads it back.
 */
using System.IO;
using UnityEngine;


public static class DataSaverAndLoader	
{

	/// <summary>
	/// Writes the data as JSON text; Truncate clears an existing file before the write.
	/// </summary>
	public static void SaveJsonData<T> (T data, string path)
	{
		Debug.Log("save path:" + path);
		
		string json = JsonUtility.ToJson(data);
		
		// Both branches write the same text: Truncate needs an existing file and empties it, while
		// Create makes a new one.
		if (File.Exists(path))
		{
			using (FileStream fStream = new FileStream(path, FileMode.Truncate))
			using (StreamWriter writer = new StreamWriter(fStream))
			{
				writer.Write(json);
			}
		}
		else
		{
			using (FileStream fStream = new FileStream(path, FileMode.Create))
			using (StreamWriter writer = new StreamWriter(fStream))
			{
				writer.Write(json);
			}
		}
	}

	public static T LoadJsonData<T>(string path)
	{
		Debug.Log("load path:" + path);
		// Stays default(T), which is null for class types, when the file is missing; callers treat
		// that as no saved data.
		T returnData = default(T);
		
		if (File.Exists(path))
		{
			using (FileStream fStream = new FileStream(path, FileMode.Open))
			using (StreamReader reader = new StreamReader(fStream))
			{
				// The whole file is read into one string before JsonUtility parses it.
				returnData = JsonUtility.FromJson<T>(reader.ReadToEnd());	
			}		
		}
		return returnData;	
	}

}
