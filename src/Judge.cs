/*
 * Shows the referee's call for a rally result and hides it again after one second. JudgeAnim turns
 * on this object and the panel for the call, then starts JudgeClose to switch both off. ZeroBounce
 * goes to the default branch, which shows no panel and starts no timer. The caller has to start
 * DeuseJudge as a coroutine. It shows the deuse object for one second and then clears the static
 * DeuseFlag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Judge : MonoBehaviour {
	//アウト、コーンタッチ、ツーバランス、レットの判定
	public enum BallJugle {
		Out,
		Net,
		TwoBounds,
		Let,
		ZeroBounce
	}
	//ジャッジの表示
	public void JudgeAnim(BallJugle judge) {
		// A MonoBehaviour cannot start a coroutine while its GameObject is inactive, so the object
		// has to be turned on before StartCoroutine.
		gameObject.SetActive(true);
		switch(judge) {
			case BallJugle.Out:
				outUI.SetActive(true);
				StartCoroutine(JudgeClose(outUI));
				break;
			case BallJugle.Net:
				netUI.SetActive(true);
				StartCoroutine(JudgeClose(netUI));
				break;
			case BallJugle.TwoBounds:
				twoBoundsUI.SetActive(true);
				StartCoroutine(JudgeClose(twoBoundsUI));
				break;
			case BallJugle.Let:
				letUI.SetActive(true);
				StartCoroutine(JudgeClose(letUI));
				break;
			default:
				break;
		}
	}
	//ジャッジ表示オフ
	IEnumerator JudgeClose(GameObject closeObje) {
		// When calls overlap, each one turns off this whole object when its own second is up.
		yield return new WaitForSeconds(1);
		closeObje.SetActive(false);
		gameObject.SetActive(false);

	}
	[SerializeField]
	private GameObject outUI;
	[SerializeField]
	private GameObject netUI;
	[SerializeField]
	private GameObject twoBoundsUI;
	[SerializeField]
	private GameObject letUI;
	[SerializeField]
	private GameObject deuse;
	/// <summary>
	/// Only DeuseJudge sets this static flag back to false.
	/// </summary>
	public static bool DeuseFlag = false;
	public IEnumerator DeuseJudge() {
		gameObject.SetActive(true);
		deuse.SetActive(true);
		yield return new WaitForSeconds(1f);
		DeuseFlag = false;
		deuse.SetActive(false);
		gameObject.SetActive(false);
	}
}
