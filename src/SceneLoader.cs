/*
 * The static SceneLoader loads a scene directly when no ISceneLoadEvent is given. Otherwise it
 * hands the load to a single SceneLoaderThread component, created on first use and kept across
 * scene loads. That component runs a small state machine: Initialize stores the target and one of
 * three update delegates and runs step 0 at once, then Update calls the delegate every frame while
 * mode counts the steps. ChangeScene fades out, loads, idles and fades in. ChangeSceneAsync starts
 * an async load whose activation is held back until the fade-out is done and the load has reached
 * 0.9. FirstScene covers the screen fully, loads at once and fades in. End clears the state,
 * deactivates the object and clears IsActive.
 */
using UnityEngine;
using System;

/// <summary>
/// シーン遷移を行うための関数を集めたクラス
/// </summary>
public static class SceneLoader 
{	
	private static SceneLoaderThread sceneLoaderThread;
	private static SceneLoaderThread SceneLoaderThread
	{
		get
		{
			// Created on first access, including a plain read of IsActive, so one instance serves
			// every call.
			if (sceneLoaderThread == null)
			{
				var gameObject = new GameObject("SceneLoaderThread");
				GameObject.DontDestroyOnLoad (gameObject);
				sceneLoaderThread = gameObject.AddComponent<SceneLoaderThread> ();
			}
			return sceneLoaderThread;
		}
	}
	public static bool IsActive
	{
		get{ return SceneLoaderThread.IsActive; }
	}
	public static void FirstScene(int sceneBuildIndex, ISceneLoadEvent iSceneLoadEvent = null)
	{
		// Without an effect the scene loads at once. FirstScene has no IsActive check, unlike the
		// ChangeScene methods.
		if (iSceneLoadEvent == null)
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneBuildIndex);
		else
			SceneLoaderThread.FirstScene (sceneBuildIndex, iSceneLoadEvent);
	}
	public static void FirstScene(string sceneName, ISceneLoadEvent iSceneLoadEvent = null)
	{
		if (iSceneLoadEvent == null)
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
		else
			SceneLoaderThread.FirstScene (sceneName, iSceneLoadEvent);
	}
	public static void ChangeScene(int sceneBuildIndex, ISceneLoadEvent iSceneLoadEvent = null)
	{
		// A transition that is already running makes this call do nothing, so overlapping requests
		// are dropped, not queued.
		if (SceneLoaderThread.IsActive)
			return;
		if (iSceneLoadEvent == null)
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneBuildIndex);
		else
			SceneLoaderThread.ChangeScene (sceneBuildIndex, iSceneLoadEvent);
	}
	public static void ChangeScene(string sceneName, ISceneLoadEvent iSceneLoadEvent = null)
	{
		if (SceneLoaderThread.IsActive)
			return;
		if (iSceneLoadEvent == null)
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
		else
			SceneLoaderThread.ChangeScene (sceneName, iSceneLoadEvent);
	}
	public static void ChangeSceneAsync(int sceneBuildIndex, ISceneLoadEvent iSceneLoadEvent = null)
	{
		if (SceneLoaderThread.IsActive)
			return;
		if (iSceneLoadEvent == null)
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (sceneBuildIndex);
		else
			SceneLoaderThread.ChangeSceneAsync (sceneBuildIndex, iSceneLoadEvent);
	}
	public static void ChangeSceneAsync(string sceneName, ISceneLoadEvent iSceneLoadEvent = null)
	{
		if (SceneLoaderThread.IsActive)
			return;
		if (iSceneLoadEvent == null)
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (sceneName);
		else
			SceneLoaderThread.ChangeSceneAsync (sceneName, iSceneLoadEvent);
	}
}

/// <summary>
/// SceneLoaderのマルチスレッドクラス。
/// Updateをシーン毎に記述したくない時、
/// 今のシーンの作成が終了するまで、次シーンにてその作業を待って欲しい時に使用する
/// 他のクラスから使用しない
/// </summary>
public class SceneLoaderThread : MonoBehaviour
{
	/// <summary>
	/// True from Initialize until End; SceneLoader reads it to refuse new transitions.
	/// </summary>
	public bool IsActive{ get; private set; }

	private int sceneBuildIndex = 0;
	private string sceneName = string.Empty;

	private ISceneLoadEvent iSceneLoadEvent = null;

	private Action update = null;
	private int mode = 0;
	private UnityEngine.AsyncOperation asyncOperation = null;

	/// <summary>
	/// Step 0 of the chosen state machine runs immediately in the caller's frame; every later step
	/// runs from Update.
	/// </summary>
	private void Initialize(int sceneBuildIndex, string sceneName, ISceneLoadEvent iSceneLoadEvent, Action update)
	{
		this.IsActive = true;

		this.sceneBuildIndex = sceneBuildIndex;
		this.sceneName = sceneName;
		this.iSceneLoadEvent = iSceneLoadEvent;
		this.update = update;

		// End deactivates the object, which stops Update from running; reactivating it here
		// resumes the per-frame calls.
		gameObject.SetActive (true);
		mode = 0;
		this.update ();
	}
	private void Update()
	{
		if (update == null)
			return;
		update ();
	}
	/// <summary>
	/// Resets every field so the next Initialize starts at step 0 with no leftover async operation.
	/// </summary>
	private void End()
	{
		sceneBuildIndex = 0;
		sceneName = string.Empty;
		iSceneLoadEvent = null;
		mode = 0;
		asyncOperation = null;

		gameObject.SetActive (false);
		IsActive = false;
	}

