using UnityEngine;
using SceneChangeEffect;

/// <summary>
/// シーン遷移を行うための関数を集めたクラス
/// </summary>
public class SceneChange
{
	/// <summary>
	/// FadeInしたシーンに遷移する
	/// </summary>
	/// <param name="sceneBuildIndex">よみこむシーンのビルドインデックス</param>
	public static void FadeIn(int sceneBuildIndex)
	{
		// FirstScene runs LoadFirst, which shows the effect fully opaque at once, then fades in.
		// There is no fade-out before the load.
		SceneLoader.FirstScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
	}
	/// <summary>
	/// FadeInしたシーンに遷移する
	/// </summary>
	/// <param name="sceneName">よみこむシーンの名前</param>
	public static void FadeIn(string sceneName)
	{
		SceneLoader.FirstScene(sceneName, CreateSceneChangeFadeInOut());
	}
	/// <summary>
	/// FadeInしたシーンに遷移する(Async)
	/// </summary>
	/// <param name="sceneBuildIndex">よみこむシーンのビルドインデックス</param>
	public static void FadeInAsync(int sceneBuildIndex)
	{
		// This takes the same blocking FirstScene path as FadeIn. The "Async" in the name does not
		// change how the scene loads.
		SceneLoader.FirstScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
	}
	/// <summary>
	/// FadeInしたシーンに遷移する(Async)
	/// </summary>
	/// <param name="sceneName">よみこむシーンの名前</param>
	public static void FadeInAsync(string sceneName)
	{
		SceneLoader.FirstScene(sceneName, CreateSceneChangeFadeInOut());
	}
	/// <summary>
	/// FadeInOutした先のシーンに遷移する
	/// </summary>
	/// <param name="sceneBuildIndex">よみこむシーンのビルドインデックス</param>
	public static void FadeInOut(int sceneBuildIndex)
	{
		// ChangeScene returns without doing anything while a transition is running. The effect
		// object built here is still instantiated and stays inactive.
		SceneLoader.ChangeScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
	}
	/// <summary>
	/// FadeInOutした先のシーンに遷移する
	/// </summary>
	/// <param name="sceneName">よみこむシーンの名前</param>
	public static void FadeInOut(string sceneName)
	{
		SceneLoader.ChangeScene(sceneName, CreateSceneChangeFadeInOut());
	}
	/// <summary>
	/// FadeInOutした先のシーンに遷移する(Async)
	/// </summary>
	/// <param name="sceneBuildIndex">よみこむシーンのビルドインデックス</param>
	public static void FadeInOutAsync(int sceneBuildIndex)
	{
		SceneLoader.ChangeSceneAsync(sceneBuildIndex, CreateSceneChangeFadeInOut());
	}
	/// <summary>
	/// FadeInOutした先のシーンに遷移する(Async)
	/// </summary>
	/// <param name="sceneName">よみこむシーンの名前</param>
	public static void FadeInOutAsync(string sceneName)
	{
		SceneLoader.ChangeSceneAsync(sceneName, CreateSceneChangeFadeInOut());
	}
	/// <summary>
	/// FadeInOutのインスタンスを生成する
	/// </summary>
	private static FadeInOut CreateSceneChangeFadeInOut()
	{
		// The prefab must exist under a Resources folder at this path. If it is missing,
		// Instantiate gets null and the next line fails.
		var load = Resources.Load("SceneChangeEffect/FadeInOut");
		var gameObject = GameObject.Instantiate(load) as GameObject;
		// The object starts inactive so nothing shows until the loader calls LoadFirst or
		// LoadStart, which activate it.
		gameObject.SetActive (false);
		return gameObject.GetComponent<FadeInOut>();
	}

	/// <summary>
	/// FadeCanvasGroupした先のシーンに遷移する
	/// </summary>
	/// <param name="sceneBuildIndex">よみこむシーンのビルドインデックス</param>
	public static void FadeCanvasGroup(int sceneBuildIndex)
	{
		// Like FadeInOut, a call made while the loader is active leaves the new effect instance
		// unused and inactive.
		SceneLoader.ChangeScene(sceneBuildIndex, CreateSceneChangeFadeCanvasGroup());
	}
	/// <summary>
	/// FadeCanvasGroupした先のシーンに遷移する
	/// </summary>
	/// <param name="sceneName">よみこむシーンの名前</param>
	public static void FadeCanvasGroup(string sceneName)
	{
		SceneLoader.ChangeScene(sceneName, CreateSceneChangeFadeCanvasGroup());
	}
	/// <summary>
	/// FadeCanvasGroupした先のシーンに遷移する(Async)
	/// </summary>
	/// <param name="sceneBuildIndex">よみこむシーンのビルドインデックス</param>
	public static void FadeCanvasGroupAsync(int sceneBuildIndex)
	{
		SceneLoader.ChangeSceneAsync(sceneBuildIndex, CreateSceneChangeFadeCanvasGroup());
	}
	/// <summary>
	/// FadeCanvasGroupした先のシーンに遷移する(Async)
	/// </summary>
	/// <param name="sceneName">よみこむシーンの名前</param>
	public static void FadeCanvasGroupAsync(string sceneName)
	{
		SceneLoader.ChangeSceneAsync(sceneName, CreateSceneChangeFadeCanvasGroup());
	}
	/// <summary>
	/// FadeCanvasGroupのインスタンスを生成する
	/// </summary>
	private static FadeCanvasGroup CreateSceneChangeFadeCanvasGroup()
	{
		var load = Resources.Load("SceneChangeEffect/FadeCanvasGroup");
		var gameObject = GameObject.Instantiate(load) as GameObject;
		gameObject.SetActive (false);
		return gameObject.GetComponent<FadeCanvasGroup>();
	}
}
