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
			clips[text] = Resources.Load<AudioClip>("AudioClip/" + text);
			soundKeys[text] = text;
		}
		groups.Add(new KeyValuePair<PrefsKey.SoundGroup, Type>(group, keyType));
	}

	private void UnloadGroup(int index)
	{
		if (index < groups.Count)
		{
			UnloadSounds(groups[index].Key, groups[index].Value);
		}
	}

	private void cab() { UnloadGroup(0); }
	private void cac() { UnloadGroup(1); }
	private void cad() { UnloadGroup(2); }
	private void cae() { UnloadGroup(3); }
	private void caf() { UnloadGroup(4); }
	private void cag() { UnloadGroup(5); }
	private void cah() { UnloadGroup(6); }
	private void cao() { UnloadGroup(7); }
}
