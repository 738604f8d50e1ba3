/*
 * Shows one racket name and its draw chance as a row in the gacha odds list.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaPercentNode : MonoBehaviour
{
    [SerializeField] Text nameText;
    [SerializeField] Text percentText;

    public void PercentSet(string name,string percent)
    {
        nameText.text = name;
        percentText.text = percent;
    }
}
