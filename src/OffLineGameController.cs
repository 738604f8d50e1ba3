/*
 * Runs a local two-player match. Initialize reads the battle settings, sets up the point manager,
 * players, debug views and optional gimmick, then shows the first server. Each rally ends in
 * RallyEnd, which moves on to either GameReset (a point was scored) or Let, then calls StartSet
 * for the next serve. GameReset handles set changes, rotates the serve every two points, speeds
 * that rotation up at deuce, lengthens the serve delay by any animation time, and may spawn a
 * coin. When the match ends, Result may show a rating dialog and then sends the match log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OffLineGameController : GameControllerBase
{
    public static int WinSetPoint = 11;
    public static int SetCount = 3;
    public static int GimmickNumber;//ギミックの起動番号

    [SerializeField] [Header("----------OffLineGameController----------")] PlayerRacket player2;
    [SerializeField] CameraMove mainCamera2;
    [SerializeField] BallBase ball;
    [SerializeField] ScoreBoardOffline scoreBoard;
    [SerializeField] GimickManager gimmickManager;
    [SerializeField] protected Transform stage;

    [SerializeField] float judgeAnimTime = 2.5f;
    [SerializeField] float serveChengeAnimTime = 3.5f;
    [SerializeField] bool firstServerIsPlayer = true;
    bool serverIsPlayer = true;
    float playTime;
    int sendResult = 2;
    [SerializeField] CoinEmergenceSet coinEmergenceSet;//コインの出現判定に使用するパラメーター設定
    public PointManagerOffLine pointManager;
    public bool ServerIsPlayer { get => serverIsPlayer;}
    public bool pointIsPlayer;
    int serveChengeCount;
    [SerializeField] GameObject playerServeUI;
    [SerializeField] GameObject enemyServeUI;
    /// <summary>
    /// Five int lists, exposed through GetMassList.
    /// </summary>
    List<int>[] massList = new List<int>[5];
    float sendPlayTime;
    int sendPlayer2ID;
    int sendPlayer1ID;
    int sendPoinsNumber;
    int sendGetCoin;
    public List<int>[] GetMassList { get => massList;}

    [Header("Debug用")]
    
    [SerializeField] GameObject activeChengeParent;
    [SerializeField] GameObject rateDialog;
    [SerializeField] SecondRateDialog secondRateDialog;

    void OnEnable()
    {
        //OnEnableでステージ用とワールドツアー用の違いを設定
        GameControllerBase.Training = false;
        //サーブ後の猶予時間の調整 サーブ待機時間(大サーブ) - 猶予時間(サーブ用の猶予時間)
        addInterval = serveChengeAnimTime - serveIntervalTime;
        if (addInterval <= 0)
        {
            addInterval = 0;
        }        
    }

    protected override void Start()
    {
        // The back action is cleared until Initialize has finished, then Initialize sets it to
        // PauseButton.
        OldMainManager.NewSceneBackAction(null);

        SoundManager.PlayBgm(SoundName.Bgm.BGM_GameNormal.ToString());

        Initialize();
    }


    protected override void Update()
    {
        if (!gameEnd)
            playTime += Time.deltaTime;

        base.Update();
        scoreBoard.ScoreBoardUpdate();
    }

    void Initialize()
    {
        firstServerIsPlayer = OffLineBattleSettingManager.FirstServeIsPlayer1;
        // The point manager is set up before base.Start runs and before the first StartSet.
        pointManager.SetCount = SetCount;
        pointManager.WinSetPoint = WinSetPoint;
        sendPlayer1ID = RacketData.racketModlData[OffLineBattleSettingManager.Player1Racket].racketID;
        sendPlayer2ID = RacketData.racketModlData[OffLineBattleSettingManager.Player2Racket].racketID;

        base.Start();
        activeChengeParent.SetActive(IsDebug);
        if (IsDebug)
        {
            //一度でもデバック機能を書き換えたことがあるかを判定するために利用する
            if (!firstChenge)
            {
                //一度でも書き換えて初期値で開始していない
                firstChenge = true;
            }
            //デバック用画面のアクティブ化
            debugUIParent.SetActive(DebugUIActive);
            subCameraParent.SetActive(SubCameraActive);
            if (subCameraNumber == 0)
            {
                subcamera1.SetActive(true);
                subcamera2.SetActive(false);
            }
            else
            {
                subcamera1.SetActive(false);
                subcamera2.SetActive(true);
            }
        }
        else
        {
            debugUIParent.SetActive(false);
            subCameraParent.SetActive(false);
        }

        //ポイント数用の変数に初期値を設定
        serverIsPlayer = firstServerIsPlayer;
        // pointIsPlayer is always kept as the opposite of serverIsPlayer. GameReset restores this
        // after each point.
        pointIsPlayer = !serverIsPlayer;


        //BattleSettingで登録したプレイヤー情報を使ってreefの内容を更新する
        scoreBoard.OffLineBattleInitialize();
        StartSet();

        //開始時にサーブ切り替え演出を表示し、演出時間分のインターバルを生成しておく
        StartCoroutine(ServeChengeUI(serverIsPlayer));
        // The first serve is held back for the length of the serve-change animation.
        StartCoroutine(ServeInterval(serveChengeAnimTime));

        OldMainManager.NewSceneBackAction(PauseButton);

        if (gimmickManager != null)
        {
            gimmickManager.GimmickActive(GimmickNumber);
        }
    }
    public IEnumerator RallyEnd(bool let = false, System.Action JudgeAnim = null)
    {
        scoreBoard.BoardSlide(pointIsPlayer);

        if (JudgeAnim != null)
        {
            JudgeAnim();
            // The judge animation gets judgeAnimTime seconds to play before the points or the
            // serve change.
            yield return new WaitForSeconds(judgeAnimTime);
        }

        if (!let)
        {

            GameReset();
        }
        else
        {
            Let();
        }

        StartSet();
    }

    public void GameReset()
    {
        serveInterval = true;
        addInterval = 0;

        // SetChenge(pointIsPlayer) returns true when this point ended a set. If gameEnd is true at
        // that point, the match result is sent and the reset stops.
        if (pointManager.SetChenge(pointIsPlayer))
        {
            if (gameEnd)
            {
                Result();
                return;
            }

            addInterval += serveChengeAnimTime;

            SetChenge();
        }

        
        else //セットは変更無し中でのサーブの切り替え
        {
            serveChengeCount++;
            // The serve changes every two points. Under deuce, the extra increment below makes it
            // change every point. For example, the count goes 0 to 1, then to 2 at deuce; the next
            // point brings it to 3, so the serve flips and the count resets to 0, then to 1.
            if(serveChengeCount >= 2)
            {
                serveChengeCount = 0;
                serverIsPlayer = !serverIsPlayer;

                StartCoroutine(ServeChengeUI(serverIsPlayer));

                addInterval += serveChengeAnimTime;
            }
        }

        pointIsPlayer = !serverIsPlayer;

        if (pointManager.Deuce)
        {
            if (Judge.DeuseFlag)
            {
                addInterval += 1f;
            }

            serveChengeCount++;

            //デュースになった時にサーブの切り替え演出が一度発生する
        }

        serve = false;
        player.StaminaRecovery();
        player2.StaminaRecovery();

        mainCamera.MoveReset();
        mainCamera2.MoveReset();

        // The serve is held for the base gap plus any animation time added above. For example, a
        // point that changes the serve waits 0.5 + 3.5 = 4.0 seconds.
        StartCoroutine(ServeInterval(serveIntervalTime + addInterval));
        StartCoroutine(scoreBoard.BoardSlideHide(serveIntervalTime + addInterval));

        //コインの表示判定
        if (coinEmergenceSet.coinObje == null)
        {
            // Range(0, 200) gives 0 to 199 and the check uses <, so the chance is percent / 200.
            int roll = Random.Range(0, 200);
            if (roll < ServerSave.CoinEmergencePercent)
            {
                CoinIns(false, out coinEmergenceSet.coinObje);
            }
        }
    }

    void CoinIns(bool nonOverlap, out CoinHit setObje)
    {
        setObje = Instantiate(coinEmergenceSet.CoinHit);
        setObje.CoinSet(ball, coinEmergenceSet, GimmickNumber, nonOverlap);
    }

    public void SetChenge()
    {
        // Turns the table by 180 degrees around Y so the players swap ends. The first server of
        // the new set is the opposite of the previous set's first server.
        stage.rotation = Quaternion.Euler(stage.eulerAngles.x, stage.eulerAngles.y + 180, stage.eulerAngles.z);
        serveChengeCount = 0;
        firstServerIsPlayer = !firstServerIsPlayer;
        serverIsPlayer = firstServerIsPlayer;
        StartCoroutine(ServeChengeUI(serverIsPlayer));
    }
    void StartSet()
    {
        player.StartSet();
        player2.StartSet();
        ball.StartSet();
    }

    public void Result()
    {
        OldMainManager.SetBackAction(null);
        RateCheck(sendResult);
        SendResult();
    }


    public void ResultCheck(bool winPlayer)
    {
        if (winPlayer)
        {
            // The result code is 0 for a win and 1 for a loss. It stays at 2 if ResultCheck is
            // never called before Result.
            sendResult = 0;
        }
        else
        {
            sendResult = 1;
        }
    }

    public void Let()
    {
        serveInterval = true;
        StartCoroutine(ServeInterval(serveIntervalTime));
    }

    IEnumerator ServeChengeUI(bool isPlayer)
    {
        if (Judge.DeuseFlag)
        {
            // At deuce, the serve indicator waits an extra second. This matches the extra second
            // GameReset adds to the serve delay.
            yield return new WaitForSeconds(1f);
        }

        GameObject serverUI = playerServeUI;
        if (!isPlayer)
        {
            serverUI = enemyServeUI;
        }
        serverUI.SetActive(true);
        yield return new WaitForSeconds(serveChengeAnimTime);
        serverUI.SetActive(false);
    }

    public void PauseButton()
    {
        // Resets the ball's doubleTap counter before pausing or resuming.
        ball.doubleTap = 0;

        if (!Pause)
            PauseOn();
        else
            PauseOff();
    }

    public void BattleSettingButton()
    {
        AdShow(() =>
        {
            Pause = false;
            serveInterval = true;
            SceneChange.FadeCanvasGroup(SceneName.OffLineBattleSetting.ToString());
            SoundMuteRelease();
        });
    }

    public void PauseBattleSettingButton()
    {
        //広告表示までの間にバトル設定に戻った場合を想定して、広告表示より前にデータ送信を行う
        SendResult();
        BattleSettingButton();
    }

    public void SceneReset()
    {
        // Sets time back to normal before the ad, since this may be called while the pause has
        // time stopped at 0.
        Time.timeScale = 1f;

        AdShow(() =>
        {
            EnemyRacket.aiNumberSet = true;
            Pause = false;
            serveInterval = true;
            SceneChange.FadeCanvasGroup(SceneName.OffLineBattle.ToString());
            SaveData.OffLineBattleCount++;
            SoundMuteRelease();
        });
    }

    public void DebugUIActiveChenge()
    {
        DebugUIActive = !DebugUIActive;
        debugUIParent.SetActive(DebugUIActive);
    }
    //新規追加のカメラのアクティブを切り替える処理
    public void SubCameraActiveChenge()
    {
        SubCameraActive = !SubCameraActive;
        subCameraParent.SetActive(SubCameraActive);
    }

    public void CurveChenge()
    {
        CurveCheck = !CurveCheck;
    }

    //サブカメラ切り替えボタン
    public void SubCameraChenge()
    {
        if (subcamera1.activeInHierarchy)
        {
            //切り替えての＋判定に使用する選択の番号（片方にひだらせった状態のまま変えると不具合発生）
            subcamera1.SetActive(false);
            subcamera2.SetActive(true);
            // Records which sub camera is active, so Initialize can restore the same one after the
            // scene reloads.
            subCameraNumber = 1;
        }
        else
        {
            //切り替えての＋判定に使用する選択の番号（片方にひだらせった状態のまま変えると不具合発生）
            subcamera2.SetActive(false);
            subcamera1.SetActive(true);
            subCameraNumber = 0;
        }
    }

    public override void TouchIsGrip()
    {
        base.TouchIsGrip();
        player.RacketTouchGripSet();
    }

    bool RateCheck(int result)
    {
        SaveData.AppRateCount++;
        SaveData.SecondAppRateCount++;


        //通常のレート処理を初回のみ実行する
        if (ServerSave.RateDialogUse == 1 && SaveData.AppRateFlg == 0 && SaveData.AppRateCount >= ServerSave.RateDialogShowCount)
        {
            rateDialog.SetActive(true);
            return true;
        }

        //前回レートフラグが0の場合に早期レート利用フラグかを判定して、レート対象だった場合は起動処理の判断色進める
        if(SaveData.FirstAppRateFlg == 0)
        {
            return secondRateDialog.Initialize(result);
        }

        return false;
    }

    void SendResult()
    {
        sendPlayTime = playTime;
        sendGetCoin = coinEmergenceSet.CoinGetCount;
        int offLineCount = SaveData.OffLineBattleCount;
        // sendSetPoint here is the base field that SendScoreAdd fills, and playTime is logged in
        // whole seconds.
        sendPoinsNumber = LevelSelectManager.GetPointsSetNumber;

        JALNEDOR.GameHistory.InsertGameOffLine(sendPlayer1ID, sendPlayer2ID, sendSetPoint, sendResult, (int)sendPlayTime, offLineCount, sendPoinsNumber, sendGetCoin);
        JALNEDOR.TableTennis3DUser.TableTennis3DUserManager.Send();
    }

    void AdShow(System.Action endAction)
    {
        // Sound is muted before the ad, and each endAction passed in calls SoundMuteRelease. If
        // there is no ad instance, endAction runs right away.
        SoundMuteSet();

        if (AdInterstitial.Instance == null)
        {
            endAction();
            return;
        }

        AdInterstitial.Instance.Show(() =>
        {
            if (endAction != null)
            {
                endAction();
            }
        });
    }
}
