/*
 * Plays a one-shot move-and-scale animation each time the object is enabled, then deactivates
 * itself. OnEnable records the starting position and scale. Update advances a time value,
 * positions the object along the curves and, at time 1, restores the start state for the next use.
 */
using UnityEngine;

public class LifeUseAnim : MonoBehaviour
{
	[SerializeField]
	private AnimationCurve animationCurveX;

	[SerializeField]
	private AnimationCurve scaleCurve;

	private float moveTime;

	private Vector2 fromPos = Vector2.zero;

	[SerializeField]
	private Vector2 toPos = Vector2.zero;

	public float moveSpeed = 1f;

	private Vector3 defaultScale = Vector3.zero;

	private Vector3 maxScaleVec = Vector3.zero;

	[SerializeField]
	private float maxScale = 2f;

	private void OnEnable()
	{
		fromPos = base.transform.localPosition;
		defaultScale = base.transform.localScale;
		maxScaleVec = new Vector3(maxScale, maxScale, maxScale);
		moveTime = 0f;
	}

	private void Update()
	{
		// moveSpeed scales progress, so 2 finishes in about half a second and 1 in about a second.
		moveTime += Time.deltaTime * moveSpeed;
		float t = animationCurveX.Evaluate(moveTime);
		// X eases by animationCurveX. Y moves linearly with moveTime.
		base.transform.localPosition = new Vector2(Mathf.Lerp(fromPos.x, toPos.x, t), Mathf.Lerp(fromPos.y, toPos.y, moveTime));
		float t2 = scaleCurve.Evaluate(moveTime);
		base.transform.localScale = Vector3.Lerp(defaultScale, maxScaleVec, t2);
		// Position and scale are reset after deactivation, so the next OnEnable reads the original
		// values again.
		if (moveTime >= 1f)
		{
			base.gameObject.SetActive(false);
			moveTime = 0f;
			base.transform.localPosition = fromPos;
			base.transform.localScale = defaultScale;
		}
	}
}
