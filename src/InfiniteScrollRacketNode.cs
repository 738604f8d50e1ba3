/*
 * Raises a racket node and shrinks its shadow as the node nears the horizontal centre of a frame.
 * While the node is within half its own width of that centre, it reports its racket to the owning
 * set. The set calls Initialize once, NodeRacketSet whenever the node is recycled, and NodeUpdate
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InfiniteScrollRacketNode : MonoBehaviour
{
	[SerializeField]
	private Image racketImage;
	[SerializeField]
	private RectTransform shadow;
	[SerializeField]
	private RectTransform canvasFrame;

	private InfiniteScrollRacketSet racketScrollRacketSet;
	public RectTransform nodeRect;
	private PointerEventData eventData;
	private Vector2 shadowSize = Vector2.zero;
	public int nodeRacketNumber = 0;

	private void OnEnable()
	{
		eventData = new PointerEventData(EventSystem.current);
	}

	public void Initialize(InfiniteScrollRacketSet racketScrollRacketSet)
	{
		this.racketScrollRacketSet = racketScrollRacketSet;
		shadowSize = shadow.sizeDelta;
	}

	public void NodeRacketSet(int nodeRacketNumber)
	{
		this.nodeRacketNumber = nodeRacketNumber;
		RacketModelManager.Instance.RacketImageSet(nodeRacketNumber, racketImage);
	}

	//スクロールの中心に近い程大きくする	行が少ないので必ず中心に来るとは限らない
	public void NodeUpdate()
	{
		eventData.position = canvasFrame.transform.position;
		// Converts the frame's world position into this node's local space, so the absolute x is
		// the node's horizontal distance from that centre.
		Vector3 pos = transform.InverseTransformPoint(eventData.position);
		float posPositive = Mathf.Abs(pos.x);
		// Example: at 10 units from the centre the image is lifted by (40/50)*75 = 60 and the
		// shadow is scaled by 1 - 0.8/2 = 0.6; at the centre the lift is 75 and the shadow is
		// halved.
		if (posPositive < nodeRect.sizeDelta.x / 2)
		{
			racketImage.transform.localPosition = new Vector2(racketImage.transform.localPosition.x, ((50f - posPositive) / 50f) * 75);
			shadow.sizeDelta = shadowSize * (1f - ((50f - posPositive) / 50f / 2));
			RacketSelectAction();
		}
		else
		{
			racketImage.transform.localPosition = new Vector2(racketImage.transform.localPosition.x, 0);
			shadow.sizeDelta = shadowSize;
		}
	}

	private void RacketSelectAction()
	{
		racketScrollRacketSet.RacketSelectAction(nodeRacketNumber);
	}
}
