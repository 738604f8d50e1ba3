/*
 * Inspector-configured trigger that plays or stops one BGM or SE through SoundManager, optionally
 * on enable. int.MinValue marks an unset enum, and the BGM wins when both are set.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	[SerializeField]
	private bool _onEnable;

	[SerializeField]
	private bool _reset;

	[SerializeField]
	private SoundName.Bgm _bgm = (SoundName.Bgm)int.MinValue;

	[SerializeField]
	private SoundName.Se _se = (SoundName.Se)int.MinValue;

	void OnValidate()
	{
		// Ticking _reset in the inspector clears both sounds back to the unset marker, disables
		// play-on-enable and unticks itself.
		if (_reset)
		{
			_reset = false;
			_bgm = (SoundName.Bgm)int.MinValue;
			_se = (SoundName.Se)int.MinValue;
			_onEnable = false;
		}
	}

	void OnEnable()
	{
		if (_onEnable)
		{
			Play();
		}
	}

	public void Play()
	{
		if (_bgm != (SoundName.Bgm)int.MinValue)
		{
			SoundManager.PlayBgm(_bgm.ToString());
		}
		else if (_se != (SoundName.Se)int.MinValue)
		{
			SoundManager.PlaySe(_se.ToString());
		}
	}

	public void Stop()
	{
		if (_bgm != (SoundName.Bgm)int.MinValue)
		{
			SoundManager.StopBgm();
		}
		else if (_se != (SoundName.Se)int.MinValue)
		{
			SoundManager.StopSe(_se.ToString());
		}
	}
}
