/*
 * Swings the net around its y axis between plus and minus maxAngle at moveSpeed degrees per
 * second, starting from the rotation recorded in OnEnable. OnEnable also moves both supports and
 * the opacity object into their changed pose. OnDisable sets the angle, direction, rotation, size
 * and positions back to their defaults.
 */
using UnityEngine;

public class NetRotate : MonoBehaviour {

	[SerializeField]
	private GameObject net;
	[SerializeField]
	private float maxAngle;
	private float addAgngle;
	[SerializeField]
	private float moveSpeed = 1;
	private Vector3 defaltNetAngle = Vector3.zero;
	private bool anglePlus = true;
	[SerializeField]
	private GameObject netOpacity;
	[SerializeField]
	private Vector3 netOpacityDefaultSize = Vector3.zero;
	[SerializeField]
	private Vector3 netOpacityChengeSize = Vector3.zero;
	[SerializeField]
	private GameObject netSurporter;
	[SerializeField]
	private GameObject netSurporter_1;
	[SerializeField]
	private Vector3 netSurporterDefaultPosition = Vector3.zero;
	[SerializeField]
	private Vector3 netSurporterDefaultPosition_1 = Vector3.zero;
	[SerializeField]
	private Vector3 netSurporterChengePosition = Vector3.zero;
	[SerializeField]
	private Vector3 netSurporterChengetPosition_1 = Vector3.zero;
	private void OnEnable() {
		// The angle is recorded on every enable. OnDisable restores it first, so the next
		// recording starts from the same base.
		defaltNetAngle = net.transform.eulerAngles;
		netSurporter.transform.localPosition = netSurporterChengePosition;
		netSurporter_1.transform.localPosition = netSurporterChengetPosition_1;
		netOpacity.transform.localScale = netOpacityChengeSize;
	}
	void Update() {
		float angleAdd = Time.deltaTime * moveSpeed;
		//maxAngleの値と同じになるとangleの値をプラスかマイナスに変更
		if(Mathf.Abs(addAgngle) >= maxAngle) {
			anglePlus = !anglePlus;
		}
		if(anglePlus) {
			addAgngle += angleAdd;
		}
		else {
			addAgngle -= angleAdd;
		}
		net.transform.rotation = Quaternion.Euler(defaltNetAngle.x, defaltNetAngle.y + addAgngle, defaltNetAngle.z);
	}
	private void OnDisable() {
		//初期化
		addAgngle = 0;
		anglePlus = true;
		net.transform.rotation = Quaternion.Euler(defaltNetAngle);
		netOpacity.transform.localScale = netOpacityDefaultSize;
		netSurporter.transform.localPosition = netSurporterDefaultPosition;
		netSurporter_1.transform.localPosition = netSurporterDefaultPosition_1;
	}
}
