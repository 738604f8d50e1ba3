/*
 * Controls one entry in a scrolling racket selection list. InsSet gives the entry its racket
 * number and shows the matching rarity frame; RacketSelectButton forwards taps to the manager.
 * NodeUpdate compares this entry's position with the canvas frame's: more than 4000 units away
 * vertically it hides its contents, and within 75 units it becomes the centred entry, telling the
 * manager to select or deselect its racket and update the model according to setOn. The two lock
 * methods switch between showing unlock conditions and a gacha lock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RacketSelectParameter : MonoBehaviour
{
	public RacketSelectManager manager;

	//ボタンのセレクト
	public GameObject selectOn;
	//ロック表示
	public GameObject lockImage;
	//ラケットの画像
	public Image racketImage;

	public GameObject worldLock;
	public GameObject stageLock;
	public GameObject gachaLock;

	public Text worldOpenRankText;
	public Text stageOpenRackText;

	//ラケットの番号
	private int number;
	public Button purchaseButton;

	public bool toll;

	public RacketSelectManager SetManager {
		set {
			manager = value;
		}
	}
	public int GetNumber {
		get{ return number; }
	}
	[SerializeField]
	private GameObject canvasFrame;
	[SerializeField]
	private Image nodeFrame;
	[SerializeField]
	private GameObject nodeParent;
	[SerializeField]
	private Color selectColor;
	[SerializeField]
	private Color notSelectColor;
	[SerializeField]
	private GameObject[] rarityFrame;
	/// <summary>
	/// Created in Start; NodeUpdate does nothing until then.
	/// </summary>
	PointerEventData eventData;
	/// <summary>
	/// Tracks visibility so nodeParent is only toggled when the state changes.
	/// </summary>
	bool inScreen;
	public bool setOn;
	/// <summary>
	/// Latches so the manager calls fire once each time the entry enters the 75-unit band, and
	/// clears when it leaves.
	/// </summary>
	bool setRacket;

	void Start () {
		// uGUI要素用にPointerEventDataのインスタンスを生成
		eventData = new PointerEventData(EventSystem.current);

	}

	//ホームなどに戻った時に選択中か
	public void NodeUpdate () {
		if (eventData == null) {
			return;
		}
		eventData.position = canvasFrame.transform.position;
		// Converts the frame's world position into this entry's local space, so y is the vertical
		// distance to the frame.
		Vector3 localPos = transform.InverseTransformPoint (eventData.position);
		// At exactly 4000 neither branch runs and the current visibility is kept.
		if (Mathf.Abs (localPos.y) < 4000 && !inScreen) {
			inScreen = true;
			nodeParent.SetActive (true);
		} else if (Mathf.Abs (localPos.y) > 4000 && inScreen) {
			inScreen = false;
			nodeParent.SetActive (false);
		}
		// Selection is skipped while hidden or while the manager reports a touch scroll.
		if (!inScreen || manager.TouchScroll) {
			return;
		}
		if (!setRacket && Mathf.Abs (localPos.y) < 75) {
			setRacket = true;
			if (setOn) {
				nodeFrame.color = selectColor;
				// Selected content sits at x 0; unselected content is shifted to x -65.
				nodeParent.GetComponent<RectTransform> ().localPosition = new Vector3 (0.0F, 0.0F, 0.0F);
				manager.RacketSelect (number);
				manager.selectNodeNumber = number;
			} else {
				nodeFrame.color = notSelectColor;
				nodeParent.GetComponent<RectTransform> ().localPosition = new Vector3 (-65.0F, 0.0F, 0.0F);
				manager.NotRacketSelect (number);
			}
			manager.ModelCheck(number , setOn);
		} else if (Mathf.Abs (localPos.y) >= 75) {
			setRacket = false;
			nodeParent.GetComponent<RectTransform> ().localPosition = new Vector3 (-65.0F, 0.0F, 0.0F);
			nodeFrame.color = notSelectColor;
		}
	}

	public void NonSelectOpenRacket(int worldRank , int stageNumber) {
		worldLock.SetActive (true);
		stageLock.SetActive (true);
		gachaLock.SetActive (false);
		worldOpenRankText.text = worldRank.ToString ();
		stageOpenRackText.text = stageNumber.ToString ();
	}
	public void NonSelectGachaRacket() {
		worldLock.SetActive (false);
		stageLock.SetActive (false);
		gachaLock.SetActive (true);
	}

	public void RacketSelectButton () {
		manager.RacketNumber = this.number;
		// Passes the inverse of setOn, so a tap requests the opposite of the current set state.
		manager.Select (!setOn , number);
		manager.TouchScrollSet (number);
	}

	public void InsSet(int number , int rarity) {
		this.number = number;
		// Only the frame whose index equals rarity is shown; e.g. rarity 2 with four frames shows
		// index 2, and an out-of-range rarity shows none.
		for (int i = 0; i < rarityFrame.Length; i++) {
			if (i == rarity) {
				rarityFrame [i].SetActive (true);
			} else {
				rarityFrame [i].SetActive (false);
			}
		}
	}
}
