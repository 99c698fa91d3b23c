/*
 * Groups AudioClipItems under a name and finds one of them by its name.
 */
using System.Collections.Generic;
using UnityEngine;


public class AudioClipTypeItem
{

	public 		string								name;
	public 		List<AudioClipItem>					AllClips					= new List<AudioClipItem>();


			/// <summary>
			/// Scans in list order and returns the first clip whose name matches exactly, or null
			/// when none does.
			/// </summary>
			public AudioClipItem GetClipOfName(string targetName)
			{
				AudioClipItem returnClip = null;
	
				for (int i = 0; i < AllClips.Count; i++)
				{
					AudioClipItem curClip		= AllClips[i];
	
					if (curClip.name == targetName)
					{
						returnClip				= curClip;
						break;
					}
				}
				return returnClip;
			}


}
