/*
 * Builds one AudioSource per configured sfx and bgm entry at startup, keeps them as inactive
 * children of a single persistent manager, and enables or disables them as scenes load according
 * to each entry's scene list. Lookups go through two dictionaries keyed by a prefix plus the entry
 * name. Every public play, pause, stop and query call resolves the source by that key and returns
 * early when it is absent. Master, sfx and bgm volume, pitch and mute setters push new values into
 * the sources and raise matching static events. Until Awake fills the dictionaries, every lookup
 * logs an error and returns null.
 */
using System;
using System.Collections.Generic;

using UnityEngine;



/// <summary>

/// Class that manages two audio objects list, one for saving audioinis used for sounds and another for sfx.

/// Each list will be managed using dictionaries, so whatch the memory usage of this scripts.

/// It uses the singleton structure and also is used to control the global audio along all the scenes, 

/// like muting audios, setting volume and pitch, etc.. from any point of the code.

/// </summary>

public class AudioManager : MonoBehaviour

{

	/// <summary>
	/// Inspector-filled entries; each becomes one AudioSource in Awake. Names must be unique within
	/// a list, because the dictionary Add in InitializeSet throws on a repeated key.
	/// </summary>
	public List<Audio> sfxList = new List<Audio>();



	public List<Audio> bgmList = new List<Audio>();



	#region Events



	public delegate void OnAudioManagerInstanceCreatedAction();

	public delegate void OnAudioManagerMutedAction();

	public delegate void OnAudioManagerUnmutedAction();

	public delegate void OnAudioManagerVolumeChangedAction(float newVolume, float lastVolume);

	public delegate void OnAudioManagerPitchChangeAction(float newPitch, float lastPitch);

	public delegate void OnSfxMutedAction();

	public delegate void OnSfxUnmutedAction();

	public delegate void OnSfxVolumeChangedAction(float sfxNewVolume, float sfxLastVolume);

	public delegate void OnSfxPitchChangeAction(float sfxNewPitch, float sfxLastPitch);

	public delegate void OnBgmMutedAction();

	public delegate void OnBgmUnmutedAction();

	public delegate void OnBgmVolumeChangedAction(float bgmNewVolume, float bgmLastVolume);

	public delegate void OnBgmPitchChangedAction(float bgmNewPitch, float bgmLastPitch);



	/// <summary>
	/// Events are static, so subscribers stay attached across scene loads and manager instances;
	/// each is null-checked before it is raised.
	/// </summary>
	public static event OnAudioManagerInstanceCreatedAction onAudioManagerInstanceCreated;

	public static event OnAudioManagerMutedAction onAudioManagerMuted;

	public static event OnAudioManagerUnmutedAction onAudioManagerUnmuted;

	public static event OnAudioManagerVolumeChangedAction onAudioManagerVolumeChanged;

	public static event OnAudioManagerPitchChangeAction onAudioManagerPitchChanged;

	public static event OnSfxMutedAction onSfxMuted;

	public static event OnSfxUnmutedAction onSfxUnmuted;

	public static event OnSfxVolumeChangedAction onSfxVolumeChanged;

	public static event OnSfxPitchChangeAction onSfxPitchChanged;

	public static event OnBgmMutedAction onBgmMuted;

	public static event OnBgmUnmutedAction onBgmUnmuted;

	public static event OnBgmVolumeChangedAction onBgmVolumeChanged;

	public static event OnBgmPitchChangedAction onBgmPitchChanged;



	#endregion



	#region General options



	public const float defaultVolume = 1.0f;

	public const float defaultPitch = 1.0f;

	public const bool defaultMuteState = false;



	[Range(0, 1)]

	private float _volume = defaultVolume;

	

	[Range(-3, 3)]

	private float _pitch = defaultPitch;



	/// <summary>
	/// Applies to every sfx and bgm source, overriding any separate sfx or bgm mute in both
	/// directions. The event fires before the sources change, so listeners still see the old
	/// per-source mute.
	/// </summary>
	public bool muted

