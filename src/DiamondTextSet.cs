/*
 * Shows one saved counter (coins, points or lives) in a Text label and animates the shown number
 * toward the stored value instead of jumping. OnEnable snaps the display to the current value;
 * Update then steps it once per frame whenever the stored count changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondTextSet : MonoBehaviour
{
    [System.Serializable]
    public enum ItemType
    {
        Coin,
        Point,
        Life,
    }

    public ItemType itemType;

    [SerializeField]private Text uILabel;

    private float nowDiamon;

    /// <summary>
    /// Fills the label reference from the same GameObject while editing in the editor.
    /// </summary>
    void OnValidate()
    {
        if(uILabel == null)
        {
            uILabel = gameObject.GetComponent<Text>();
        }
    }

    void OnEnable()
    {

        if(uILabel == null)
        {
            uILabel = gameObject.GetComponent<Text>();

          
        }

        if(uILabel != null)
        {
        uILabel.text = HaveNum().ToString();
        }

        // Starting equal to the stored value means no count-up plays when the object is enabled.
        nowDiamon = HaveNum();
    }

    void Update()
    {
        if(uILabel != null)
        {
            CoinCheck();
        }
    }

    /// <summary>
    /// 表示している数を所持数に少しずつ近づける
    /// </summary>
    void CoinCheck()
    {
        // 表示中の数が所持数より少なければ増やしていく
        if(nowDiamon < HaveNum())
        {
            // nowDiamon 今持っているコインを出力する
            nowDiamon += 1 + Mathf.Abs(
                Mathf.Abs(HaveNum() ) - Mathf.Abs( nowDiamon )
                ) / 10;
            // 作り終わったら、コインを現在持っている枚数分と等しくする
            if(nowDiamon > HaveNum())
            {
                // Each step adds 1 plus a tenth of the remaining gap, so a gap of 100 moves by 11
                // and then 9.9 and slows as it closes; an overshoot lands exactly on the stored
                // value here.
                nowDiamon = HaveNum();
            }
        }

        // Mirrors the branch above for a stored count that is now lower than the shown one.
        if(nowDiamon > HaveNum())
        {
            // nowDiamon 今持っているコインを出力する
            nowDiamon -= 1 + Mathf.Abs(
                Mathf.Abs(HaveNum() ) - Mathf.Abs( nowDiamon )
                ) / 10;
            // 作り終わったら、コインを現在持っている枚数分と等しくする
            if(nowDiamon < HaveNum())
            {
                nowDiamon = HaveNum();
            }
        }

        // Truncated to int because the step sizes are fractional.
        uILabel.text = ((int)nowDiamon).ToString();
    }

    /// <summary>
    /// Any type other than Coin and Point falls through to the life count.
    /// </summary>
    int HaveNum()
    {
        if(itemType == ItemType.Coin)
        {
            return SaveData.CoinCount;
        }
        else if(itemType == ItemType.Point)
        {
            return SaveData.PointCount;
        }
        else  
        {
            return SaveData.LifeCount;
        }
       
    }
}
