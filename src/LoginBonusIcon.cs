/*
 * References to one day's bonus icon parts, toggled and filled by LoginBonusManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusIcon : MonoBehaviour {
    public GameObject object1;
    public GameObject object2;
    public GameObject object3;
    public GameObject coinParent;
    public Text numText;
    public Image giftImage;
}
