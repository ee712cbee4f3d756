using System.Collections.Generic;

using UnityEngine;



/// <summary>

/// Class serialized in the inspector that manage the audio objects.

/// Possible reproduction options are set by default if no AudioOptions object is passed at instantiation.

/// This props will be the ones applied in a new AudioSource Component when the AudioManager awakes

/// </summary>

[System.Serializable]

public class Audio

{

	/// <summary>

	/// Name of the sfx, this will be used as id to play the sfx later.

	/// </summary>

	[Tooltip("Name of the sfx, this will be used as id to play the sfx later.")]

	public string name;



	/// <summary>

	/// Audio asset

	/// </summary>

	[Tooltip("Audio asset")]

	public AudioClip clip;



	/// <summary>

	/// Ids of the scenes where this sfx is used, if it's empty, will be active in all the scenes.

	/// </summary>

	[Tooltip("Ids of the scenes where this sfx is used, if it's empty, will be active in all the scenes.")]

	public List<int> scenesUsed;



	public AudioOptions audioOptions;





	public Audio(string name, AudioClip clip)

	{

		this.name = name;

		this.clip = clip;



		scenesUsed = new List<int>();



		audioOptions = new AudioOptions(1f, false, true, 1f, 128);

	}



	public Audio(string name, AudioClip clip, List<int> scenesUsed)

	{

		this.name = name;

		this.clip = clip;

		this.scenesUsed = scenesUsed ?? new List<int>();



		audioOptions = new AudioOptions(1f, false, true, 1f, 128);

	}



	public Audio(string name, AudioClip clip, List<int> scenesUsed, AudioOptions audioOptions)

	{

		this.name = name;

		this.clip = clip;

		this.scenesUsed = scenesUsed ?? new List<int>();



		this.audioOptions = audioOptions;

	}

}
