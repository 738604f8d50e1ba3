/*
 * Base match controller that holds static flags read across scenes, along with shared pause,
 * serve-interval, orientation and logging helpers. Start resets volume, pause state and time
 * scale, and picks one of two interstitial ads depending on StageGame. In debug mode, Update moves
 * the camera when the screen orientation flips. NextStage reads the stage at
 * StageMst.StageNumCheck, writes the static settings that the next scene reads, starts the scene
 * change, and then advances the stage index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameControllerBase : MonoBehaviour
{
    /// <summary>
    /// These flags are static, so their values stay in place when a scene reloads, and every
    /// controller in the process shares them.
    /// </summary>
    public static bool IsDebug=false;
    public static bool CurveCheck=true;
    public static bool Drop=true;
    public static bool DebugUIActive=false;
    public static bool SubCameraActive=false;
    public static bool StageGame;//ステージ選択からの起動を判別する、からでなければワールドツアーから起動
    public static bool LevelSelectGame;//レベル選択から起動を判別する
    public static bool Lob=false;
    bool pause;
    public static bool Training;//トレーニングシーンに使用しているlobかどうかを判定する
    bool playerShot=false;
    public static bool gameEnd=false;

    [SerializeField][Header("----------GameControllerBase----------")] protected AdInterstitial adInterstitialStage;
    [SerializeField] protected AdInterstitial adInterstitialWorldTour;
    [SerializeField] protected PlayerRacket player;
    [SerializeField] protected CameraMove mainCamera;
    [SerializeField] protected bool serve=false;
    public bool serveInterval = true;
    public float serveIntervalTime = 0.5f;
    [SerializeField] protected GameObject PauseDialog;
    protected float addInterval = 0f;//サーブ後の猶予にサーブ切り替え演出の待c時間の調整を入れたサーブ後の猶予
    [SerializeField] protected GameObject debugUIParent;
    [SerializeField] protected GameObject subCameraParent;
    [SerializeField] protected GameObject subcamera1;
    [SerializeField] protected GameObject subcamera2;
    [SerializeField]Transform mainCameraPosHeight;//縦長時のカメラポジション
    [SerializeField] Transform mainCameraPosWide;//横長時のカメラポジション
    /// <summary>
    /// Holds the last orientation applied by OrientationCheck (true means tall). Update compares
    /// screenHeight against it, so the camera only moves when the orientation actually changes.
    /// </summary>
    [SerializeField] bool screenRotateCheck;

    public static bool RacketTouchGrip;
    public static bool firstChenge = false;

    /// <summary>
    /// Filled by SendScoreAdd as the sets finish, and sent with the match log.
    /// </summary>
    protected string sendSetPoint = string.Empty;//データ送信のため、使用したキャラクター番号を保持しておく


    [SerializeField] private bool screenHeight = true;//縦長の場合のみチェックが立つ。

    #region// ゲッター・セッター
    public bool Pause { get => pause; set => pause = value; }
    public bool PlayerShot { get => playerShot; set => playerShot = value; }
    public bool Serve { get => serve; set => serve = value; }
    public float GetAddInterval { get => addInterval; }
    #endregion


    protected virtual void Start()
    {
        SoundManager.Volume.Bgm = 0.2f;
        Pause = false;
        gameEnd = false;
        // Time.timeScale is global, so a pause left at 0 by an earlier scene would otherwise carry
        // into this one.
        Time.timeScale = 1f;

        //スポーン時の不具合防止のためエラー表記での分岐処理を実行
        try
        {
            //ステージ選択から起動した場合はステージ選択用のインタースティシャル広告の設定に変更する
            if (StageGame)
            {
                adInterstitialStage.gameObject.SetActive(true);
                adInterstitialWorldTour.gameObject.SetActive(false);
            }
            else
            {
                adInterstitialStage.gameObject.SetActive(false);
                adInterstitialWorldTour.gameObject.SetActive(true);
            }
        }
        catch
        {
            Debug.LogError("Interstitialの参照が空");
        }
    }


    /// <summary>
    /// This is static so that the chosen sub camera survives scene reloads. 0 selects subcamera1,
    /// and any other value selects subcamera2.
    /// </summary>
    protected static int subCameraNumber = 1;
    protected virtual void Update()
    {
        if (IsDebug)
        {
            //横長か縦長かの判定
            if (Screen.width < Screen.height)
            {
                screenHeight = true;
            }
            else
            {
                screenHeight = false;
            }

            //判定変更前と後を比較して物に変化があった場合は切り替え関能起動
            if (screenHeight != screenRotateCheck)
            {
                OrientationCheck();
            }
        }
    }

    public void TitleButton()
    {
        Pause = false;
        Time.timeScale = 1f;
        serveInterval = true;
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    protected IEnumerator ServeInterval(float intervalTime)
    {
        yield return new WaitForSeconds(intervalTime);
        // Clears serveInterval after the given delay. Callers set it to true first, so it stays
        // true for exactly that long.
        serveInterval = false;
    }

    void OrientationCheck()
    {
        //縦置きにする処理
        if (Screen.width < Screen.height)
        {
            //デバッグUI親の縮小処理を消す処理
            debugUIParent.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            // The camera is parented to the anchor for this orientation, then its local position
            // and rotation are zeroed so it matches the anchor exactly.
            mainCamera.transform.SetParent(mainCameraPosHeight);
            screenRotateCheck = true;
        }

        //横置きにする処理
        else
        {

            //デバッグUI親の縮小処理
            debugUIParent.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 1);




            mainCamera.transform.SetParent(mainCameraPosWide);
            screenRotateCheck = false;
        }

        //@共通部分
        mainCamera.transform.localPosition = Vector3.zero;
        mainCamera.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }


    protected void NextStage()
    {
        StageGame = true;

        // The stage is read before StageNumCheck is increased at the end. For example, an index of
        // 4 loads stage 4 and leaves the index at 5 for the next call.
        StageMst stage = StageSelectManager.stageMsts[StageMst.StageNumCheck];

        if(stage.stageType == StageMst.StageType.TrainingStage)
        {
            StageMst.TrainingStageCheck = true;

            //ステージ情報を登録する
            TrainingSelectManager.menu = (TrainingGameController.TrainingMenu)stage.stageNumber;
            // stage.stageNumber doubles as the training menu value, and time, level and target
            // score are copied into the training controller's statics.
            TrainingGameController.MaxTime = stage.trainingTime;
            TrainingGameController.trainingLevel = stage.trainingLevel;
            TrainingGameController.ClearCount = stage.score;

            SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
            SaveData.TrainingBattleCountRecord++;
        }
        else
        {
            StageMst.TrainingStageCheck = false;

            //ギミックステージならギミックありで設定
            if(stage.stageType == StageMst.StageType.GimmickStage)
            {
                PlayGameController.GimmickGame = true;
                PlayGameController.GimmickNumber = stage.stageNumber;
                SaveData.GimmickBattleCountRecord++;
            }
            else
            {
                PlayGameController.GimmickGame = false;
                SaveData.StageBattleCountRecord++;
            }

            EnemyRacket.setNumber = stage.enemyNumber;

            EnemyRacket.aiNumberSet = true;
            PlayGameController.WinSetPoint = stage.score;
            PlayGameController.SetCount = stage.set;
            SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
        }

        //GameSceneでのスコアボードの更新をするページ番号のカウント・プレイしたのでプレイカウントを更新
        StageMst.StageNumCheck++;
        SaveData.StagePlayCount++;
    }

    public void RacketGet(RacketOpenDialog racketOpenDialog, bool getIsWorldTour, int getNumber)
    {
        racketOpenDialog.RacketGetSet(getIsWorldTour, getNumber);
    }

    protected void PauseOn()
    {
        Pause = true;
        // A timeScale of 0 halts scaled time while the pause dialog is shown. PauseOff and
        // TitleButton set it back to 1.
        Time.timeScale = 0f;
        PauseDialog.SetActive(true);
    }
    protected void PauseOff()
    {
        Pause = false;
        PauseDialog.SetActive(false);
        Time.timeScale = 1;
    }

    protected void VideoCloseAction()
    {
        SoundMuteRelease();
    }

    protected void SoundMuteSet()
    {
        SoundManager.Mute.Bgm = true;
        SoundManager.Mute.Se = true;
    }
    protected void SoundMuteRelease()
    {
        // The mute is not just switched off; the sound settings are re-applied from configuration.
        SoundManager.ConfigSet();
    }

    public void SendScoreAdd(string score)
    {
        if (sendSetPoint!=string.Empty)
        {
            // Scores are joined with " , ". For example, "11-5" followed by "9-11" gives "11-5 ,
            // 9-11".
            sendSetPoint += " , ";
        }

        sendSetPoint += score;
        Debug.Log(sendSetPoint);
    }

    protected void SendResultStage(int stageNumber, int continueCount, int sendPlayerID, string sendSetPoint, int sendResult, float sendPlayTime, int sendGetCoin)
    {
        Debug.Log("ステージ番号" + stageNumber + "コンティニュー回数" + continueCount + "使用ラケット" + sendPlayerID + "スコア" + sendSetPoint + "結果プレイ時間" + sendPlayTime);
        // The play time is cast to int, which drops the fraction, so 95.8 seconds is logged as 95.
        JALNEDOR.GameHistory.InsertGameStage(stageNumber, continueCount, sendPlayerID, sendSetPoint, sendResult, (int)sendPlayTime, sendGetCoin);
        JALNEDOR.TableTennis3DUser.TableTennis3DUserManager.Send();
    }

    public virtual void TouchIsGrip()
    {
        // Toggles a static flag, so the grip choice survives scene reloads.
        RacketTouchGrip = !RacketTouchGrip;
    }

}
