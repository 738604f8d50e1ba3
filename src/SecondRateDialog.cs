using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The second "rate this app" prompt after a match, for players who have not rated yet. The server
/// switches it on and gives the number of matches between prompts and its texts.
/// </summary>
public class SecondRateDialog : MonoBehaviour
{
    public static int ServerSecondRateUseFlg;
    public static int ServerSecondRateCountMax;
    public static string secondRateMeesageString;
    public static string secondRateButtonYString;
    public static string secondRateButtonNoString;

    [SerializeField] private Text messageText;
    [SerializeField] private Text yesButtonText;
    [SerializeField] private Text noButtonText;

    /// <summary>
    /// Shows the prompt after a won match (result 0) once enough matches have passed. Returns
    /// whether it showed.
    /// </summary>
    public bool Initialize(int result)
    {
        if (ServerSecondRateUseFlg != 1 || result != 0 || SaveData.AppRateFlg != 0 || SaveData.SecondAppRateFlg != 0
            || SaveData.SecondAppRateCount < ServerSecondRateCountMax)
        {
            return false;
        }
        SaveData.SecondAppRateCount = 0;
        TextSet(messageText, secondRateMeesageString);
        TextSet(yesButtonText, secondRateButtonYString);
        TextSet(noButtonText, secondRateButtonNoString);
        gameObject.SetActive(true);
        return true;
    }

    void TextSet(Text text, string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            text.text = value;
        }
    }

    /// <summary>
    /// Opens the store page; no rate prompt shows again.
    /// </summary>
    public void YesButton()
    {
        SaveData.SecondAppRateFlg = 1;
        SaveData.AppRateFlg = 1;
        Application.OpenURL(SaveData.MarketURL);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Asks again after ServerSecondRateCountMax more matches.
    /// </summary>
    public void NoButton()
    {
        gameObject.SetActive(false);
    }
}
