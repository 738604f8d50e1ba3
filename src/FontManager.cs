/*
 * Publishes this component through the static Incetanse. ChineseTextRefresh replaces a Text's
 * content with an ideographic space for one frame, then puts the original text back.
 * ChinieseSetProp returns the Text it is given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FontManager : MonoBehaviour {
	/// <summary>
	/// The last instance to run Awake replaces any earlier one.
	/// </summary>
	public static FontManager Incetanse = null;
	[SerializeField]
	private Text fontDefault;
	[SerializeField]
	private Text fontChange;
	public Font FontDefault { get { return fontDefault.font; } }
	public Font FontChange { get { return fontChange.font; } }

	private int frameCount = 0;
	private List<Text> ChineseTextList = new List<Text>();
	private List<string> ChineseStringList = new List<string>();

	private void Awake() {
		Incetanse = this;
	}

	void Update() {

	}
	public void ChinieseSet(ref Text text) {
		if(text == null)
			return;
	}
	public Text ChinieseSetProp(Text text) {
		return text;
	}
	//テキストの表示更新
	IEnumerator ChineseTextRefresh(Text text) {
		// Waiting for the end of the frame before and after the swap means the placeholder stays
		// on screen for a whole frame before the original string comes back.
		yield return new WaitForEndOfFrame();
		string shownText = text.text;
		if(text != null)
			text.text = "\u3000";
		yield return new WaitForEndOfFrame();
		if(text != null)
			text.text = shownText;
		yield break;
	}
}
