/*
 * Registers this object's Text under an integer key, looked up as its decimal string (7 becomes
 * "7"). It then passes the Text to FontManager.Incetanse.ChinieseSet when that instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LocalizationUGUICustom : MonoBehaviour
{
    public Text text;
    public int key;

    private void OnEnable()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }

        Localization.SetLocalizationText(key.ToString(), ref text);

        if(FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref text);
        }
    }
}
