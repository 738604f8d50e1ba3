/*
 * Narrows the enemy's aim limits to a moving table while it is closer than -0.7 in z. Right
 * becomes x + 0.25 and left becomes -(x - 0.25); for example, x = 0.1 gives 0.35 and 0.15. With no
 * enemy assigned the component turns itself off; otherwise it sets AimSidechange.
 */
using UnityEngine;

public class MoveTable : MonoBehaviour {
	[SerializeField]
	private EnemyAI enemy;
	private void OnEnable() {
		//ギミックが呼ばれたらairのほうを写す
		if(enemy == null) {
			enabled = false;
		}
		else {
			enemy.AimSidechange = true;
		}
	}
	//台がある位置によって移動エッジの位置を決める
	void Update() {
		if(transform.position.z < -0.7f) { //台までの距離(最大値0.7)
			enemy.AimSidePositionRight = transform.position.x + 0.25f;
			enemy.AimSidePositionLeft = -(transform.position.x - 0.25f);
		}
	}
}
