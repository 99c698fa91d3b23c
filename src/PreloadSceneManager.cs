using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloadSceneManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		// Entry scene only forwards to the menu scene.
		SceneManager.LoadScene("MenuScene");
	}
}
