/*
 * One display state of a stage node: next, locked or cleared. TableImageSet labels it "Stage N"
 * and sets the table sprite. It also picks the country sprite by number from RacketModelManager's
 * CountryImages, which needs an entry at that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectState : MonoBehaviour
{

    [SerializeField]
    Text stageNumberText;

    [SerializeField]
    Image tabelImage;

    [SerializeField]
    Image countryImage;


    public void TableImageSet(int stageNumber,Sprite imageSprite, int countryNumber)
    {
        stageNumberText.text = "Stage " + stageNumber.ToString();
        tabelImage.sprite = imageSprite;
        countryImage.sprite = RacketModelManager.Instance.CountryImages[countryNumber];
    }

}
