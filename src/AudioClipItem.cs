/*
 * Pairs a named clip with its own AudioSource on a new GameObject; CreateAudioSource must run
 * before PlaySound, which otherwise has no source to play on.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipItem
{
	public			string			name;
	public			AudioClip		clip;

	private			AudioSource		audioSource;

	public void CreateAudioSource() 
	{
		GameObject audioObj = new GameObject(name);
		audioObj.AddComponent<AudioSource>();
		audioSource = audioObj.GetComponent<AudioSource>();
	}

	public void PlaySound(float volume = 1)
	{
		audioSource.PlayOneShot(clip, volume);
	}

}
