/*
 * A country choice in the country list: UserDataSetting gives it an index, which picks its sprite,
 * and pressing it reports that index back and shows this node's selection frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountrySet : MonoBehaviour
{
    //国の番号
    [SerializeField]private int countryNumber;
    //国のイメージ
    [SerializeField] private Image countryImage;
    //選択枠
    public Image selectFrame;
    //ユーザーデータ設定
    private UserDataSetting userDataSetting;

    public void NodeCountrySet(UserDataSetting userDataSetting,int number)
    {
        this.userDataSetting = userDataSetting;
        this.countryNumber = number;
        countryImage.sprite = RacketModelManager.Instance.CountryImages[number];
    }

    public void CountrySetButton()
    {
        // The order matters: CountrySelect hides the frame of every node, so this frame has to be
        // turned on after that call.
        userDataSetting.CountrySelect(this.countryNumber);
        selectFrame.gameObject.SetActive(true);
    }
}
