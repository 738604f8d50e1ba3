/*
 * Picks which one of the gimmick objects is active in a match. GimmickActive switches this object
 * on and stores the index. In debug builds with a dropdown, the choice goes through the dropdown's
 * value. Otherwise it goes straight to GimmickChenge, which turns every entry off and turns the
 * chosen one on. Outside debug, GimmickChenge also destroys the inactive entries, so the list
 * shrinks to a single element.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GimickManager : MonoBehaviour {
	[SerializeField]
	private EnemyRacket enemy;
	//実装されたギミック達
	[SerializeField]
	private List<GameObject> gimick = new List<GameObject>();
	private int GimmickCheck = 0;
	//テスト用ドロップダウン
	[SerializeField]
	private Dropdown dropDown;

	//実装されたギミックの中から使う物の選択
	public void GimmickActive(int gimmickNumber) {
		gameObject.SetActive(true);
		GimmickCheck = gimmickNumber;
		if(GameControllerBase.IsDebug && dropDown != null) {
			// An index of 0 leaves the dropdown where it is, and its current value is then read
			// back as the selection.
			if(GimmickCheck > 0) {
				dropDown.value = GimmickCheck;
			}
			GimmickChengeDropDown(dropDown);
		}
		else {
			GimmickChenge(GimmickCheck);
		}
	}
	//ギミックの変更
	public void GimmickChenge(int number = 0) {
		// The range check reads the stored GimmickCheck; both callers pass that same value as
		// number.
		if(GimmickCheck >= gimick.Count) {
			return;
		}
		for(int i = 0; i < gimick.Count; i++) {
			gimick[i].SetActive(false);
		}
		gimick[number].SetActive(true);
		//デバック用以外ならゲーム中に使わない予定のギミック達を削除
		if(GameControllerBase.IsDebug == false) {
			// Walking backwards means RemoveAt never shifts an entry that has not been visited
			// yet.
			for(int i = (gimick.Count - 1); i >= 0; i--) {
				if(gimick[i].activeSelf == false) {
					Destroy(gimick[i].gameObject);
					gimick.RemoveAt(i);
				}
			}
		}
	}
	//ドロップダウンでギミック選択
	public void GimmickChengeDropDown(Dropdown dropDown) {
		GimmickCheck = dropDown.value;
		GimmickChenge(GimmickCheck);
	}
}