	{

		set

		{

			this._muted = value;



			if (value)

			{

				this.OnAudioManagerMutedInternalEvent();

			}

			else

			{

				this.OnAudioManagerUnmutedInternalEvent();

			}

		}

	}



	/// <summary>
	/// The stored value is updated before the sources are rescaled, so the group setters later
	/// combine with the new master value.
	/// </summary>
	public float volume

	{

		set



		{

			float lastVolume = this._volume;

			this._volume = value;

			this.OnAudioManagerVolumeChangedInternalEvent(this._volume, lastVolume);

		}

	}



	public float pitch

	{

		set



		{

			float lastPitch = this._pitch;

			this._pitch = value;

			this.OnAudioManagerPitchChangedInternalEvent(this._pitch, lastPitch);

		}

	}



	#endregion



	#region Sfx options



	/// <summary>
	/// Joined to an entry name to form both the child GameObject name and the dictionary key; for
	/// example, the name Jump gives SFX-Jump.
	/// </summary>
	public const string sfxPrefix = "SFX-";

	

	[Range(0, 1)]

	private float _sfxVolume = defaultVolume;

	

	[Range(0, 1)]

	private float _sfxPitch = defaultPitch;



	public bool sfxIsMuted

	{

		set



		{

			_sfxIsMuted = value;



			if (value)

			{

				this.OnSfxMutedInternalEvent();

			}

			else

			{

				this.OnSfxUnmutedInternalEvent();

			}

		}

	}



	public float sfxVolume

	{

		set

		{

			float lastVolume = this._sfxVolume;

			this._sfxVolume = value;

			this.OnSfxVolumeChangedInternalEvent(this._sfxVolume, lastVolume);

		}

	}



	public float sfxPitch

	{

		set

		{

			float lastPitch = this._sfxPitch;

			this._sfxPitch = value;

			this.OnSfxPitchChangedInternalEvent(this._sfxPitch, lastPitch);

		}

	}



	/// <summary>
	/// One AudioSource per sfx entry, keyed by sfxPrefix plus name. It is filled once in Awake, and
	/// no code here removes entries.
	/// </summary>
	private Dictionary<string, AudioSource> _sfxDictionary = new Dictionary<string, AudioSource>();



	#endregion



	#region Bgm options



	public const string bgmPrefix = "BGM-";



	[Range(0, 1)]

	private float _bgmVolume = defaultVolume;

	

	[Range(0, 1)]

	private float _bgmPitch = defaultPitch;



	public bool bgmIsMuted

	{

		set



		{

			_bgmIsMuted = value;



			if (value)

			{

				this.OnBgmMutedInternalEvent();

			}

			else

			{

				this.OnBgmUnmutedInternalEvent();

			}

		}

	}



	public float bgmVolume

	{

		set

		{

			float lastVolume = this._bgmVolume;

			this._bgmVolume = value;

			this.OnBgmVolumeChangedInternalEvent(this._bgmVolume, lastVolume);

		}

	}



	public float bgmPitch

	{

		set

		{

			float lastPitch = this._bgmPitch;

			this._bgmPitch = value;

			this.OnBgmPitchChangedInternalEvent(this._bgmPitch, lastPitch);

		}

	}



	private Dictionary<string, AudioSource> _bgmDictionary = new Dictionary<string, AudioSource>();



	#endregion



	/// <summary>
	/// Scene whose audios are shut down on the next load. It is still 0 on the first call from
	/// Awake, so audios listing scene 0 are deactivated then, before the current scene is
	/// activated.
	/// </summary>
	private int previousLoadedScene;



	private static AudioManager _instance;

	/// <summary>
	/// Lazily finds an AudioManager in the loaded scenes when none has registered yet, and marks
	/// its object persistent across scene loads.
	/// </summary>
	public static AudioManager instance

	{

		get

		{

			if (_instance == null)

			{

				_instance = FindObjectOfType<AudioManager>();



				DontDestroyOnLoad(_instance.gameObject);

			}



			return _instance;

		}

	}



	private bool _muted;

	private bool _sfxIsMuted;

	private bool _bgmIsMuted;



