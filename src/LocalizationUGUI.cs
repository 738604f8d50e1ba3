/*
 * On each enable, registers this object's Text under a key so it shows that key's current-language
 * string.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LocalizationUGUI : MonoBehaviour
{
    public Text text;
    public string key;

    void OnEnable()
    {
        if(text == null)
        {
            text = GetComponent<Text>();
        }

        Localization.SetLocalizationText(key, ref text);
    }
}
