/*
 * Plays background music and sound effects from clips loaded out of the Resources folder
 * "AudioClip", keyed by asset name. Init or Reload must run first, since it fills the clip
 * dictionary and collects the AudioSources: index 0 carries music, 1 and 2 are two effect slots.
 * The ByKey methods turn a key into text with ToString and look it up in soundKeys to get a clip
 * name. The PlayerPrefs flags MUSIC_OFF and SOUND_OFF decide muting and whether effects play, and
 * a static counter tracks how many looping effects were started so the stop calls know when to
 * silence the slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class SoundManager : LMMonoSingleton<SoundManager>
{
	/// <summary>
	/// Maps a key's ToString text to a clip name in clips; the ByKey methods and UnloadSounds read
	/// through it.
	/// </summary>
	private Dictionary<string, string> soundKeys;

	/// <summary>
	/// Null until Init or Reload runs; PlayBgm and PlayMusic return early on null, the effect
	/// methods need it filled.
	/// </summary>
	private Dictionary<string, AudioClip> clips;

	/// <summary>
	/// Index 0 is the music source and indexes 1 and 2 are effect slots, so the code needs at least
	/// three sources.
	/// </summary>
	private AudioSource[] sources;

	/// <summary>
	/// -1 until the first PlayBgm or PlayMusic decides it: 0 when LoginManager reports
	/// IsChildrenGame, otherwise 1. The result is kept, so the check runs once.
	/// </summary>
	private int customBgmMode = -1;

	/// <summary>
	/// Static, so shared by every instance. Raised once per started loop; stop calls lower it and
	/// only the call that reaches zero or below stops the looping slots.
	/// </summary>
	private static int loopingCount = 0;

	/// <summary>
	/// Dictionary.Add throws on a second clip with the same name; the catch logs it, keeps the
	/// first clip and carries on with the rest.
	/// </summary>
	public void Init()
	{
		soundKeys = new Dictionary<string, string>();
		clips = new Dictionary<string, AudioClip>();
		AudioClip[] array = Resources.LoadAll<AudioClip>("AudioClip");
		for (int i = 0; i < array.Length; i++)
		{
			try
			{
				clips.Add(array[i].name, array[i]);
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.Log(ex);
			}
		}
		// GetComponentsInParent also returns sources on this GameObject itself, listed before
		// those on its parents.
		sources = GetComponentsInParent<AudioSource>();
	}

	/// <summary>
	/// Same steps as Init; both dictionaries are replaced, so every earlier soundKeys entry is
	/// gone.
	/// </summary>
	public void Reload()
	{
		soundKeys = new Dictionary<string, string>();
		clips = new Dictionary<string, AudioClip>();
		AudioClip[] array = Resources.LoadAll<AudioClip>("AudioClip");
		for (int i = 0; i < array.Length; i++)
		{
			try
			{
				clips.Add(array[i].name, array[i]);
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.Log(ex);
			}
		}
		sources = GetComponentsInParent<AudioSource>();
	}

	/// <summary>
	/// Unloads the groups one by one, from 0 to 7.
	/// </summary>
	public void ReleaseAll()
	{
		UnloadGroup0();
		UnloadGroup1();
		UnloadGroup2();
		UnloadGroup3();
		UnloadGroup4();
		UnloadGroup5();
		UnloadGroup6();
		UnloadGroup7();
	}

	/// <summary>
	/// Same steps as ReleaseAll.
	/// </summary>
	public void ClearAll()
	{
		UnloadGroup0();
		UnloadGroup1();
		UnloadGroup2();
		UnloadGroup3();
		UnloadGroup4();
		UnloadGroup5();
		UnloadGroup6();
		UnloadGroup7();
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Chooses the clip: with mode 0 or on the Windows editor and useDefault false, LoginManager's
	/// WelcomeAudio is tried first; otherwise, or when it is null, clips[bgName]. Example: not a
	/// children's game and not the editor gives mode 1, audioClip stays null and the named clip
	/// plays.
	/// </summary>
	public void PlayBgm(string bgName, bool useDefault = false)
	{
		AudioClip audioClip = null;
		if (customBgmMode == -1)
		{
			customBgmMode = 1;
			if (LMMonoSingleton<LoginManager>.GetInstance().IsChildrenGame)
			{
				customBgmMode = 0;
			}
		}
		if (customBgmMode == 0 || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
		{
			audioClip = ((!useDefault) ? LMMonoSingleton<LoginManager>.GetInstance().WelcomeAudio : null);
		}
		// Any nonzero MUSIC_OFF mutes the source while it still plays, so RefreshBgmMute can
		// unmute it without a restart.
		int @int = PlayerPrefs.GetInt(PrefsKey.MUSIC_OFF, 0);
		if (audioClip != null)
		{
			sources[0].clip = audioClip;
			sources[0].loop = true;
			sources[0].mute = ((@int != 0) ? true : false);
			sources[0].Play();
		}
		else
		{
			if (clips == null)
			{
				return;
			}
			if (clips.ContainsKey(bgName))
			{
				sources[0].clip = clips[bgName];
				sources[0].loop = true;
				sources[0].mute = ((@int != 0) ? true : false);
				sources[0].Play();
			}
			else
			{
				UnityEngine.Debug.LogError("bgName : " + bgName + " is not exist !!!");
			}
		}
	}

	/// <summary>
	/// Same steps as PlayBgm.
	/// </summary>
	public void PlayMusic(string bgName, bool useDefault = false)
	{
		AudioClip audioClip = null;
		if (customBgmMode == -1)
		{
			customBgmMode = 1;
			if (LMMonoSingleton<LoginManager>.GetInstance().IsChildrenGame)
			{
				customBgmMode = 0;
			}
		}
		if (customBgmMode == 0 || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
		{
			audioClip = ((!useDefault) ? LMMonoSingleton<LoginManager>.GetInstance().WelcomeAudio : null);
		}
		int @int = PlayerPrefs.GetInt(PrefsKey.MUSIC_OFF, 0);
		if (audioClip != null)
		{
			sources[0].clip = audioClip;
			sources[0].loop = true;
			sources[0].mute = ((@int != 0) ? true : false);
			sources[0].Play();
		}
		else
		{
			if (clips == null)
			{
				return;
			}
			if (clips.ContainsKey(bgName))
			{
				sources[0].clip = clips[bgName];
				sources[0].loop = true;
				sources[0].mute = ((@int != 0) ? true : false);
				sources[0].Play();
			}
			else
			{
				UnityEngine.Debug.LogError("bgName : " + bgName + " is not exist !!!");
			}
		}
	}

	/// <summary>
	/// Pause, resume, stop and the playing check below touch only source 0, never the effect slots.
	/// </summary>
	public void ResumeBgm()
	{
		sources[0].UnPause();
	}

	public void ResumeMusic()
	{
		sources[0].UnPause();
	}

	public void PauseBgm()
	{
		sources[0].Pause();
	}

	public void PauseMusic()
	{
		sources[0].Pause();
	}

	/// <summary>
	/// Re-reads MUSIC_OFF so a changed setting reaches music that is already playing.
	/// </summary>
	public void RefreshBgmMute()
	{
		int @int = PlayerPrefs.GetInt(PrefsKey.MUSIC_OFF, 0);
		sources[0].mute = ((@int != 0) ? true : false);
	}

	public void RefreshMusicMute()
	{
		int @int = PlayerPrefs.GetInt(PrefsKey.MUSIC_OFF, 0);
		sources[0].mute = ((@int != 0) ? true : false);
	}

	public void StopBgm()
	{
		sources[0].Stop();
	}

	public void StopMusic()
	{
		sources[0].Stop();
	}

	public bool IsBgmPlaying()
	{
		return sources[0].isPlaying;
	}

	public bool IsMusicPlaying()
	{
		return sources[0].isPlaying;
	}

	/// <summary>
	/// Example: two loops started gives a count of 2; the first call drops it to 1 and stops
	/// nothing, the second drops it to 0 and stops both slots. Only slots with loop set are
	/// stopped, so one-shot effects go on. The reset to 0 keeps extra calls from driving the count
	/// further down.
	/// </summary>
	public void StopLoopEffect()
	{
		loopingCount--;
		if (loopingCount <= 0)
		{
			if (sources[1].loop)
			{
				sources[1].Stop();
				sources[1].clip = null;
				sources[1].loop = false;
			}
			if (sources[2].loop)
			{
				sources[2].Stop();
				sources[2].clip = null;
				sources[2].loop = false;
			}
			loopingCount = 0;
		}
	}

	/// <summary>
	/// Same steps as StopLoopEffect.
	/// </summary>
	public void StopLoopSound()
	{
		loopingCount--;
		if (loopingCount <= 0)
		{
			if (sources[1].loop)
			{
				sources[1].Stop();
				sources[1].clip = null;
				sources[1].loop = false;
			}
			if (sources[2].loop)
			{
				sources[2].Stop();
				sources[2].clip = null;
				sources[2].loop = false;
			}
			loopingCount = 0;
		}
	}

	/// <summary>
	/// Plays on the caller's source and only when SOUND_OFF is 0, so the mute set inside always
	/// comes out false; with sound off nothing plays.
	/// </summary>
	public void PlayEffectOn(AudioSource source, string soundName)
	{
		int @int = PlayerPrefs.GetInt(PrefsKey.SOUND_OFF, 0);
		if (@int == 0)
		{
			if (clips.ContainsKey(soundName))
			{
				source.clip = clips[soundName];
				source.loop = false;
				source.mute = ((@int > 0) ? true : false);
				source.Play();
			}
			else
			{
				UnityEngine.Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
		}
	}

	/// <summary>
	/// Same steps as PlayEffectOn.
	/// </summary>
	public void PlaySoundOn(AudioSource source, string soundName)
	{
		int @int = PlayerPrefs.GetInt(PrefsKey.SOUND_OFF, 0);
		if (@int == 0)
		{
			if (clips.ContainsKey(soundName))
			{
				source.clip = clips[soundName];
				source.loop = false;
				source.mute = ((@int > 0) ? true : false);
				source.Play();
			}
			else
			{
				UnityEngine.Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
		}
	}

	/// <summary>
	/// Slot 1 is used when idle; otherwise slot 2 is overwritten whether or not it is playing, so a
	/// third overlapping effect cuts off the second.
	/// </summary>
	public void PlayEffect(string soundName)
	{
		int @int = PlayerPrefs.GetInt(PrefsKey.SOUND_OFF, 0);
		if (@int == 0)
		{
			if (clips.ContainsKey(soundName))
			{
				if (!sources[1].isPlaying)
				{
					sources[1].clip = clips[soundName];
					sources[1].loop = false;
					sources[1].mute = ((@int > 0) ? true : false);
					sources[1].Play();
				}
				else
				{
					sources[2].clip = clips[soundName];
					sources[2].loop = false;
					sources[2].mute = ((@int > 0) ? true : false);
					sources[2].Play();
				}
			}
			else
			{
				UnityEngine.Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
		}
	}

	/// <summary>
	/// Same steps as PlayEffect.
	/// </summary>
	public void PlaySound(string soundName)
	{
		int @int = PlayerPrefs.GetInt(PrefsKey.SOUND_OFF, 0);
		if (@int == 0)
		{
			if (clips.ContainsKey(soundName))
			{
				if (!sources[1].isPlaying)
				{
					sources[1].clip = clips[soundName];
					sources[1].loop = false;
					sources[1].mute = ((@int > 0) ? true : false);
					sources[1].Play();
				}
				else
				{
					sources[2].clip = clips[soundName];
					sources[2].loop = false;
					sources[2].mute = ((@int > 0) ? true : false);
					sources[2].Play();
				}
			}
			else
			{
				UnityEngine.Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
		}
	}

	/// <summary>
	/// Picks a slot as PlayEffect does, with loop set, and raises loopingCount once per loop
	/// started; a missing name or SOUND_OFF leaves the count as it was.
	/// </summary>
	public void PlayLoopEffect(string soundName)
	{
		int @int = PlayerPrefs.GetInt(PrefsKey.SOUND_OFF, 0);
		if (@int == 0)
		{
			if (clips.ContainsKey(soundName))
			{
				if (!sources[1].isPlaying)
				{
					sources[1].clip = clips[soundName];
					sources[1].loop = true;
					sources[1].mute = ((@int > 0) ? true : false);
					sources[1].Play();
					loopingCount++;
				}
				else
				{
					sources[2].clip = clips[soundName];
					sources[2].loop = true;
					sources[2].mute = ((@int > 0) ? true : false);
					sources[2].Play();
					loopingCount++;
				}
			}
			else
			{
				UnityEngine.Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
		}
	}

	/// <summary>
	/// Same steps as PlayLoopEffect.
	/// </summary>
	public void PlayLoopSound(string soundName)
	{
		int @int = PlayerPrefs.GetInt(PrefsKey.SOUND_OFF, 0);
		if (@int == 0)
		{
			if (clips.ContainsKey(soundName))
			{
				if (!sources[1].isPlaying)
				{
					sources[1].clip = clips[soundName];
					sources[1].loop = true;
					sources[1].mute = ((@int > 0) ? true : false);
					sources[1].Play();
					loopingCount++;
				}
				else
				{
					sources[2].clip = clips[soundName];
					sources[2].loop = true;
					sources[2].mute = ((@int > 0) ? true : false);
					sources[2].Play();
					loopingCount++;
				}
			}
			else
			{
				UnityEngine.Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
		}
	}

	/// <summary>
	/// Matches by clip reference and stops each slot playing that clip, clearing its clip but
	/// leaving its loop flag and loopingCount alone.
	/// </summary>
	public void StopEffect(string soundName)
	{
		if (clips.ContainsKey(soundName))
		{
			if (sources[1].isPlaying && sources[1].clip == clips[soundName])
			{
				sources[1].Stop();
				sources[1].clip = null;
			}
			if (sources[2].isPlaying && sources[2].clip == clips[soundName])
			{
				sources[2].Stop();
				sources[2].clip = null;
			}
		}
	}

	public void StopSound(string soundName)
	{
		if (clips.ContainsKey(soundName))
		{
			if (sources[1].isPlaying && sources[1].clip == clips[soundName])
			{
				sources[1].Stop();
				sources[1].clip = null;
			}
			if (sources[2].isPlaying && sources[2].clip == clips[soundName])
			{
				sources[2].Stop();
				sources[2].clip = null;
			}
		}
	}

	/// <summary>
	/// Stops both effect slots and resets the loop count, whatever its value.
	/// </summary>
	public void StopAllEffects()
	{
		sources[1].Stop();
		sources[1].clip = null;
		sources[1].loop = false;
		sources[2].Stop();
		sources[2].clip = null;
		sources[2].loop = false;
		loopingCount = 0;
	}

	public void StopAllSounds()
	{
		sources[1].Stop();
		sources[1].clip = null;
		sources[1].loop = false;
		sources[2].Stop();
		sources[2].clip = null;
		sources[2].loop = false;
		loopingCount = 0;
	}

	/// <summary>
	/// The key text comes from ToString, so an enum value maps by its name; keys not in soundKeys
	/// are ignored.
	/// </summary>
	internal void PlayMusicByKey<T>(T key, bool useDefault = false)
	{
		string text = key.ToString();
		if (soundKeys.ContainsKey(text))
		{
			PlayMusic(soundKeys[text], useDefault);
		}
	}

	/// <summary>
	/// Walks every value name of keyType, which must be an enum or Enum.GetValues throws and the
	/// catch logs the message. Each matching key loses its clip and then its mapping; the
	/// ContainsKey check covers two keys sharing one clip name.
	/// </summary>
	internal void UnloadSounds(PrefsKey.SoundGroup group, Type keyType)
	{
		try
		{
			Array values = Enum.GetValues(keyType);
			for (int i = 0; i < values.Length; i++)
			{
				string text = values.GetValue(i).ToString();
				if (soundKeys.ContainsKey(text))
				{
					string key = soundKeys[text];
					if (clips.ContainsKey(key))
					{
						clips.Remove(key);
					}
					soundKeys.Remove(text);
				}
			}
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError(ex.Message);
		}
	}

	/// <summary>
	/// Same steps as UnloadSounds.
	/// </summary>
	internal void RemoveSounds(PrefsKey.SoundGroup group, Type keyType)
	{
		try
		{
			Array values = Enum.GetValues(keyType);
			for (int i = 0; i < values.Length; i++)
			{
				string text = values.GetValue(i).ToString();
				if (soundKeys.ContainsKey(text))
				{
					string key = soundKeys[text];
					if (clips.ContainsKey(key))
					{
						clips.Remove(key);
					}
					soundKeys.Remove(text);
				}
			}
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError(ex.Message);
		}
	}

	/// <summary>
	/// Returns true at the first tag equal under string.CompareTo, which is culture-sensitive; a
	/// null tag array gives false.
	/// </summary>
	private bool HasTag(string tag)
	{
		string[] array = LMMonoSingleton<GameManager>.GetInstance().GetTags();
		bool result = false;
		if (array != null)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i].CompareTo(tag) == 0)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same steps as HasTag.
	/// </summary>
	private bool ContainsTag(string tag)
	{
		string[] array = LMMonoSingleton<GameManager>.GetInstance().GetTags();
		bool result = false;
		if (array != null)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i].CompareTo(tag) == 0)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public void PlayLoopSoundByKey<T>(T key)
	{
		string text = key.ToString();
		if (soundKeys.ContainsKey(text))
		{
			PlayLoopSound(soundKeys[text]);
		}
	}

	public void PlaySoundByKey<T>(T key)
	{
		string text = key.ToString();
		if (soundKeys.ContainsKey(text))
		{
			PlaySound(soundKeys[text]);
		}
	}

	public void StopSoundByKey<T>(T key)
	{
		string text = key.ToString();
		if (soundKeys.ContainsKey(text))
		{
			StopSound(soundKeys[text]);
		}
	}

	public void SwitchMusicByKey<T>(T key)
	{
		string text = key.ToString();
		if (soundKeys.ContainsKey(text))
		{
			SwitchMusic(soundKeys[text]);
		}
	}

	/// <summary>
	/// Does nothing for a null or empty name, an unknown name, or the clip already on source 0. It
	/// keeps the earlier state: after Play, a source that was not playing is paused, so the new
	/// clip waits at its start.
	/// </summary>
	public void SwitchBgm(string bgName)
	{
		if (!string.IsNullOrEmpty(bgName) && clips.ContainsKey(bgName) && !(sources[0].clip == clips[bgName]))
		{
			bool isPlaying = sources[0].isPlaying;
			int @int = PlayerPrefs.GetInt(PrefsKey.MUSIC_OFF, 0);
			sources[0].clip = clips[bgName];
			sources[0].loop = true;
			sources[0].mute = ((@int != 0) ? true : false);
			sources[0].Play();
			if (isPlaying)
			{
				sources[0].UnPause();
			}
			else
			{
				sources[0].Pause();
			}
		}
	}

	/// <summary>
	/// Same steps as SwitchBgm.
	/// </summary>
	public void SwitchMusic(string bgName)
	{
		if (!string.IsNullOrEmpty(bgName) && clips.ContainsKey(bgName) && !(sources[0].clip == clips[bgName]))
		{
			bool isPlaying = sources[0].isPlaying;
			int @int = PlayerPrefs.GetInt(PrefsKey.MUSIC_OFF, 0);
			sources[0].clip = clips[bgName];
			sources[0].loop = true;
			sources[0].mute = ((@int != 0) ? true : false);
			sources[0].Play();
			if (isPlaying)
			{
				sources[0].UnPause();
			}
			else
			{
				sources[0].Pause();
			}
		}
	}
}