	/// <summary>
	/// The first manager to wake becomes the singleton. Any later copy destroys its own object and
	/// returns before building sources, so only one set of AudioSources exists.
	/// </summary>
	private void Awake()

	{

		if (_instance == null)

		{

			_instance = this;



			DontDestroyOnLoad(this);



			Debug.Log("Audio manager instance created.");



			this.OnAudioManagerInstanceCreatedInternalEvent();

		}

		else if (this != _instance)

		{

			Destroy(this.gameObject);

			return;

		}



		// Sources must exist before scene activation, because ActivateSceneLoadedAudios looks them
		// up by key.
		InitializeSet(this.sfxList, this._sfxDictionary, sfxPrefix);

		InitializeSet(this.bgmList, this._bgmDictionary, bgmPrefix);



		this.ActivateSceneLoadedAudios(Application.loadedLevel);



		this.previousLoadedScene = Application.loadedLevel;

	}



	/// <summary>
	/// Runs after each scene load. Deactivation uses the previous scene index, so that index is
	/// updated only after the switch.
	/// </summary>
	private void OnLevelWasLoaded(int level)

	{

		this.ActivateSceneLoadedAudios(level);



		this.previousLoadedScene = level;

	}



	/// <summary>
	/// Turns on every source regardless of scene lists and plays those marked playOnAwake. Unlike
	/// scene activation, Play is called without checking isPlaying.
	/// </summary>
	public void ActivateAllAudios()

	{

		foreach (Audio sfx in this.sfxList)

		{

			this.GetSfx(sfx.name).gameObject.SetActive(true);



			if (sfx.audioOptions.playOnAwake)

			{

				this.PlaySfx(sfx.name);

			}

		}



		foreach (Audio bgm in this.bgmList)

		{

			this.GetBgm(bgm.name).gameObject.SetActive(true);



			if (bgm.audioOptions.playOnAwake)

			{

				this.PlayBgm(bgm.name);

			}

		}

	}



	/// <summary>
	/// playOnAwake sources are only paused and stay active; the rest are stopped and their objects
	/// disabled.
	/// </summary>
	public void DeactivateAllAudios()

	{

		foreach (Audio sfx in this.sfxList)

		{

			if (sfx.audioOptions.playOnAwake)

			{

				this.PauseSfx(sfx.name);

			}

			else

			{

				this.StopSfx(sfx.name);

				this.GetSfx(sfx.name).gameObject.SetActive(false);

			}

		}



		foreach (Audio bgm in this.bgmList)

		{

			if (bgm.audioOptions.playOnAwake)

			{

				this.PauseBgm(bgm.name);

			}

			else

			{

				this.StopBgm(bgm.name);

				this.GetBgm(bgm.name).gameObject.SetActive(false);

			}

		}

	}



	/// <summary>
	/// Creates a child GameObject per entry, copies the entry's AudioOptions onto the new source
	/// once, and leaves it inactive so nothing plays until a scene or ActivateAllAudios enables it.
	/// </summary>
	private void InitializeSet(List<Audio> list, Dictionary<string, AudioSource> dictionary, string prefix)

	{

		foreach (Audio audio in list)

		{

			GameObject go = new GameObject(prefix + audio.name);

			AudioSource source = go.AddComponent<AudioSource>();

			source.clip = audio.clip;

			

			AudioOptions options = audio.audioOptions;



			source.volume = options.volume;

			source.loop = options.loop;

			source.playOnAwake = options.playOnAwake;

			source.pitch = options.pitch;

			source.priority = options.priority;

			

			// Keying by go.name keeps the dictionary key and the object name identical: prefix
			// plus entry name.
			dictionary.Add(go.name, source);



			// Parenting under the manager carries the sources across scene loads along with the
			// persistent manager.
			go.transform.SetParent(this.transform);

			go.SetActive(false);

		}

	}



	/// <summary>
	/// An entry is enabled only when its scenesUsed contains the scene index, so an entry with an
	/// empty list stays inactive here. A playOnAwake source is started only when it is not already
	/// playing.
	/// </summary>
	private void ActivateSceneAudios(int scene, List<Audio> list, Func<string, AudioSource> getAudio, Action<string> playAudio)

