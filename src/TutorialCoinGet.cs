/*
 * Each time this object is enabled, it hides the assigned object after activeOffTime seconds, 2.5
 * by default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialCoinGet : MonoBehaviour
{
    //表示を切り替えるオブジェ
    [SerializeField] private GameObject activeChengeObje;
    //表示している時間
    [SerializeField] private float activeOffTime = 2.5f;
    private void OnEnable()
    {
        StartCoroutine(ActiveOff());
    }
    //表示を切り替える
    private IEnumerator ActiveOff()
    {
        yield return new WaitForSeconds(activeOffTime);
        // If this GameObject is deactivated first, its coroutine stops and the object is never
        // hidden.
        activeChengeObje.SetActive(false);
    }
}
