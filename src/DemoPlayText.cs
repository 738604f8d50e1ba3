/*
 * Shows the localized caption for a demo step. The step number indexes a table of seven
 * localization keys, and numbers past the table leave the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;


public class DemoPlayText : MonoBehaviour {

    [SerializeField]
    Text demoText;
    string[] demoCharacters = { "234", "140", "236", "141", "159","142", "143" };

    public void DemoTextCheck(int demoNumber)
    {
        DemoTextWrite(demoNumber);
    }

    public void DemoTextWrite(int demoNumber)
    {
        if(demoNumber >= demoCharacters.Length) { return; }
        demoText.text = Localization.GetText(demoCharacters[demoNumber]);
    }
}