	{

		foreach (Audio audio in list)

		{

			if (audio.scenesUsed.Contains(scene))

			{

				getAudio(audio.name).gameObject.SetActive(true);



				if (audio.audioOptions.playOnAwake && !getAudio(audio.name).isPlaying)

				{

					playAudio(audio.name);

				}

			}

		}

	}



	/// <summary>
	/// A source listed for more than one scene is only paused and stays active, even if the next
	/// scene does not use it; a source used by a single scene is stopped and disabled. Example:
	/// scenesUsed {1, 2} leaving scene 1 pauses, while {1} stops.
	/// </summary>
	private void DesactivateSceneAudios(int scene, List<Audio> list, Func<string, AudioSource> getAudio, Action<string> stopAudio, Action<string> pauseAudio)

	{

		foreach (Audio audio in list)

		{

			if (audio.scenesUsed.Contains(scene))

			{

				if (audio.scenesUsed.Count > 1)

				{

					pauseAudio(audio.name);

				}

				else

				{

					stopAudio(audio.name);

					getAudio(audio.name).gameObject.SetActive(false);

				}

			}

		}

	}



	/// <summary>
	/// Shutdown runs before activation, so a playOnAwake source shared by both scenes is paused and
	/// then played again, since a paused source is not isPlaying.
	/// </summary>
	private void ActivateSceneLoadedAudios(int scene)

	{

		this.DesactivateSceneSfxs(this.previousLoadedScene);

		this.DesactivateSceneBgms(this.previousLoadedScene);



		this.ActivateSceneSfxs(scene);

		this.ActivateSceneBgms(scene);

		// Mute is re-read from PlayerPrefs on every load. A missing key reads as 0, meaning
		// unmuted, and the setter then reapplies mute to all sources.
		this.muted = PlayerPrefs.GetInt("SoundAndMusicIsMuted") == 1;

	}



	/// <summary>
	/// Each source gets its configured volume times the combined factor, divided by defaultVolume,
	/// which is 1 and so changes nothing. Example: options volume 0.8 with master 0.5 and sfx 0.5
	/// gives 0.8 * 0.25 = 0.2. Because the base is the configured value, repeated calls do not
	/// compound.
	/// </summary>
	private void ModifyAudioVolume(List<Audio> list, Func<string, AudioSource> getAudio, float newVolume)

	{

		foreach (Audio audio in list)

		{

			getAudio(audio.name).volume = audio.audioOptions.volume * newVolume / defaultVolume;

		}

	}



	/// <summary>
	/// Same scaling for pitch: options pitch 1 with master 1.5 and bgm 0.5 gives 0.75.
	/// </summary>
	private void ModifyAudioPitch(List<Audio> list, Func<string, AudioSource> getAudio, float newPitch)

	{

		foreach (Audio audio in list)

		{

			getAudio(audio.name).pitch = audio.audioOptions.pitch * newPitch / defaultPitch;

		}

	}



	#region Sfx functions



	public void MuteAllSfx()

	{

		foreach (Audio sfx in this.sfxList)

		{

			this.GetSfx(sfx.name).mute = true;

		}

	}



	public void UnmuteAllSfx()

	{

		foreach (Audio sfx in this.sfxList)

		{

			this.GetSfx(sfx.name).mute = false;

		}

	}



	public void ActivateSceneSfxs(int scene)

	{

		this.ActivateSceneAudios(scene, this.sfxList, this.GetSfx, this.PlaySfx);

	}



	public void DesactivateSceneSfxs(int scene)

	{

		this.DesactivateSceneAudios(scene, this.sfxList, this.GetSfx, this.StopSfx, this.PauseSfx);

	}



	/// <summary>
	/// Adds sfxPrefix to the plain name. For an unknown name it logs an error and returns null,
	/// which the play, pause, stop and query methods below check before use.
	/// </summary>
	public AudioSource GetSfx(string name)

