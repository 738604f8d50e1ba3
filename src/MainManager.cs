/*
 * Persistent application manager that boots every session through the Main scene and keeps itself
 * alive across scene loads. On Awake it stores the singleton, migrates an older stored user id,
 * and registers or logs in the user. It also initializes ads, caps the frame rate at 60 and
 * subscribes to scene loads. UserCheck chooses registration when no GenerateId exists and login
 * otherwise; either path then reports the referrer and starts Firebase Analytics with the id. Each
 * later scene load shows or closes the banner ad depending on the scene.
 */
using JALNEDOR;
using CF.Ad;
using Firebase;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;

/// <summary>
/// アプリケーション全体に関わるマネージャ
/// </summary>
public class MainManager : MonoBehaviour
{
    [SerializeField]
    AdBanner banner;

	public GameObject loadingObject;
    [SerializeField]
    GameObject iOSManager;

	public static MainManager Instance = null;
    /// <summary>
    /// PlayerPrefs key under which an earlier user id is kept; read and written through
    /// OldGenerateId.
    /// </summary>
    private const string OldGenerateIdKey = "CF.User.UserManager.GenerateIdKey";
    private static User _user = new User();
    public static User User
    {
        get
        {
            return _user;
        }
    }

    public static string NowBGM = string.Empty;

    /// <summary>
    /// Set to true once registration completes, or immediately when a stored id leads to the login
    /// path.
    /// </summary>
    public static bool RegisterEnd = false;

    /// <summary>
    /// このメソッドを呼ぶことでMainシーンからスタートする。
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    public static void RuntimeInitializeOnLoadMethod()
    {
        var activeScene = SceneManager.GetActiveScene();
        // Starting in Main jumps straight to Title. Starting anywhere else loads Main first and
        // then the scene that was active, so Main's objects are created before the original scene
        // reloads.
        if(activeScene.buildIndex == (int)SceneName.Main)
        {
            SceneManager.LoadScene((int)SceneName.Title, LoadSceneMode.Single);
            return;
        }

        SceneManager.LoadScene((int)SceneName.Main, LoadSceneMode.Single);
        SceneManager.LoadScene(activeScene.buildIndex, LoadSceneMode.Single);
    }

    public static string OldGenerateId
    {
        get
        {
            return PlayerPrefs.GetString(OldGenerateIdKey, string.Empty);
        }

        set
        {
            PlayerPrefs.SetString(OldGenerateIdKey, value);
        }
    }

	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);

        // The old id is copied into User before UserCheck, because UserCheck registers a new user
        // whenever GenerateId is empty.
        if (!string.IsNullOrEmpty(OldGenerateId) && string.IsNullOrEmpty(User.GenerateId))
        {
            User.GenerateId = OldGenerateId;
        }

        UserCheck(null);

        AdManager.Initialize();

        Application.targetFrameRate = 60;

        ContinuousMeasurement ConM = new ContinuousMeasurement(8, 24, "Login_8_24");
        ConM.Measure();
        Debug.Log("Firebase: ContinuousMeasurement");

        // This object persists across loads, so the handler keeps firing for every later scene.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public void UserCheck(Action checkEndAction)
    {
        Referrer referrerManager = new Referrer();
        // No id means registration. Its callback reports the referrer, starts Firebase, saves the
        // returned id, and only then sets RegisterEnd and invokes checkEndAction.
        if (string.IsNullOrEmpty(User.GenerateId))
        {
            User.Register((UserJson json) =>
            {
                referrerManager.SendReferrerTypeUser(json.user.generateId);
                InitializeFirebase(json.user.generateId);
                if (!string.IsNullOrEmpty(json.user.generateId))
                {
                    SaveData.GenerateId = json.user.generateId;
                    Debug.Log("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
                }
                RegisterEnd = true;

                if (checkEndAction != null)
                {
                    checkEndAction();
                }

            }, null);
        }
        else
        {
            // With an existing id, RegisterEnd is set before Login answers, and checkEndAction
            // runs only from the failure callback.
            RegisterEnd = true;

            User.Login((UserJson s) =>
            {
                Debug.Log("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
                Debug.Log("【ユーザーログイン】 成功");
            },
            () =>
            {
                Debug.Log("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
                Debug.Log("<color=yellow>【ユーザーログイン】 失敗 : サーバーの状態と、userテーブルに該当のIDがあるかを確認してください</color>");
                if (checkEndAction != null)
                {
                    checkEndAction();
                }
            });
            // Referrer and Firebase use the locally stored id and are called right after Login is
            // started, not from its callbacks.
            referrerManager.SendReferrerTypeUser(User.GenerateId);
            InitializeFirebase(User.GenerateId);
            if (!string.IsNullOrEmpty(User.GenerateId))
            {
                SaveData.GenerateId = User.GenerateId;
            }
        }
    }

    private void InitializeFirebase(string userId)
    {
        Action Initialize = () =>
        {
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
            FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Google");
            FirebaseAnalytics.SetUserId(userId);
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
        };

        // If dependencies are already available, analytics start at once. Otherwise a fix is
        // attempted and the status is checked again in the continuation, which logs an error if it
        // is still unavailable.
        var dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus == Firebase.DependencyStatus.Available)
        {
            Initialize();
        }
        else
        { 
            FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatus = FirebaseApp.CheckDependencies();

                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    Initialize();
                }
                else
                {
                    Debug.LogError(
                    "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
    }
    private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        // Uses the active scene's name rather than the scene argument, and does nothing while Main
        // is active.
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == SceneName.Main.ToString()) return;


        // The banner is closed in the two offline battle scenes and shown in every other scene.
        if (sceneName == SceneName.OffLineBattle.ToString() || sceneName == SceneName.OffLineBattleSetting.ToString())
        {
            banner.Close();
        }
        else
        {
            banner.Show();
        }

        Debug.Log("OnSceneLoaded");
    }

    public void BannerOff()
    {
        banner.Close();
    }
}
