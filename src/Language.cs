/*
 * Chooses the UI language and starts Localization with it. A saved key of -1 means no choice has
 * been stored, so Japanese is used when the system language is Japanese and English otherwise. Any
 * other key is cast straight to the enum. Localization then receives the enum name, for example
 * "English".
 */
using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour {
	public enum LANGUAGE {
		Japanese, //日本語
		English, //英語
	}
	public static LANGUAGE NowLanguage = LANGUAGE.Japanese;
	
	//設定
	public static void SetLanguage() {
		if(SaveData.LanguageKey == -1) {
			if(Application.systemLanguage == SystemLanguage.Japanese)
				NowLanguage = LANGUAGE.Japanese;
			else
				NowLanguage = LANGUAGE.English;
		}
		else {
			NowLanguage = (LANGUAGE)SaveData.LanguageKey;
		}
		Localization.Initialize(NowLanguage.ToString());
		Debug.Log("言語設定完了");
	}
}
