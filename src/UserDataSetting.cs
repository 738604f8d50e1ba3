/*
 * Builds the country picker and the player-name form. Start clones a hidden template once for each
 * AIParameter.Country value, gives each clone its index and shows the frame only on the saved
 * country. Pressing a node clears all frames through CountrySelect and records the index. Nothing
 * is written to SaveData until DataSetButton saves the country, the name and the set flags. The
 * scrollbar moves to the selected country on each enable and again after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserDataSetting : MonoBehaviour
{
    //複製元の国選択
    [SerializeField] private CountrySet countrySetOriginal;
    //国選択のスクロールバー
    [SerializeField] private Scrollbar scrollbar;
    //プレーヤー名入力フィールド
    [SerializeField] private InputField playerNameInput;
    //複製した国の選択肢を管理
    [SerializeField] private List<CountrySet> countrySets = new List<CountrySet>();
    //国選択の番号
    private int countrySelectNumber;
    //プレイヤー名
    private string playerName = string.Empty;
    
    private void OnEnable()
    {
        // Runs on every enable, including the first. At that point Start has not yet loaded the
        // saved country, which is why Start starts this coroutine again.
        StartCoroutine(ScrollbarSet());
    }
    // Start is called before the first frame update
    void Start()
    {
        //国選択番号
        this.countrySelectNumber = SaveData.CountrySelect;
        //プレイヤー名
        playerName = SaveData.UserName;
        //国の設定枚数
        int countryCount = System.Enum.GetValues(typeof(AIParameter.Country)).Length;
        //元オブジェクトを非表示
        countrySetOriginal.gameObject.SetActive(false);
        // One clone is made for each country value, so RacketModelManager.CountryImages needs at
        // least that many sprites. Each clone joins the template's parent and then has its scale
        // reset to 1.
        for (int i = 0; i < countryCount; i++)
        {
            //国選択のインスタンス
            CountrySet set = Instantiate(countrySetOriginal);
            //親の指定
            set.transform.SetParent(countrySetOriginal.transform.parent);
            //スケール調整
            set.transform.localScale = new Vector3(1, 1, 1);
            //国設定
            set.NodeCountrySet(this,i);
            // CountrySelect walks this list to clear every frame.
            countrySets.Add(set);
            //選択状態なら選択枠を表示
            if (countrySelectNumber == i)
            {
                set.selectFrame.gameObject.SetActive(true);
            }
            //それ以外なら選択枠を非表示
            else
            {
                set.selectFrame.gameObject.SetActive(false);
            }
            set.gameObject.SetActive(true);
        }
        playerNameInput.text = playerName;
        StartCoroutine(ScrollbarSet());
    }

    private IEnumerator ScrollbarSet()
    {
        // Waits one frame, so the value is set only after the current frame.
        yield return null;
        // Maps the index onto 0 to 1: with 11 countries, index 5 gives 5/10 = 0.5. With only one
        // country the division is by zero.
        float scrollbarSetValue = (float)countrySelectNumber / (float)(System.Enum.GetValues(typeof(AIParameter.Country)).Length-1);
        scrollbar.value = scrollbarSetValue;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// 国選択の番号
    /// </summary>
    /// <param name="number"></param>
    public void CountrySelect(int number)
    {
        foreach(var set in countrySets)
        {
            set.selectFrame.gameObject.SetActive(false);
        }

        // Only the field changes here; SaveData is written only when DataSetButton runs.
        countrySelectNumber = number;
    }
    /// <summary>
    /// 国を変更する
    /// </summary>
    /// <param name="countryNumber">国の番号</param>
    public void CountryChenge(int countryNumber)
    {
        SaveData.CountrySelect = countryNumber;
        SaveData.CountrySelectCheck = 1;
    }
    /// <summary>
    /// プレイヤー名を読み込む
    /// </summary>
    public void PlayerNameInput()
    {
        // The name is stored only in this field until DataSetButton saves it.
        playerName = playerNameInput.text;
    }

    /// <summary>
    /// データセットボタン
    /// </summary>
    public void DataSetButton()
    {
        CountryChenge(this.countrySelectNumber);
        SaveData.UserName = playerName;
        SaveData.UserDataSet = 1;
    }

}
