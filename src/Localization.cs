/*
 * Maps string keys to per-language strings stored in a ScriptableObject asset and pushes those
 * strings into registered UI Text components and language-specific images. The asset is loaded
 * once from Resources and cloned. Components register through SetLocalizationText and
 * SetLocalizationImage. Each Text gets a KeyAndUGUIText entry that remembers its key, so a later
 * Initialize call with a new language rewrites every registered Text and asks every registered
 * image to swap its sprite. A language name is resolved to an index into the languages array, and
 * that index selects the string from each key's values list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Localization : ScriptableObject
{
    /// <summary>
    /// Resources path of the asset that Instance loads and clones.
    /// </summary>
    private const string LocalizationPath = "Localization";

    private static Localization _instance = null;

    [SerializeField]
    private string[] _languages;
    [SerializeField]
    private string[] _keys;
    [SerializeField]
    private List<KeyValue> _data;
    [SerializeField]
    private char _split = '\t';
    [SerializeField]
    private string _mainLanguage = "Japanese";

    /// <summary>
    /// Runtime bindings between a key and a Text. They are added or updated by registrations,
    /// pruned of null or destroyed entries, and refreshed by _Initialize.
    /// </summary>
    private List<KeyAndUGUIText> _keyAndUGUITextList = new List<KeyAndUGUIText>();
    private List<LocalizationImage> _lcalizationImageList = new List<LocalizationImage>();

    [System.Serializable]
    public class KeyValue
    {
        [SerializeField]
        public string key;
        [SerializeField]
        public List<string> values;

        public KeyValue(string key, List<string> value)
        {
            this.key = key;
            this.values = value;
        }
    }

    /// <summary>
    /// Binding of one Text to one key. Every Set overload that takes data ends in Set(data,
    /// language, key), which writes either the looked-up value or an empty string.
    /// </summary>
    [System.Serializable]
    private class KeyAndUGUIText
    {
        [SerializeField]
        public string key;
        [SerializeField]
        public Text text;

        public KeyAndUGUIText(string key, Text text)
        {
            this.key = key;
            this.text = text;
        }

        public void Set(List<KeyValue> data, int use, string[] language)
        {
            Set(data, use, key, language);
        }

        public void Set(List<KeyValue> data, int use, string key, string[] language)
        {
            // A null or empty language list leaves the Text untouched instead of blanking it.
            if(language == null || language.Length == 0)
            {
                return;
            }

            Set(data, use, key);
        }

        public void Set(List<KeyValue> data, int language)
        {
            Set(data, language, key);
        }

        public void Set(List<KeyValue> data, int language, string key)
        {
            if (data == null)
            {
                return;
            }

            this.key = key;

            KeyValue keyValue = GetKeyValue(this.key, data);

            // A missing key or an index past the values list blanks the Text. For example, a
            // values list of length 2 with language index 2 yields an empty string.
            if(keyValue == null || keyValue.values == null || keyValue.values.Count <= language)
            {
                Set(string.Empty);
            }
            else
            {
                Set(keyValue.values[language]);
            }
        }

        public bool Set(string text)
        {
            // Unity's overloaded == also treats a destroyed Text as null, so a stale binding is
            // skipped and reports false.
            if (this.text == null)
            {
                return false;
            }

            this.text.text = text;

            return true;
        }
    }

    private int GetLanguageIndex()
    {
        return GetLanguageIndex(_mainLanguage);
    }

    /// <summary>
    /// Exact-name linear search. With languages {"Japanese","English"}, "English" gives 1 and an
    /// unknown "French" gives 0, so unknown names fall back to the first language.
    /// </summary>
    public static int GetLanguageIndex(string mainLanguage)
    {
        for(int i = 0, length = Instance._languages.Length; i < length; ++i)
        {
            if(Instance._languages[i] == mainLanguage)
            {
                return i;
            }
        }

        return 0;
    }

    public static Localization Instance
    {
        get
        {
            // Loads the asset on first access and keeps an Instantiate copy, so runtime changes
            // such as _mainLanguage go to the copy rather than to the loaded asset.
            if(_instance == null)
            {
                Localization asset = Resources.Load<Localization>(LocalizationPath);
                _instance = Instantiate<Localization>(asset);
            }

            return _instance;
        }
    }

    public static List<KeyValue> Data
    {
        get
        {
            return Instance._data;
        }
    }

    public static string CurrentLanguage
    {
        get
        {
            return Instance._mainLanguage;
        }
    }

    public static string[] Languages
    {
        get
        {
            return Instance._languages;
        }
    }

    public static string[] Keys
    {
        get
        {
            return Instance._keys;
        }
    }

    public static bool Initialize(string language)
    {
        return Instance._Initialize(language);
    }

    public bool _Initialize()
    {
        return _Initialize(_mainLanguage);
    }

    public bool _Initialize(string language)
    {
        // The language is stored before refreshing because each Set below resolves its index
        // through GetLanguageIndex() on _mainLanguage.
        _mainLanguage = language;

        if (_keyAndUGUITextList == null)
        {
            _keyAndUGUITextList = new List<KeyAndUGUIText>();
        }

        // Iterates backwards so RemoveAt does not shift entries that have not been visited yet.
        for (int i = _keyAndUGUITextList.Count - 1; i >= 0; --i)
        {
            if(_keyAndUGUITextList[i] == null)
            {
                _keyAndUGUITextList.RemoveAt(i);
            }
        }

        for (int i = 0, length = _keyAndUGUITextList.Count; i < length; ++i)
        {
            _keyAndUGUITextList[i].Set(_data, GetLanguageIndex(), _languages);
            // The FontManager step runs only in play mode and only when its instance exists.
            if(Application.isPlaying && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref _keyAndUGUITextList[i].text);
            }
        }

        // Images refresh after texts; each image resolves the current language itself through
        // Localization.Languages.
        for (int i = 0, length = _lcalizationImageList.Count; i < length; ++i)
        {
            _lcalizationImageList[i].ChangeImage();
        }

        return true;
    }

    public static void SetLocalizationText(string key, ref Text text)
    {
        Instance._SetLocalizationText(key, ref text);
    }

    public void _SetLocalizationText(string key, ref Text text)
    {
        _SetLocalizationText(key, ref text, _mainLanguage);
    }

    public static void SetLocalizationText(string key, ref Text text, string language)
    {
        Instance._SetLocalizationText(key, ref text, language);
    }

    public void _SetLocalizationText(string key, ref Text text, string language)
    {
        // A null Text or an empty key registers nothing.
        if (text == null || string.IsNullOrEmpty(key) || _keyAndUGUITextList == null)
        {
            return;
        }

        // Registration comes first so the binding exists for later _Initialize refreshes. The
        // explicit language affects only this one write and does not change _mainLanguage.
        KeyAndUGUIText keyAndUGUIText = SetKeyAndUGUIText(key, ref text);
        keyAndUGUIText.Set(_data, GetLanguageIndex(language), _languages);
    }

    /// <summary>
    /// Ignores a duplicate registration, so enabling the same image twice keeps a single entry;
    /// entries whose image was destroyed are pruned first.
    /// </summary>
    public static void SetLocalizationImage(LocalizationImage localizationImage)
    {
        Instance._lcalizationImageList.RemoveAll(image => image == null);
        for(int i = 0; i < Instance._lcalizationImageList.Count; ++i)
        {
            if(Instance._lcalizationImageList[i] == localizationImage)
            {
                return;
            }
        }

        Instance._lcalizationImageList.Add(localizationImage);
    }

    /// <summary>
    /// Returns the existing binding for this Text, with its key updated, or appends a new one, so
    /// re-enabling a component never duplicates its entry.
    /// </summary>
    private KeyAndUGUIText SetKeyAndUGUIText(string key, ref Text text)
    {
        KeyAndUGUIText result = null;
        for (int i = _keyAndUGUITextList.Count - 1; i >= 0; --i)
        {
            object target = _keyAndUGUITextList[i].text;
            // Casting to UnityEngine.Object makes the null check use Unity's overload, so entries
            // whose Text was destroyed are dropped as well as plain nulls.
            bool isObject = target is Object;
            if (!isObject || (Object)target == null)
            {
                _keyAndUGUITextList.RemoveAt(i);
                continue;
            }

            if (_keyAndUGUITextList[i].text == text)
            {
                _keyAndUGUITextList[i].key = key;

                return _keyAndUGUITextList[i];
            }
        }

        if (result == null)
        {
            result = new KeyAndUGUIText(key, text);
            _keyAndUGUITextList.Add(result);
        }

        return result;
    }

    public static string GetText(string key)
    {
        return Instance._GetText(key);
    }

    /// <summary>
    /// Reads the value for the current main language, not for any language passed by a caller.
    /// </summary>
    private string _GetText(string key)
    {
        KeyValue keyValue = GetKeyValue(key, Instance._data);

        return keyValue.values[GetLanguageIndex()];
    }

    /// <summary>
    /// keyに対応するKeyValueを探す
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="data">_dataかそれに準じたドロップ口リストのデータ</param>
    /// <returns>Keyに該当する言語リスト</returns>
    public static KeyValue GetKeyValue(string key, List<KeyValue> data)
    {
        if (data == null)
        {
            return null;
        }

        // With duplicate keys the earliest entry wins; no match returns null.
        for (int i = 0, length = data.Count; i < length; ++i)
        {
            if (data[i].key == key)
            {
                return data[i];
            }
        }

        return null;
    }
}
