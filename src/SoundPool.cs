/*
 * Asset holding BGM and SE clips, which SoundManager loads from Resources by type name and
 * searches by clip name.
 */
using UnityEngine;

public class SoundPool : ScriptableObject
{
	[SerializeField]
	private AudioClip[] _bgm;

	[SerializeField]
	private AudioClip[] _se;

	public AudioClip[] Bgm
	{
		get
		{
			return _bgm;
		}
	}

	public AudioClip[] Se
	{
		get
		{
			return _se;
		}
	}
}
