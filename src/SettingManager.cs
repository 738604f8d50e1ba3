/*
 * Settings screen that mirrors saved sound, language and notification options as check marks.
 * OnEnable syncs every mark from SaveData. Each toggle flips the saved value between 1 (on) and 0
 * (off) and updates its mark. Sound toggles then reapply the config through
 * SoundManager.ConfigSet.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour
{
	[SerializeField]
	private GameObject seCheck;

	[SerializeField]
	private GameObject bgmCheck;

	[SerializeField]
	private GameObject languageJpnCheck;

	[SerializeField]
	private GameObject languageEngCheck;

	[SerializeField]
	private GameObject lifeNotificationCheck;

	[SerializeField]
	private GameObject loginBonusNotificationCheck;

	private void OnEnable()
	{
		CheckActiveInitialize(SaveData.ConfigSE, seCheck);
		CheckActiveInitialize(SaveData.ConfigBGM, bgmCheck);
		LanguageCheckChenge(Language.NowLanguage);
		CheckActiveInitialize(SaveData.Notification1, lifeNotificationCheck);
		CheckActiveInitialize(SaveData.Notification2, loginBonusNotificationCheck);
	}

	/// <summary>
	/// Any saved value other than 1 counts as off. A null check object is skipped, so a screen may
	/// leave some marks unassigned.
	/// </summary>
	private void CheckActiveInitialize(int saveNumber, GameObject checkObje)
	{
		if (!(checkObje == null))
		{
			if (saveNumber == 1)
			{
				checkObje.SetActive(true);
			}
			else
			{
				checkObje.SetActive(false);
			}
		}
	}

	/// <summary>
	/// A non-1 value, such as an unexpected 2, toggles to 1. These toggles do not null-check their
	/// mark objects.
	/// </summary>
	public void SECheck()
	{
		if (SaveData.ConfigSE == 1)
		{
			SaveData.ConfigSE = 0;
			seCheck.SetActive(false);
		}
		else
		{
			SaveData.ConfigSE = 1;
			seCheck.SetActive(true);
		}
		SoundManager.ConfigSet();
	}

	public void BGMCheck()
	{
		if (SaveData.ConfigBGM == 1)
		{
			SaveData.ConfigBGM = 0;
			bgmCheck.SetActive(false);
		}
		else
		{
			SaveData.ConfigBGM = 1;
			bgmCheck.SetActive(true);
		}
		SoundManager.ConfigSet();
	}

	public void LanguageChenge(int number)
	{
		// The key is saved before Language.SetLanguage runs, and the mark is updated from the raw
		// number cast to the enum.
		SaveData.LanguageKey = number;
		Language.SetLanguage();
		LanguageCheckChenge((Language.LANGUAGE)number);
		// Only while CountrySelectCheck is 0, a default country is derived. Number 0 gives 3, and
		// any other number gives 22.
		if (SaveData.CountrySelectCheck == 0)
		{
			if (number == 0)
			{
				SaveData.CountrySelect = 3;
			}
			else
			{
				SaveData.CountrySelect = 22;
			}
		}
	}

	private void LanguageCheckChenge(Language.LANGUAGE language)
	{
		// Languages other than Japanese and English leave both marks unchanged.
		switch (language)
		{
		case Language.LANGUAGE.Japanese:
			languageJpnCheck.SetActive(true);
			languageEngCheck.SetActive(false);
			break;
		case Language.LANGUAGE.English:
			languageJpnCheck.SetActive(false);
			languageEngCheck.SetActive(true);
			break;
		}
	}

	public void LifeNotificationCheck()
	{
		if (SaveData.Notification1 == 1)
		{
			SaveData.Notification1 = 0;
			lifeNotificationCheck.SetActive(false);
		}
		else
		{
			SaveData.Notification1 = 1;
			lifeNotificationCheck.SetActive(true);
		}
	}

	public void LoginBonusNotificationCheck()
	{
		if (SaveData.Notification2 == 1)
		{
			SaveData.Notification2 = 0;
			loginBonusNotificationCheck.SetActive(false);
		}
		else
		{
			SaveData.Notification2 = 1;
			loginBonusNotificationCheck.SetActive(true);
		}
	}
}
