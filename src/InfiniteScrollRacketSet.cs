/*
 * Runs a horizontal racket picker that recycles a fixed pool of node clones so that the list of
 * open rackets appears to loop. Initialize clones the template, centres the chosen racket and sets
 * the list cursors. RacketScrollSetUpdate is then called every frame. It snaps the view to whole
 * steps after a drag, lets each node scale itself and report the centred racket, and moves the
 * node that leaves one edge over to the other edge with the next racket number. leftNextNumber and
 * rightNextNumber index the open list just outside each end of the pool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class InfiniteScrollRacketSet : MonoBehaviour
{
	[SerializeField]
	private ScrollRect scroView;
	[SerializeField]
	private RectTransform view;
	[SerializeField]
	private int insNodeNumber = 10;
	[SerializeField]
	private InfiniteScrollRacketNode nodeOriginal;

	private OffLineBattleSettingManager offLineBattleSettingManager;
	private bool isPlayer1;
	private int lightNumber = 0;
	private int leftNumer = 0;
	private List<InfiniteScrollRacketNode> nodeList = new List<InfiniteScrollRacketNode>();
	private List<int> infinitNumbers = new List<int>();
	private float nodeValueDiffelence;
	private Vector2 viewOldPos = Vector2.zero;
	private float leftChengePos;
	private float rightChengePos;
	private float leftSetPos;
	private float rightSetPos;
	private int leftNextNumber;
	private int rightNextNumber;
	private float nodeXSize;
	private bool complementMove;		//補完移動
	private float complementStartPos;
	private float complementEndPos;
	private float complementTime = 0;

	public void Initialize(int selectRacketNumber, List<int> openRacketNumbers, bool isPlayer1, OffLineBattleSettingManager offLineBattleSettingManager)
	{
		infinitNumbers = openRacketNumbers;
		this.isPlayer1 = isPlayer1;
		this.offLineBattleSettingManager = offLineBattleSettingManager;
        nodeXSize = nodeOriginal.nodeRect.sizeDelta.x;
		nodeOriginal.gameObject.SetActive(true);
		bool limitingOver = false;
        // Clones at most insNodeNumber nodes; limitingOver is set only when the pool reaches that
        // cap, and only then is wrap-around numbering used.
        for (int i = 0; i < infinitNumbers.Count && i < insNodeNumber; i++)
		{
			InfiniteScrollRacketNode node = Instantiate(nodeOriginal);
			node.transform.SetParent(nodeOriginal.transform.parent);
			node.transform.localScale = new Vector3(1, 1, 1);
			node.transform.localEulerAngles = Vector3.zero;
			node.gameObject.name = i.ToString();
			node.Initialize(this);
			nodeList.Add(node);
            if (i == insNodeNumber - 1)
                limitingOver = true;
		}

		nodeOriginal.gameObject.SetActive(false);

		//中心の番号を設置する番号に合わせる
		int centerNumber = 0;
        // Takes the last index whose racket matches the selection; if none matches, the centre
        // stays at index 0.
        for (int i = 0; i < infinitNumbers.Count; i++)
        {
			if (infinitNumbers[i] == selectRacketNumber)
			{
				if (i < infinitNumbers.Count)
                    centerNumber = i;
			}
		}

		int number = centerNumber;
		if (limitingOver)
		{
			// Starts numbering half a pool to the left so the selection lands in the middle. For
			// example, with 15 open rackets, 10 nodes and the selection at index 2, 2 - 5 = -3
			// wraps to 12. The nodes then get indexes 12, 13, 14 and 0 to 6, rightNextNumber ends
			// at 7 and leftNextNumber is 11.
			number = number - (nodeList.Count / 2);
			if (number < 0)
			{
				if (infinitNumbers.Count <= 1)
				{
					number = 0;
				}
				else
				{
					if (Mathf.Abs(number) > infinitNumbers.Count)
					{
						number = number % infinitNumbers.Count;
					}
					number = infinitNumbers.Count + number;
				}
			}
		}

		//左端を取得しておく
		leftNextNumber = number - 1;
		if (leftNextNumber < 0)
		{
			leftNextNumber = infinitNumbers.Count - 1;
		}

		//ノードに番号を設置
		for (int i = 0; i < nodeList.Count; i++)
        {
			if (limitingOver)
			{
				nodeList[i].NodeRacketSet(infinitNumbers[number]);
				number++;
				if (number >= infinitNumbers.Count)
				{
					number = 0;
				}
			}
			else
			{
				nodeList[i].NodeRacketSet(infinitNumbers[i]);
			}
		}
		rightNextNumber = number;

		//子要素順番を設定
		nodeValueDiffelence = (1f / (nodeList.Count - 1));
		leftSetPos = -100;
		rightSetPos = 0;
		// Nodes sit at 0, one width, two widths and so on. rightSetPos ends one width past the
		// last node and leftSetPos starts at -100; these are the slots the next warps use.
		for (int i = 0; i < nodeList.Count; i++)
		{
			nodeList[i].transform.localPosition = new Vector2(rightSetPos, 0);
			rightSetPos = ((i + 1) * nodeXSize);
		}

		//位置を設定
		int viewSetNumber = 0;
		if (limitingOver) viewSetNumber = nodeList.Count / 2;
		else viewSetNumber = number;
		// Shifting the view left by viewSetNumber widths puts that node at the view origin; the
		// warp thresholds start one width either side of this position.
		view.localPosition = new Vector2(-(nodeXSize * viewSetNumber), 0);
		leftChengePos = view.transform.localPosition.x + (nodeXSize);
		rightChengePos = view.transform.localPosition.x - (nodeXSize);
	}

	public void RacketScrollSetUpdate()
	{
		if (complementMove)
		{
			// Advancing at ten units per second finishes the snap in about 0.1 seconds; on the
			// final frame, control falls through to the normal handling.
			complementTime += Time.deltaTime * 10f;
			view.localPosition = new Vector2(Mathf.Lerp(complementStartPos, complementEndPos, complementTime), view.localPosition.y);
			if (complementTime >= 1f)
			{
				complementMove = false;
			}
			else
			{
				NodeUpdate();
				return;
			}
		}

		if (!Input.GetMouseButton(0))
		{
			// Snaps only when the pointer is up and the view moved by less than one unit but not
			// by zero since the last frame. For example, -237.4 / 100 rounds to -2, giving a
			// target of -200.
			if (Mathf.Abs(viewOldPos.x - view.localPosition.x) < 1f)
			{
				if (viewOldPos.x != view.localPosition.x)
				{
					float pos = view.localPosition.x;
					pos = Mathf.RoundToInt(pos / 100);
					pos *= 100;
					scroView.StopMovement();

					complementStartPos = view.localPosition.x;
					complementEndPos = pos;
					complementTime = 0;
					complementMove = true;
					if (Input.GetMouseButtonUp(0))
					{
						Debug.Log(viewOldPos.x + " : " + view.localPosition.x);
					}
				}
			}
		}
		viewOldPos = view.localPosition;

		// With fewer than 10 nodes nothing is recycled; instead the view is clamped between 0 and
		// minus (Count - 1) node widths.
		if (nodeList.Count < 10)
		{
			if (view.localPosition.x > 0)
			{
				view.localPosition = new Vector2(0, view.localPosition.y);
			}
			else if (view.localPosition.x < -((nodeList.Count - 1) * nodeOriginal.nodeRect.sizeDelta.x))
			{
				view.localPosition = new Vector2(-((nodeList.Count - 1) * nodeOriginal.nodeRect.sizeDelta.x), view.localPosition.y);
			}
			NodeUpdate();
			return;
		}

		//はみ出ているノードを捜索
		NodeUpdate();

        // At most one node moves per frame. Dragging left past rightChengePos moves the first node
        // to the right slot and rotates the list one place left. The slots then shift right and
        // the thresholds shift left by one width, so list order keeps matching on-screen order.
        if (view.localPosition.x < rightChengePos)
		{
            InfiniteScrollRacketNode warpNode = nodeList[0];
            warpNode.transform.SetSiblingIndex(nodeList.Count);
            warpNode.transform.localPosition = new Vector2(rightSetPos, 0);
			leftSetPos += nodeXSize;
            rightSetPos += nodeXSize;
			//配列をスライド
			for (int i = 0; i < nodeList.Count; i++)
			{
				if (i != nodeList.Count - 1)
				{
					nodeList[i] = nodeList[i + 1];
				}
				else
				{
					nodeList[i] = warpNode;
				}
			}
			leftChengePos -= nodeXSize;
            rightChengePos -= nodeXSize;
            RightWarpAction(warpNode);
        }
		else if (view.localPosition.x > leftChengePos)
		{
			// Mirror of the right warp: the last node goes to the left slot and the list rotates
			// one place right.
			InfiniteScrollRacketNode warpNode = nodeList[nodeList.Count - 1];
            warpNode.transform.SetSiblingIndex(1);
            warpNode.transform.localPosition = new Vector2(leftSetPos, 0);
			leftSetPos -= nodeXSize;
            rightSetPos -= nodeXSize;
            //配列をスライド
            for (int i = nodeList.Count - 1; i >= 0; i--)
			{
				if (i != 0)
				{
					nodeList[i] = nodeList[i - 1];
				}
				else
				{
					nodeList[i] = warpNode;
				}
			}
			leftChengePos += nodeXSize;
			rightChengePos += nodeXSize;
			LeftWarpAction(warpNode);
        }
	}

	private void NodeUpdate()
	{
		for (int i = 0; i < nodeList.Count; i++)
		{
			nodeList[i].NodeUpdate();
		}
	}

	private void RightWarpAction(InfiniteScrollRacketNode warpNode)
	{
		// The recycled node takes the racket after the current right end. Both cursors then step
		// right, wrapping at the list end, so leftNextNumber stays just before the new first node.
		warpNode.NodeRacketSet(infinitNumbers[rightNextNumber]);
		rightNextNumber++;
		if (rightNextNumber >= infinitNumbers.Count)
		{
			rightNextNumber = 0;
		}

		leftNextNumber++;
		if (leftNextNumber >= infinitNumbers.Count)
		{
			leftNextNumber = 0;
		}
	}

	private void LeftWarpAction(InfiniteScrollRacketNode warpNode)
	{
		// The recycled node takes the racket before the current left end; both cursors then step
		// left, wrapping to the last index.
		warpNode.NodeRacketSet(infinitNumbers[leftNextNumber]);
		rightNextNumber--;
		if (rightNextNumber < 0)
		{
			rightNextNumber = infinitNumbers.Count - 1;
		}

		leftNextNumber--;
		if (leftNextNumber < 0)
		{
			leftNextNumber = infinitNumbers.Count - 1;
		}
	}

	/// <summary>
	/// Every node within half a width of the centre calls this on each frame, so the stored choice
	/// and the status display follow the scroll continuously.
	/// </summary>
	public void RacketSelectAction(int racketNumber)
	{
		if (isPlayer1)
			OffLineBattleSettingManager.Player1Racket = racketNumber;
		else OffLineBattleSettingManager.Player2Racket = racketNumber;
		offLineBattleSettingManager.ParameterChenge(isPlayer1, racketNumber);
	}
}
