/*
 * Persistent manager for total play time and back-key navigation. Play time is loaded from
 * SaveData in Start, grows each frame, and is written back on pause and quit. Pressing Escape
 * closes the most recently opened dialog still active from a stack fed by DialogActive. If no
 * dialog was closed, it runs the handler the current scene set through SetBackAction. A back lock
 * suppresses all of this.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class OldMainManager : MonoBehaviour
{

	public static OldMainManager Instance = null;

	private float allPlayTime;
	public float AllPlayTime
	{
		get { return allPlayTime; }
		set { allPlayTime = value; }
	}

	void Awake()
	{
        Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
        Language.SetLanguage();

        SaveData.LogInCount++;

		AllPlayTime = SaveData.AllPlayTime;

		// A default CountrySelect is written only while CountrySelectCheck is 0: 3 for Japanese,
		// 22 otherwise.
		if (SaveData.CountrySelectCheck == 0)
		{
			// 言語初設定
			if (Language.NowLanguage == Language.LANGUAGE.Japanese)
			{
				SaveData.CountrySelect = 3;
			}
			else
			{
				SaveData.CountrySelect = 22;
			}
		}

	}

	void Update()
	{
        AllPlayTime += Time.deltaTime;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			PlayBackAction();
		}
	}

	/// <summary>
	/// Pausing flushes play time to PlayerPrefs; resuming reloads it from SaveData.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			SaveData.AllPlayTime = AllPlayTime;
			PlayerPrefs.Save();
		}
		else
		{
			AllPlayTime = SaveData.AllPlayTime;
		}
	}

	void OnApplicationQuit()
	{
		SaveData.AllPlayTime = AllPlayTime;
	}

	private System.Action backAction;

	public static void SetBackAction(System.Action backAction)
	{
		Instance.backAction = backAction;
	}

	/// <summary>
	/// Clears the dialog list before setting the new handler, so dialogs left over from the
	/// previous scene are not closed by back.
	/// </summary>
	public static void NewSceneBackAction(System.Action backAction)
	{
		BackHideClear();
		SetBackAction(backAction);
	}

	public static System.Action GetBackAction()
	{
		return Instance.backAction;
	}

	/// <summary>
	/// Dialogs in the order they were opened; back closes them from the end.
	/// </summary>
	private List<GameObject> backHideList = new List<GameObject>();

	public static void BackHideAdd(GameObject addObje)
	{
		Instance.backHideList.Add(addObje);
	}

	/// <summary>
	/// Removes only the first entry with that name.
	/// </summary>
	public static void BackHideReMove(string objeName)
	{
		List<GameObject> ObjList = Instance.backHideList;
		for (int i = 0; i < ObjList.Count; i++)
		{
			if (ObjList[i].name == objeName)
			{
				Instance.backHideList.RemoveAt(i);
				break;
			}
		}
	}

	public static void BackHideClear()
	{
		Instance.backHideList.Clear();
	}

    public static void DialogActive(bool on, GameObject chengeDialog)
    {
        chengeDialog.SetActive(on);

        if (on)
        {
            OldMainManager.BackHideAdd(chengeDialog);
        }
        else
        {
            OldMainManager.BackHideReMove(chengeDialog.name);
        }
    }

    private bool backLock;
    public static bool SetBackLock
    {
        get { return Instance.backLock; }
        set { Instance.backLock = value; }
    }

	/// <summary>
	/// Example: list [A active, B inactive] drops B, hides A and returns without calling
	/// backAction. backAction runs only when no active dialog was hidden.
	/// </summary>
	public static void PlayBackAction()
	{
        if (SetBackLock) return;

        List<GameObject> ObjList = Instance.backHideList;
		if (Instance.backAction == null && ObjList.Count <= 0) return;

		bool isHide = false;
		if (ObjList.Count > 0)
		{
			for (int i = ObjList.Count - 1; i >= 0; i--)
			{
				if (!ObjList[i].activeSelf)
				{
					Instance.backHideList.RemoveAt(i);
					continue;
				}

				ObjList[i].SetActive(false);
				Instance.backHideList.RemoveAt(i);
				isHide = true;

				break;
			}
		}

		if (isHide) return;
		Instance.backAction();
	}
}
