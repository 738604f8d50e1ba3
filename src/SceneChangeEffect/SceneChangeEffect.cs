/*
 * Two ISceneLoadEvent implementations that SceneLoaderThread drives one call per frame;
 * FadeCanvasGroup fades a CanvasGroup's alpha and FadeInOut fades the alpha of an Image's color.
 * LoadFirst sets the cover fully opaque and LoadStart sets it fully clear; both show the object
 * and keep it across scene loads. LoadEffectOut and LoadEffectIn then move alpha by speed per call
 * toward 1 or 0 and return true once the end is reached, and LoadEnd hides and destroys the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SceneChangeEffect
{
	/// <summary>
	/// FadeCanvasGroup
	/// </summary>
	public class FadeCanvasGroup : MonoBehaviour,ISceneLoadEvent
	{
		[SerializeField]
		private CanvasGroup image = null;

		private float alpha = 0f;
		[SerializeField]
		private float speed = 0.001f;

		/// <summary>
		/// シーン遷移前に表示されているシーン.何も表示されていない場合、このメソッドは呼び出されない
		/// </summary>
		public void LoadFirst()
		{
			gameObject.SetActive (true);
			// Kept alive across the scene load so the cover stays on screen while the next scene
			// replaces the current one.
			DontDestroyOnLoad (gameObject);
			alpha = image.alpha;
			alpha = 1f;
			image.alpha = alpha;
		}

		/// <summary>
		/// シーン遷移が始まっときに呼ばれるメソッド
		/// </summary>
		public void LoadStart()
		{
			gameObject.SetActive (true);
			DontDestroyOnLoad (gameObject);
			alpha = image.alpha;
			alpha = 0f;
			image.alpha = alpha;
		}

		/// <summary>
		/// 新しいシーンに切り替わったときに徐々に表示されるシーン
		/// </summary>
		/// <returns>徐々に表示され終わった場合、trueを返す</returns>
		public bool LoadEffectIn()
		{
			// Works from the alpha field rather than reading the CanvasGroup back, so the fade
			// continues from the value the previous step left. With speed 0.001 per call, a full
			// fade takes 1000 calls.
			alpha -= speed;
			if (alpha <= 0f) {
				alpha = 0f;
				image.alpha = alpha;
				return true;
			}
			image.alpha = alpha;
			return false;
		}

		/// <summary>
		/// シーン遷移が始まる前に徐々に表示されるシーン
		/// </summary>
		/// <returns>徐々に表示され終わった場合、trueを返す</returns>
		public bool LoadEffectOut()
		{
			alpha += speed;
			if (alpha >= 1f) {
				alpha = 1f;
				image.alpha = alpha;
				return true;
			}
			image.alpha = alpha;
			return false;
		}

		/// <summary>
		/// ロード完了を待機するシーン
		/// </summary>
		public bool LoadEffectIdle()
		{
			// Returns true at once, so an idle step never waits on the effect.
			return true;
		}

		/// <summary>
		/// 最初のシーン、もしくは切り替わった最後のシーンが表示し終わったら呼ばれる
		/// ※LoadFirstを呼んでいない場合、このメソッドは呼び出されない
		/// </summary>
		public void LoadEnd()
		{
			// Runs after the fade-in reaches 0; destroying the object here removes what
			// DontDestroyOnLoad kept alive across the load.
			gameObject.SetActive (false);
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// フェードイン、フェードアウトするシーンを切り替えるためのスクリプト
	/// フェードイン、フェードアウトを変更する場合は、このスクリプトの参照先を各自変更してください
	/// </summary>
	public class FadeInOut : MonoBehaviour,ISceneLoadEvent
	{	
		[SerializeField]
		private Image image = null;

		private Color color = new Color();
		[SerializeField]
		private float speed = 0.001f;

		/// <summary>
		/// シーン遷移前に表示されているシーン.何も表示されていない場合、このメソッドは呼び出されない
		/// </summary>
		public void LoadFirst()
		{
			gameObject.SetActive (true);
			DontDestroyOnLoad (gameObject);
			// Copies the Image's color so that only alpha changes. Color is a struct, so every
			// change has to be written back to image.color before it shows.
			color = image.color;
			color.a = 1f;
			image.color = color;
		}

		/// <summary>
		/// シーン遷移が始まっときに呼ばれるメソッド
		/// </summary>
		public void LoadStart()
		{
			gameObject.SetActive (true);
			DontDestroyOnLoad (gameObject);
			color = image.color;
			color.a = 0f;
			image.color = color;
		}

		/// <summary>
		/// 新しいシーンに切り替わったときに徐々に表示されるシーン
		/// </summary>
		/// <returns>徐々に表示され終わった場合、trueを返す</returns>
		public bool LoadEffectIn()
		{
			color.a -= speed;
			if (color.a <= 0f) {
				color.a = 0f;
				image.color = color;
				return true;
			}
			image.color = color;
			return false;
		}

		/// <summary>
		/// シーン遷移が始まる前に徐々に表示されるシーン
		/// </summary>
		/// <returns>徐々に表示され終わった場合、trueを返す</returns>
		public bool LoadEffectOut()
		{
			color.a += speed;
			if (color.a >= 1f) {
				color.a = 1f;
				image.color = color;
				return true;
			}
			image.color = color;
			return false;
		}

		/// <summary>
		/// ロード完了を待機するシーン
		/// </summary>
		public bool LoadEffectIdle()
		{
			return true;
		}

		/// <summary>
		/// 最初のシーン、もしくは切り替わった最後のシーンが表示し終わったら呼ばれる
		/// ※LoadFirstを呼んでいない場合、このメソッドは呼び出されない
		/// </summary>
		public void LoadEnd()
		{
			gameObject.SetActive (false);
			Destroy (gameObject);
		}
	}
}
