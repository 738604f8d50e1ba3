/*
 * Shows a popup for a newly obtained racket. RacketGetSet fills in the message, turns on only the
 * rarity effect whose index equals the racket's rarity, and sets the racket image. It then starts
 * DialogAcrive, which reveals the frames after four seconds and removes the touch blocker one
 * second later. CloseDialog only hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RacketOpenDialog : MonoBehaviour
{
    [SerializeField] Text getText;
    [SerializeField] GameObject[] rarityEffects;
    [SerializeField] Image racketImage;
    [SerializeField] GameObject backFrame;
    [SerializeField] GameObject frame;
    [SerializeField] GameObject nonTouchFilter;
    public void RacketGetSet(bool getIsWorldTour, int getNumber)
    {
        backFrame.SetActive(false);
        frame.SetActive(false);
        // The filter stays on for the five seconds DialogAcrive takes, so the popup cannot be
        // touched until the frames are shown.
        nonTouchFilter.SetActive(true);
        gameObject.SetActive(true);

        string message = string.Empty;
        // The message differs only by whether the racket came from a cleared stage or a cleared
        // ranking.
        if(getIsWorldTour)
            message = "ステージをクリアしたので\n新しいラケットを獲得しました。";
        else
            message = "ランキングをクリアしたので\n新しいラケットを獲得しました。";

        getText.text = message;

        // The array index is matched against the rarity value, so a rarity outside the array's
        // range leaves every effect off.
        for(int i = 0;i < rarityEffects.Length; i++)
        {
            if(i == RacketData.racketModlData[getNumber].rarity)
                rarityEffects[i].SetActive(true);
            else
                rarityEffects[i].SetActive(false);
        }

        RacketModelManager.Instance.RacketImageSet(getNumber, racketImage);
        StartCoroutine(DialogAcrive());
    }

    IEnumerator DialogAcrive()
    {
        yield return new WaitForSeconds(4f);

        backFrame.SetActive(true);
        frame.SetActive(true);

        yield return new WaitForSeconds(1f);

        nonTouchFilter.SetActive(false);
    }

    public void CloseDialog()
    {
        gameObject.SetActive(false);
    }
}