	{

		if (!this._sfxDictionary.ContainsKey(sfxPrefix + name))

		{

			Debug.LogError("Sfx " + name + " does not exists.");

			return null;

		}

		else

		{

			return this._sfxDictionary[sfxPrefix + name];

		}

	}



	public AudioClip GetSfxClip(string name)

	{

		if (this.GetSfx(name) == null)

		{

			return null;

		}

		else

		{

			return this.GetSfx(name).clip;

		}

	}



	public void PlaySfx(string name)

	{

		if (this.GetSfx(name) == null)

		{

			return;

		}

		

		this.GetSfx(name).Play();

	}



	public bool SfxIsPlaying(string name)

	{

		if (this.GetSfx(name) == null)

		{

			return false;

		}

		

		return this.GetSfx(name).isPlaying;

	}



	public void PauseSfx(string name)

	{

		if (this.GetSfx(name) == null)

			return;

		

		this.GetSfx(name).Pause();

	}



	public void StopSfx(string name)

	{

		if (this.GetSfx(name) == null)

		{

			return;

		}

		

		this.GetSfx(name).Stop();

	}



	/// <summary>
	/// Playback position in seconds, taken from AudioSource.time; returns 0 for an unknown name.
	/// </summary>
	public float GetSfxActualTime(string name)

	{

		if (this.GetSfx(name) == null)

		{

			Debug.LogError("Sfx " + name + " does not exists.");



			return 0.0f;

		}

		else

		{

			return this.GetSfx(name).time;

		}

	}



	#endregion



	#region Bgm functions



	public void MuteAllBgm()

	{

		foreach (Audio s in this.bgmList)

		{

			this.GetBgm(s.name).mute = true;

		}

	}



	public void UnmuteAllBgm()

	{

		foreach (Audio s in this.bgmList)

		{

			this.GetBgm(s.name).mute = false;

		}

	}



	public void ActivateSceneBgms(int scene)

	{

		this.ActivateSceneAudios(scene, this.bgmList, this.GetBgm, this.PlayBgm);

	}



	public void DesactivateSceneBgms(int scene)

	{

		this.DesactivateSceneAudios(scene, this.bgmList, this.GetBgm, this.StopBgm, this.PauseBgm);

	}



	/// <summary>
	/// Mirrors GetSfx, using bgmPrefix and the bgm dictionary.
	/// </summary>
	public AudioSource GetBgm(string name)

	{

		if (!this._bgmDictionary.ContainsKey(bgmPrefix + name))

		{

			Debug.LogError("Bgm " + name + " does not exists.");

			return null;

		}

		else

		{

			return this._bgmDictionary[bgmPrefix + name];

		}

	}



	public AudioClip GetBgmClip(string name)

	{

		if (this.GetBgm(name) == null)

		{

			return null;

		}

		else

		{

			return this.GetBgm(name).clip;

		}

	}



	public void PlayBgm(string name)

	{

		if (this.GetBgm(name) == null)

		{

			return;

		}



		this.GetBgm(name).Play();

	}



	public bool BgmIsPlaying(string name)

	{

		if (this.GetBgm(name) == null)

		{

			return false;

		}

		

		return this.GetBgm(name).isPlaying;

	}



	public void PauseBgm(string name)

	{

		if (this.GetBgm(name) == null)

		{

			return;

		}

		

		this.GetBgm(name).Pause();

	}



	public void StopBgm(string name)

	{

		if (this.GetBgm(name) == null)

		{

			return;

		}

		

		this.GetBgm(name).Stop();

	}



	public float GetBgmActualTime(string name)

	{

		if (this.GetBgm(name) == null)

		{

			return 0.0f;

		}

		else

		{

			return this.GetBgm(name).time;

		}

	}



	#endregion



	private void OnAudioManagerInstanceCreatedInternalEvent()

	{

		if (onAudioManagerInstanceCreated != null)

		{

			onAudioManagerInstanceCreated();

		}

	}



	private void OnAudioManagerMutedInternalEvent()

	{

		if (onAudioManagerMuted != null)

		{

			onAudioManagerMuted();

		}

		

		this.MuteAllSfx();

		this.MuteAllBgm();

	}



