/*
 * Switches the background music to the menu track when the menu scene starts, through the
 * persistent SFXManager.
 */
using UnityEngine;

public class MenuSceneManager : MonoBehaviour
{

	[SerializeField]
	private AudioClip			MenuBackMusic;
	// Use this for initialization
	void Start ()
	{
		SFXManager.Instance.ChangeBackgroundMusicTo(MenuBackMusic);
	}
	

}
