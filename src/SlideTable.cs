/*
 * Slides the table along z when the ball hits it. Each slide moves by slideVolume over 1/moveSpeed
 * seconds and updates the edge setting every frame from how far the table has moved. When the
 * rally ends, the table goes back to its start position at double speed and the edges are reset. x
 * and y are always held at their starting values.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideTable : MonoBehaviour {
	private Vector3 defaultPosition = Vector3.zero;
	private Vector3 moveStartPos = Vector3.zero;
	private Vector3 moveEndPos = Vector3.zero;
	private float moveTime;
	private bool moveCheck = false;
	private bool backMove;

	[SerializeField]
	private Vector3 slideVolume = Vector3.zero;
	[SerializeField]
	private float moveSpeed = 1f;
	[SerializeField]
	private GameControllerBase gameControllerBase;
	[SerializeField]
	private bool moveRight;
	[SerializeField]
	private BallBase ball;
	[SerializeField]
	private EdgeSetting edgeSet;

	void Start () {
		defaultPosition = transform.localPosition;
	}
	void Update () {
		//ラリー終了
		if(ball.rallyEnd && backMove == false) {
			moveStartPos = transform.localPosition;
			moveEndPos = defaultPosition;
			moveTime = 0;
			// Cancels any slide that is in progress, so the return takes over.
			moveCheck = false;
			backMove = true;
			edgeSet.EdgeReset();
		}
		//ラリー終了時の動き
		if(backMove) {
			// Doubling the speed halves the return time; with moveSpeed 1 it takes 0.5 s.
			moveTime += Time.deltaTime * moveSpeed * 2;
			transform.localPosition = new Vector3(defaultPosition.x, defaultPosition.y, Mathf.Lerp(moveStartPos.z, moveEndPos.z, moveTime));
			if(moveTime >= 1) {
				backMove = false;
				moveTime = 0;
			}
		}
		//台が動くギミック
		if(moveCheck) {
			moveTime += Time.deltaTime * moveSpeed;
			transform.localPosition = new Vector3(defaultPosition.x, defaultPosition.y, Mathf.Lerp(moveStartPos.z, moveEndPos.z, moveTime));
			//台が動いた量
			float edgeChengeCheck = Mathf.Abs(transform.localPosition.z - defaultPosition.z);
			//移動エッジ
			edgeSet.EdgeSet(0.65f + edgeChengeCheck, 0.65f + edgeChengeCheck, moveRight, new Vector3(edgeSet.NetSurporterDefaultPos.x, edgeSet.NetSurporterDefaultPos.y, edgeSet.NetSurporterDefaultPos.z + edgeChengeCheck), !moveRight, new Vector3(edgeSet.NetSurporterDefaultPos_1.x, edgeSet.NetSurporterDefaultPos_1.y, edgeSet.NetSurporterDefaultPos_1.z - edgeChengeCheck), new Vector3(edgeSet.GetDefalutNetSize.x, edgeSet.GetDefalutNetSize.y, edgeSet.GetDefalutNetSize.z + edgeChengeCheck));
			if(moveTime >= 1) {
				moveTime = 0;
				moveCheck = false;
			}
		}
	}
	private void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Ball") {
			//発動条件
			if(ball.noHit || ball.rallyEnd || gameControllerBase.serveInterval) {
				return;
			}
			// A new hit during a slide starts a fresh slide from the current position.
			moveStartPos = transform.localPosition;
			moveEndPos = transform.localPosition + slideVolume;
			moveTime = 0;
			//台が動きすぎないように
			if(Mathf.Abs(moveEndPos.z) > 0.8f) {
				float overnumber = 0.8f;
				if(slideVolume.z < 0) {
					overnumber = -0.8f;
				}
				moveEndPos = new Vector3(defaultPosition.x, defaultPosition.y, overnumber);
			}
			moveCheck = true;
		}
	}
}
