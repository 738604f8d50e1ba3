/*
 * Sets the enemy's aim limits from where a sliding table is. The side is latched from the sign of
 * z and stays the same at exactly 0. On the positive side, the right limit is 0.8 within 0.3 of
 * the net and 0.4 farther out. On the other side, the left limit is 0.8 at |z| >= 1 and 0.4 closer
 * in. With no enemy assigned the component turns itself off.
 */
using UnityEngine;

public class SlideGimmick : MonoBehaviour {
	[SerializeField]
	private EnemyAI enemy;
	private bool rightPos;

	private void OnEnable() {
		if(enemy == null) {
			enabled = false;
		}
	}
	void Update() {
		//台が左右どっちにいるか
		if(transform.position.z > 0 && !rightPos) {
			rightPos = true;
		}
		else if(transform.position.z < 0 && rightPos) {
			rightPos = false;
		}
		//画面の見た目に合わせて表現するために何個かに分ける
		//台がいる位置と位置から移動エッジの位置を決める
		//右にいるとき
		if(rightPos) {
			//ネットに近い位置にいるとき
			if(Mathf.Abs(transform.position.z) <= 0.3f) {
				enemy.AimSidePositionRight = 0.8f;
			}
			else {
				enemy.AimSidePositionRight = 0.4f;
			}
		}
		//左
		else {
			if(Mathf.Abs(transform.position.z) >= 1) {
				enemy.AimSidePositionLeft = 0.8f;
			}
			else {
				enemy.AimSidePositionLeft = 0.4f;
			}
		}
	}
}