	public void FirstScene(int sceneBuildIndex, ISceneLoadEvent iSceneLoadEvent)
	{
		Initialize (sceneBuildIndex, string.Empty, iSceneLoadEvent, FirstSceneUpdate);
	}
	public void FirstScene(string sceneName, ISceneLoadEvent iSceneLoadEvent)
	{
		Initialize (0, sceneName, iSceneLoadEvent, FirstSceneUpdate);
	}
	private void FirstSceneUpdate()
	{
		switch (mode)
		{
		case 0:
			// LoadFirst makes the cover fully opaque and keeps it alive before the synchronous
			// load replaces the scene.
			iSceneLoadEvent.LoadFirst ();
			// An empty sceneName selects the build index; the name overloads pass 0 as the index.
			if(string.IsNullOrEmpty(sceneName))
				UnityEngine.SceneManagement.SceneManager.LoadScene (sceneBuildIndex);
			else
				UnityEngine.SceneManagement.SceneManager.LoadScene (sceneName);
			++mode;
			break;
		case 1:
			// Fades in over the new scene, one step per frame, until the effect reports that it is
			// done.
			if (iSceneLoadEvent.LoadEffectIn ())
				++mode;
			break;
		case 2:
			iSceneLoadEvent.LoadEnd ();
			++mode;
			End ();
			break;
		}
	}

	public void ChangeScene(int sceneBuildIndex, ISceneLoadEvent iSceneLoadEvent)
	{
		Initialize (sceneBuildIndex,string.Empty, iSceneLoadEvent, ChangeSceneUpdate);
	}
	public void ChangeScene(string sceneName, ISceneLoadEvent iSceneLoadEvent)
	{
		Initialize (0,sceneName, iSceneLoadEvent, ChangeSceneUpdate);
	}
	private void ChangeSceneUpdate()
	{
		switch (mode)
		{
		case 0:
			iSceneLoadEvent.LoadStart ();
			++mode;
			break;
		case 1:
			// The scene is loaded only after the fade-out reports that the screen is fully
			// covered.
			if (iSceneLoadEvent.LoadEffectOut ())
			{
				if(string.IsNullOrEmpty(sceneName))
					UnityEngine.SceneManagement.SceneManager.LoadScene (sceneBuildIndex);
				else
					UnityEngine.SceneManagement.SceneManager.LoadScene (sceneName);
				++mode;
			}
			break;
		case 2:
			// Both shown effects return true here, so this step lasts one frame.
			if(iSceneLoadEvent.LoadEffectIdle())
				++mode;
			break;
		case 3:
			if (iSceneLoadEvent.LoadEffectIn ())
				++mode;
			break;
		case 4:
			iSceneLoadEvent.LoadEnd ();
			++mode;
			End ();
			break;
		}
	}

	public void ChangeSceneAsync(int sceneBuildIndex, ISceneLoadEvent iSceneLoadEvent)
	{
		Initialize (sceneBuildIndex, string.Empty, iSceneLoadEvent, ChangeSceneAsyncUpdate);
	}
	public void ChangeSceneAsync(string sceneName, ISceneLoadEvent iSceneLoadEvent)
	{
		Initialize (0, sceneName, iSceneLoadEvent, ChangeSceneAsyncUpdate);
	}
	private void ChangeSceneAsyncUpdate()
	{
		switch (mode)
		{
		case 0:
			if(string.IsNullOrEmpty(sceneName))
				asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (sceneBuildIndex);
			else
				asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (sceneName);
			// Holding activation lets the load run while the screen fades out, and stops the new
			// scene from replacing the old one before the cover is complete.
			asyncOperation.allowSceneActivation = false;
			iSceneLoadEvent.LoadStart ();
			++mode;
			break;
		case 1:
			if (iSceneLoadEvent.LoadEffectOut ())
			{
				++mode;
			}
			break;
		case 2:
			// The return value is ignored; only the async operation decides how long this step
			// waits.
			iSceneLoadEvent.LoadEffectIdle ();
			// While activation is held back, progress stops at 0.9, so reaching it means the load
			// is ready and activation can be allowed.
			if (asyncOperation.progress >= 0.9f)
			{
				asyncOperation.allowSceneActivation = true;
				++mode;
			}
			break;
		case 3:
			iSceneLoadEvent.LoadEffectIdle ();
			if (asyncOperation.isDone)
				++mode;
			break;
		case 4:
			if (iSceneLoadEvent.LoadEffectIn ())
				++mode;
			break;
		case 5:
			iSceneLoadEvent.LoadEnd ();
			++mode;
			End ();
			break;
		}
	}
}
