/*
 * Turns a globe to face a chosen country in two eased phases: first the animated child model is
 * brought from its current pose back to zero rotation, then this object turns from its start angle
 * to the country's stored Euler angle, and the particle object is shown when that finishes.
 * CountryCheck records both start angles, turns off the Animator so it stops driving the model,
 * and starts a coroutine that arms the phases one frame later. ResetModel puts the Animator back
 * in control and restarts its current state.
 */
using System.Collections;
using UnityEngine;

public class GlobeMotion : MonoBehaviour
{
	[SerializeField]
	private GameObject particle;

	[SerializeField]
	private Animator anim;

	[SerializeField]
	private Vector3[] countryAngles;
	[SerializeField]
	private float moveSpeed = 5f;

	private Vector3 toAngle = Vector3.zero;
	private Vector3 modelStartAngle = Vector3.zero;

	private bool toRotation;
	private bool backRotation;
	private float rotationTime;
	private Vector3 startAngle = Vector3.zero;
	/// <summary>
	/// Starts at 0, so a first CountryCheck for the country whose value is 0 returns at once.
	/// </summary>
	private int startcountry;
	/// <summary>
	/// Not assigned anywhere here, so the back phase is skipped only when a country value equals
	/// 999.
	/// </summary>
	private int endcountry = 999;


	void Start () {
		particle.SetActive (false);
	}

	void Update () {
		if (backRotation) {
			rotationTime += Time.deltaTime * moveSpeed;
			// rotationTime reaches 1 after 1/moveSpeed seconds, e.g. 0.2 s at the default 5; Lerp
			// clamps t, so overshooting 1 stays on the target.
			anim.transform.localRotation = Quaternion.Lerp (Quaternion.Euler (modelStartAngle), Quaternion.Euler (Vector3.zero), rotationTime); 

			if (rotationTime >= 1.0F) {
				rotationTime = 0.0F;
				backRotation = false;
				toRotation = true;
			}
		}
		// A separate if rather than else-if, so the globe phase starts in the same frame the back
		// phase ends.
		if (toRotation) {
			rotationTime += Time.deltaTime * moveSpeed;
			transform.rotation = Quaternion.Lerp (Quaternion.Euler (startAngle), Quaternion.Euler (toAngle), rotationTime); 

			if (rotationTime >= 1.0F) {
				rotationTime = 0.0F;
				toRotation = false;
				particle.SetActive (true);
			}
		}
	}

	public void CountryCheck (AIParameter.Country country = AIParameter.Country.Japan , bool isPlayer = false) {
		if (startcountry == (int)country) {
			return;
		}
		startcountry = (int)country;
		toAngle = countryAngles [(int)country];
		// The Animator is turned off so it does not overwrite the localRotation that Update lerps.
		anim.enabled = false;
		modelStartAngle = anim.transform.eulerAngles;
		startAngle = transform.eulerAngles;
		StartCoroutine (RotationStartCount ((int)country));
	}

	IEnumerator RotationStartCount (int number) {
		// Waits one frame before arming the phases and resetting rotationTime.
		yield return null;
		particle.SetActive (false);
		backRotation = true;
		if (endcountry == number) {
			backRotation = false;
			toRotation = true;
		}
		rotationTime = 0.0F;
	}
		
	public void RotationButton () {
		CountryCheck (AIParameter.Country.Japan , false);
	}

	public void ResetModel () {
		anim.transform.rotation = Quaternion.Euler (Vector3.zero);
		anim.enabled = true;
		// Replays the current layer-0 state from normalized time 0.
		var state = anim.GetCurrentAnimatorStateInfo (0);
		anim.Play (state.fullPathHash, 0, 0f);
	}
}
