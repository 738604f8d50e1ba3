using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The title's "rate this app" dialog. It counts the visits to Title and shows itself every
/// ServerSave.TitleRateDialogShowCount visits while the server has it on and the app is not rated.
/// </summary>
public class RateDialogTitle : MonoBehaviour
{
    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text messageText;

    [SerializeField]
    private Text rateButtonText;

    public void RateCheck()
    {
        if (ServerSave.TitleRateDialogActive != 1 || SaveData.AppRateFlg != 0)
        {
            return;
        }

        SaveData.TitleAppRateCount++;
        if (SaveData.TitleAppRateCount < ServerSave.TitleRateDialogShowCount)
        {
            return;
        }
        SaveData.TitleAppRateCount = 0;

        // The server's texts replace the dialog's own ones when it gives them.
        bool japanese = Language.NowLanguage == Language.LANGUAGE.Japanese;
        TextSet(titleText, japanese ? ServerSave.RateDialogTitleJP4 : ServerSave.RateDialogTitleUS4);
        TextSet(messageText, japanese ? ServerSave.RateDialogMessageJP4 : ServerSave.RateDialogMessageUS4);
        TextSet(rateButtonText, japanese ? ServerSave.RateDialogRateButtonJP4 : ServerSave.RateDialogRateButtonUS4);
        gameObject.SetActive(true);
    }

    void TextSet(Text text, string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            text.text = value;
        }
    }

    /// <summary>
    /// Opens the store page; the dialog is not shown again.
    /// </summary>
    public void RateButton()
    {
        SaveData.AppRateFlg = 1;
        Application.OpenURL(SaveData.MarketURL);
        CloseButton();
    }

    public void CloseButton()
    {
        gameObject.SetActive(false);
    }
}
