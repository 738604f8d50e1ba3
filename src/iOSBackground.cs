/*
 * Shows activeCheckObject only while activeCheckCamera's viewport spans the full screen height or
 * the full screen width, starting from the first frame in which the Title scene is loaded.
 */
using UnityEngine;

public class iOSBackground : MonoBehaviour {
  [SerializeField]
  private Camera activeCheckCamera;
  [SerializeField]
  private GameObject activeCheckObject;

  private bool titleOkFlag;

  private void Update() {
    if (activeCheckCamera == null || activeCheckObject == null) { return; }
    // Once set, titleOkFlag never goes back to false, so the check keeps running in later scenes.
    if (titleOkFlag == false && Application.loadedLevelName == "Title") {
      titleOkFlag = true;
    }
    if (titleOkFlag == false) { return; }
    // For example, a rect of (0, 0.1, 1, 0.8) still shows the object, because x is 0 and width is
    // 1.
    activeCheckObject.SetActive((activeCheckCamera.rect.y == 0 && activeCheckCamera.rect.height == 1) ||
      (activeCheckCamera.rect.x == 0 && activeCheckCamera.rect.width == 1));
  }
}
