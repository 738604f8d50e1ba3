/*
 * Lets table gimmicks drop one at a time and narrows the CPU's aiming range to match. Gimmicks
 * report themselves through FallCheck, which also starts a timer. If the rally is still running
 * after timeMax seconds, Fall drops one of the reported gimmicks at random. When the dropped table
 * sits at z <= -1, its x position is turned into a pair of edge limits. These limits build up over
 * the rally and pull the enemy's AimSidePositionRight and AimSidePositionLeft inward. Once
 * ball.rallyEnd is set, Update clears all state and puts both aim limits back to 0.65.
 */
using System.Collections.Generic;
using UnityEngine;

public class FallOutManager : MonoBehaviour {
	[SerializeField]
	private BallBase ball;
	[SerializeField]
	private EnemyAI enemy;
	private List<FallOutGimmick> fallOutList = new List<FallOutGimmick>();

	//FallPosがプラスの時
	[SerializeField]
	private List<float> fallPosListRight = new List<float>();

	//FallPosがマイナスの時
	[SerializeField]
	private List<float> fallPosListLeft = new List<float>();

	//インターバル
	[SerializeField]
	private float timeMax = 0.2f;
	private bool fallCheck = false;
	private float timeCheck = 0.0f;

	//落とすギミックのマネージャー
	//フォールタイミングの管理
	void Update () {
		// The timer only runs while a report is pending and the rally continues. It is reset
		// before Fall is called, so any report that comes in after this can start a fresh
		// interval.
		if(fallCheck && !ball.rallyEnd == true) {
			timeCheck += Time.deltaTime;
			if(timeCheck >= timeMax) {
				fallCheck = false;
				timeCheck = 0.0f;
				Fall();
			}
		}
		//ラリー終了後の処理
		if(ball.rallyEnd) {
			// This runs on every frame while rallyEnd stays true. FallCheck rejects reports in
			// that state, so nothing builds up until the next rally.
			fallPosListRight.Clear();
			fallPosListLeft.Clear();
			//CPUのアルゴを元に戻す処理
			//移動エッジの初期化
			if(enemy != null) {
				enemy.AimSidePositionRight = 0.65f;
				enemy.AimSidePositionLeft = 0.65f;
			}
			timeCheck = 0.0f;
			fallCheck = false;
			fallOutList.Clear();
		}
	}
	/// <summary>
	/// Several reports made within one interval all wait in the list, but only one of them will
	/// fall.
	/// </summary>
	public void FallCheck(FallOutGimmick gimmick) {
		if(ball.rallyEnd) return;
		fallOutList.Add(gimmick);
		fallCheck = true;
	}
	private void Fall() {
		if(ball.rallyEnd == false) {
			// The integer overload of Random.Range leaves out the upper bound, so i always falls
			// between 0 and Count - 1.
			int i = UnityEngine.Random.Range(0, fallOutList.Count);
			fallOutList[i].Fall();
			// Only tables on the z <= -1 side change the enemy's edges. Drops on the other side
			// still fall, but the limits stay as they are.
			if(fallOutList[i].transform.position.z <= -1) {
				FallPosCheck(fallOutList[i].transform.position);
			}
		}
		fallOutList.Clear();
	}
	//台の落ちる位置によって移動エッジの位置を決める
	private void FallPosCheck(Vector3 fallPos) {
		// Example: a drop at x = 0.45 adds 0.05 to the right list and -0.4 to the left list. Both
		// lists keep every drop made during the rally.
		if(fallPos.x >= 0.6f) {
			fallPosListRight.Add(0.35f);
			fallPosListLeft.Add(-0.7f);
		}
		else if(fallPos.x >= 0.3f) {
			fallPosListRight.Add(0.05f);
			fallPosListLeft.Add(-0.4f);
		}
		else if(fallPos.x <= -0.6f) {
			fallPosListRight.Add(-0.7f);
			fallPosListLeft.Add(0.35f);
		}
		else if(fallPos.x <= -0.3f) {
			fallPosListRight.Add(-0.4f);
			fallPosListLeft.Add(0.05f);
		}
		else {
			fallPosListRight.Add(-0.1f);
			fallPosListLeft.Add(-0.1f);
		}
		fallPosListRight.Sort();
		fallPosListLeft.Sort();
		EdgeCheck();
	}
	//台が落ちて移動エッジがくる位置にあった場合
	private void EdgeCheck() {
		if(enemy == null) {
			return;
		}
		// The lists are sorted in ascending order, so walking from the end tries the largest limit
		// first. That lets the edge step down one value at a time.
		for(int i = 0; i < fallPosListRight.Count; i++) {
			int j = fallPosListRight.Count - 1 - i;
			enemy.AimSidePositionRight = EdgeMathf(enemy.AimSidePositionRight, fallPosListRight[j]);
		}
		for(int i = 0; i < fallPosListLeft.Count; i++) {
			int j = fallPosListLeft.Count - 1 - i;
			enemy.AimSidePositionLeft = EdgeMathf(enemy.AimSidePositionLeft, fallPosListLeft[j]);
		}
	}
	//移動エッジの計算処理
	private float EdgeMathf(float enemyAdge, float checkEdge) {
		//移動エッジの位置の差がある数値以上なら変更
		if(enemyAdge <= checkEdge + 0.35f) {
			// The edge moves to checkEdge only when checkEdge is no more than 0.35 below it.
			// Example: starting from 0.65, the right list [0.05, 0.35] gives 0.35 (since 0.65 <=
			// 0.70) and then 0.05 (since 0.35 <= 0.40). A lone -0.4 would leave 0.65 unchanged.
			enemyAdge = checkEdge;
		}
		return enemyAdge;
	}
}
