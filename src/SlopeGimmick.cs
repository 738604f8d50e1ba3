/*
 * When an object tagged "Ball" collides with it, sets the enemy's IrregularBound to true; with no
 * enemy assigned the component turns itself off.
 */
using UnityEngine;

public class SlopeGimmick : MonoBehaviour {
	[SerializeField]
	private EnemyRacket enemy;

	private void OnEnable() {
		if(enemy == null) {
			enabled = false;
		}
	}
	private void OnCollisionEnter(Collision collision) {
		//球がCPUのバウンド影響を受けない
		if(collision.gameObject.tag == "Ball") {
			enemy.IrregularBound = true;
		}
	}
}
