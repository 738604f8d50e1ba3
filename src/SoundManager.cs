/*
 * Audio manager singleton that owns one looping BGM AudioSource and one AudioSource per SE clip
 * from the SoundPool asset, all created lazily under the manager object. Volume and mute settings
 * are stored in PlayerPrefs and pushed to those sources whenever they are set. Play requests are
 * ignored while the Main scene is loaded. Playing an ME lowers the BGM volume, and a coroutine
 * raises it back to 1 once the clip is nearly done.
 */
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundPool _soundPool;
	private static SoundManager _instance;

	[SerializeField]
	private AudioSource _bgmSource;

    public static string NowBgmName = string.Empty;

	private Transform _seParent;

	[SerializeField]
	private AudioSource[] _seSources;

	public static class Volume
	{
		private const string BgmKey = "SoundManager.Volume.BgmKey";
		private const string SeKey = "SoundManager.Volume.SeKey";

		public static void Initialize()
		{
			// Self-assignment reads the stored value (default 1) and pushes it to the AudioSources
			// through the setter, creating them if needed.
			Bgm = Bgm;
			Se = Se;
		}

		public static float Bgm
		{
			get
			{
				return PlayerPrefs.GetFloat(BgmKey, 1f);
			}

			set
			{
				BgmSource.volume = value;
				PlayerPrefs.SetFloat(BgmKey, value);
				PlayerPrefs.Save();
			}
		}

		public static float Se
		{
			get
			{
				return PlayerPrefs.GetFloat(SeKey, 1f);
			}

			set
			{
				for (int i = 0, length = SeSources.Length; i < length; i++)
				{
					SeSources[i].volume = value;
				}

				PlayerPrefs.SetFloat(SeKey, value);
				PlayerPrefs.Save();
			}
		}
	}

	public static class Mute
	{
		private const string BgmKey = "SoundManager.Mute.BgmKey";
		private const string SeKey = "SoundManager.Mute.SeKey";

		public static void Initialize()
		{
			// Same self-assignment pattern: the stored flags (default unmuted) are applied to the
			// sources.
			Bgm = Bgm;
			Se = Se;
		}

		public static bool Bgm
		{
			get
			{
				return PlayerPrefs.GetInt(BgmKey, 0) == 1;
			}

			set
			{
				BgmSource.mute = value;
				PlayerPrefs.SetInt(BgmKey, value ? 1 : 0);
			}
		}

		public static bool Se
		{
			get
			{
				return PlayerPrefs.GetInt(SeKey, 0) == 1;
			}

			set
			{
				for (int i = 0, length = SeSources.Length; i < length; i++)
				{
					SeSources[i].mute = value;
				}

				PlayerPrefs.SetInt(SeKey, value ? 1 : 0);
				PlayerPrefs.Save();
			}
		}
	}

	public static void Initialize()
	{
        // ConfigSet first writes mute flags from SaveData (0 means muted), so Mute.Initialize then
        // re-applies those same flags.
        ConfigSet();

		Volume.Initialize();
		Mute.Initialize();
	}

	void Awake()
	{
		Initialize();
	}

	private static SoundPool SoundPool
	{
		get
		{
			if (_soundPool == null)
			{
				_soundPool = Resources.Load<SoundPool>(typeof(SoundPool).Name);
			}

			return _soundPool;
		}
	}

	private static SoundManager Instance
	{
		get
		{
			// Finds an existing manager or creates one with an AudioListener; it is kept across
			// scenes only in play mode.
			if (_instance == null)
			{
				_instance = FindObjectOfType<SoundManager>();

				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(SoundManager).Name);
					_instance = go.AddComponent<SoundManager>();
					go.AddComponent<AudioListener>();
				}

				if (Application.isPlaying && _instance != null)
				{
					DontDestroyOnLoad(_instance.gameObject);
				}
			}

			return _instance;
		}
	}

	private static GameObject CreateGameObject(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		return go;
	}

	private static T CreateComponent<T>(string name, Transform parent = null) where T : Component
	{
		return CreateGameObject(name, parent).AddComponent<T>();
	}

	private static AudioSource BgmSource
	{
		get
		{
			if (Instance._bgmSource == null)
			{
				Instance._bgmSource = CreateComponent<AudioSource>("Bgm", Instance.transform);
				Instance._bgmSource.loop = true;
				Instance._bgmSource.playOnAwake = false;
			}

			return Instance._bgmSource;
		}
	}

	public static AudioSource[] SeSources
	{
		get
		{
			if (Instance._seSources == null)
			{
				if (Instance._seParent == null)
				{
					Instance._seParent = CreateGameObject("Se", Instance.transform).transform;
				}

				// Source i plays SoundPool.Se[i] and is named after it; PlaySe and StopSe find a
				// source by its clip's name.
				Instance._seSources = new AudioSource[SoundPool.Se.Length];
				for (int i = 0, length = Instance._seSources.Length; i < length; i++)
				{
					Instance._seSources[i] = CreateComponent<AudioSource>(SoundPool.Se[i].name, Instance._seParent);
					Instance._seSources[i].clip = SoundPool.Se[i];
					Instance._seSources[i].loop = false;
					Instance._seSources[i].playOnAwake = false;
				}
			}

			return Instance._seSources;
		}
	}

	public static void PlayBgm(string name)
	{
        // Playback is suppressed while the Main scene is loaded.
        if (Application.loadedLevelName == SceneName.Main.ToString())
        {
            return;
        }

        // Requesting the track already playing does nothing, and an unknown name leaves the
        // current track playing.
        if(NowBgmName == name)
        {
            return;
        }

		for (int i = 0, length = SoundPool.Bgm.Length; i < length; i++)
		{
			if (SoundPool.Bgm[i].name == name && BgmSource.clip != SoundPool.Bgm[i])
			{
				BgmSource.Stop();
				BgmSource.clip = SoundPool.Bgm[i];
				BgmSource.Play();
                NowBgmName = name;

				break;
			}
		}
	}

	public static void PlayBgm(SoundName.Bgm name)
	{
		PlayBgm(name.ToString());
	}

	public static void PlaySe(string name)
	{
        if (Application.loadedLevelName == SceneName.Main.ToString())
        {
            return;
        }

        for (int i = 0, length = SeSources.Length; i < length; i++)
		{
			if (SeSources[i].clip.name == name)
			{
				SeSources[i].Play();
				break;
			}
		}
	}

	public static void PlaySe(SoundName.Se name)
	{
		PlaySe(name.ToString());
	}

	public static void StopBgm()
	{
		BgmSource.Stop();
		BgmSource.clip = null;
		// Clearing NowBgmName lets the next PlayBgm of the same track start it again.
		NowBgmName = string.Empty;
	}

	public static void StopSe()
	{
		for (int i = 0, length = SeSources.Length; i < length; i++)
		{
			SeSources[i].Stop();
		}
	}

	public static void StopSe(string name)
	{
		for (int i = 0, length = SeSources.Length; i < length; i++)
		{
			if (SeSources[i].clip.name == name)
			{
				SeSources[i].Stop();
				break;
			}
		}
	}

    public static void ConfigSet()
    {
        SoundManager.Mute.Bgm = SaveData.ConfigBGM == 0 ? true : false;
        SoundManager.Mute.Se = SaveData.ConfigSE == 0 ? true : false;
    }

    /// <summary>
    /// Called by name, the default lowered BGM volume is 0, while the enum overload defaults to
    /// 0.2.
    /// </summary>
    public static void PlayMe(string name, float volume = 0)
    {
        if (Application.loadedLevelName == SceneName.Main.ToString())
        {
            return;
        }

        // Example: a 3-second ME at volume 0.2 sets BGM to 0.2, waits 2.5 seconds, raises it by
        // 0.02 per frame for about 40 frames, then snaps it to exactly 1. An unknown name leaves
        // playTime at 0, so BGM is still lowered and restoration starts at once.
        float playTime = 0f;

        for (int i = 0, length = SeSources.Length; i < length; i++)
        {
            if (SeSources[i].clip.name == name)
            {
                playTime = SeSources[i].clip.length;
                SeSources[i].Play();
                break;
            }
        }
        if(Instance != null)
        {
            Instance.MeBgmVolumeContorol(playTime, volume);
        }
    }

    public static void PlayMe(SoundName.Se name,float volume = 0.2f)
    {
        PlayMe(name.ToString(), volume);
    }

    IEnumerator meCheckRoutine;
    public void MeBgmVolumeContorol(float seSeconds,float volume = 0.2f)
    {
        // The Volume.Bgm setter also saves to PlayerPrefs, so the lowered level is stored until
        // the ramp finishes.
        Volume.Bgm = volume;

        // Cancels any earlier restore, so overlapping MEs leave one ramp timed from the latest ME.
        if(meCheckRoutine != null)
        {
            StopCoroutine(meCheckRoutine);
        }

        meCheckRoutine = MeCheckRoutine(seSeconds);
        StartCoroutine(meCheckRoutine);
    }

    IEnumerator MeCheckRoutine(float waitTime)
    {
        yield return new WaitForSeconds(waitTime - 0.5f);

        while (Volume.Bgm < 1)
        {
            Volume.Bgm += 0.02f;
            yield return null;
        }

        Volume.Bgm = 1f;
    }

    void OnLevelWasLoaded(int level)
    {
        // A scene load cancels the ramp and sets BGM volume straight back to 1.
        if (meCheckRoutine != null)
        {
            StopCoroutine(meCheckRoutine);
        }

        Volume.Bgm = 1;
    }

}
