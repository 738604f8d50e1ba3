/*
 * Plays the first and second gacha sound effects when the gacha animation's events call BoxMoveSE
 * and BoxOpenSe.
 */
using UnityEngine;

public class GachaSound : MonoBehaviour
{
    //アニメーションに貼り付けているイベントから呼び出し
    public void BoxMoveSE()
    {
        SoundManager.PlaySe(SoundName.Se.SE_Gacha_1);
    }

    //アニメーションに貼り付けているイベントから呼び出し
    public void BoxOpenSe()
    {
        SoundManager.PlaySe(SoundName.Se.SE_Gacha_2);
    }

    //アニメーションに貼り付けているイベントから呼び出し
    public void RacketGetSe()
    {
    }
}