	private void OnAudioManagerUnmutedInternalEvent()

	{

		if (onAudioManagerUnmuted != null)

		{

			onAudioManagerUnmuted();

		}

		

		this.UnmuteAllSfx();

		this.UnmuteAllBgm();

	}



	/// <summary>
	/// Each group gets the master value times its own group volume. The sources therefore end with
	/// the same product whether the master or the group setter ran last.
	/// </summary>
	private void OnAudioManagerVolumeChangedInternalEvent(float newVolume, float lastVolume)

	{

		this.ModifyAudioVolume(this.sfxList, this.GetSfx, newVolume * this._sfxVolume);

		this.ModifyAudioVolume(this.bgmList, this.GetBgm, newVolume * this._bgmVolume);

		

		if (onAudioManagerVolumeChanged != null)

		{

			onAudioManagerVolumeChanged(newVolume, lastVolume);

		}

	}



	private void OnAudioManagerPitchChangedInternalEvent(float newPitch, float lastPitch)

	{

		this.ModifyAudioPitch(this.sfxList, this.GetSfx, newPitch * this._sfxPitch);

		this.ModifyAudioPitch(this.bgmList, this.GetBgm, newPitch * this._bgmPitch);

		

		if (onAudioManagerPitchChanged != null)

		{

			onAudioManagerPitchChanged(newPitch, lastPitch);

		}

	}



	/// <summary>
	/// Only sfx sources change, and the master flag is left alone. A later set of muted overrides
	/// this in either direction.
	/// </summary>
	private void OnSfxMutedInternalEvent()

	{

		if (onSfxMuted != null)

		{

			onSfxMuted();

		}

		this.MuteAllSfx();

	}



	private void OnSfxUnmutedInternalEvent()

	{

		if (onSfxUnmuted != null)

		{

			onSfxUnmuted();

		}

		this.UnmuteAllSfx();

	}



	/// <summary>
	/// Combined with the current master volume, giving the same product the master setter uses.
	/// </summary>
	private void OnSfxVolumeChangedInternalEvent(float sfxNewVolume, float sfxLastVolume)

	{

		this.ModifyAudioVolume(this.sfxList, this.GetSfx, this._volume * sfxNewVolume);

		

		if (onSfxVolumeChanged != null)

		{

			onSfxVolumeChanged(sfxNewVolume, sfxLastVolume);

		}

	}



	private void OnSfxPitchChangedInternalEvent(float sfxNewPitch, float sfxLastPitch)

	{

		this.ModifyAudioPitch(this.sfxList, this.GetSfx, this._pitch * sfxNewPitch);

		

		if (onSfxPitchChanged != null)

		{

			onSfxPitchChanged(sfxNewPitch, sfxLastPitch);

		}

	}



	private void OnBgmMutedInternalEvent()

	{

		if (onBgmMuted != null)

		{

			onBgmMuted();

		}

		this.MuteAllBgm();

	}



	private void OnBgmUnmutedInternalEvent()

	{

		if (onBgmUnmuted != null)

		{

			onBgmUnmuted();

		}

		this.UnmuteAllBgm();

	}



	private void OnBgmVolumeChangedInternalEvent(float bgmNewVolume, float bgmLastVolume)

	{

		// Mirrors the sfx case: the new bgm volume is multiplied by the current master volume
		// before the bgm sources are rescaled.
		this.ModifyAudioVolume(this.bgmList, this.GetBgm, this._volume * bgmNewVolume);



		if (onBgmVolumeChanged != null)

		{

			onBgmVolumeChanged(bgmNewVolume, bgmLastVolume);

		}

	}



	private void OnBgmPitchChangedInternalEvent(float bgmNewPitch, float bgmLastPitch)

	{

		this.ModifyAudioPitch(this.bgmList, this.GetBgm, this._pitch * bgmNewPitch);

		

		if (onBgmPitchChanged != null)

		{

			onBgmPitchChanged(bgmNewPitch, bgmLastPitch);

		}

	}

}
