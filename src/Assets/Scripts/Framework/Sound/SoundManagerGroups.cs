/*
 * Loads every clip named by a key enum's values and records the enum under its group, so a group
 * can later be unloaded by its load position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// SoundManager's groups: the clips named by a key enum are loaded together and unloaded together.
public partial class SoundManager
{
	private readonly List<KeyValuePair<PrefsKey.SoundGroup, Type>> groups = new List<KeyValuePair<PrefsKey.SoundGroup, Type>>();

	internal void LoadSounds(PrefsKey.SoundGroup group, Type keyType)
	{
		foreach (object value in Enum.GetValues(keyType))
		{
			string text = value.ToString();
			// Clips are keyed by name, so a value name shared by two enums keeps the clip loaded
			// last.
			clips[text] = Resources.Load<AudioClip>("AudioClip/" + text);
			soundKeys[text] = text;
		}
		groups.Add(new KeyValuePair<PrefsKey.SoundGroup, Type>(group, keyType));
	}

	private void UnloadGroup(int index)
	{
		// A position that no group has reached is ignored.
		if (index < groups.Count)
		{
			UnloadSounds(groups[index].Key, groups[index].Value);
		}
	}

	/// <summary>
	/// Fixed positions 0 to 7, each as a parameterless call.
	/// </summary>
	private void UnloadGroup0() { UnloadGroup(0); }
	private void UnloadGroup1() { UnloadGroup(1); }
	private void UnloadGroup2() { UnloadGroup(2); }
	private void UnloadGroup3() { UnloadGroup(3); }
	private void UnloadGroup4() { UnloadGroup(4); }
	private void UnloadGroup5() { UnloadGroup(5); }
	private void UnloadGroup6() { UnloadGroup(6); }
	private void UnloadGroup7() { UnloadGroup(7); }
}
