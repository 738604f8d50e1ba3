/*
 * Runs one table tennis match scene on top of GameControllerBase, for three modes: stage play
 * (StageGame), free level-select play (LevelSelectGame) and the default world-tour mode, with
 * stage play optionally running a gimmick. Start runs Initialize, which sets up the mode, holds
 * Pause until a status-check dialog calls back, and then starts the first serve. After each rally
 * RallyEnd calls GameReset or Let, which move the serve rotation, swap sides between sets, may
 * spawn a coin and schedule the next serve through the base class's ServeInterval. When the match
 * ends, Result records and sends the outcome. Navigation buttons first run AdShow, then restore
 * time scale and load the next scene.
 */
using JALNEDOR.TableTennis3DUser;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PlayGameController : GameControllerBase
{
    [Header("----------PlayGameController----------")]
    [SerializeField]
    private EnemyRacket enemy;

    [SerializeField]
    BallBase ball;

    [SerializeField]
    OperationMonitor operationMonitor;

    //ラケットひらくで使うダイアログ
    [SerializeField]
    RacketOpenDialog racketOpenDialog;

    //対戦モードのそれぞれのステータスチェッカー
    [SerializeField]
    EnemyStatusCheck worldBattleStatusCheck;
    [SerializeField]
    StageContensCheck stageContentsCheck;
    [SerializeField]
    EnemyStatusCheck cpuBattleStatusCheck;

    //チェッカーをいれるとこ
    EnemyStatusCheck enemyStatusCheck;

    //バグ修正、明示的に代入されてないフィールドでnullチェック
    [SerializeField]
    ScoreBoard scoreBoard;

    //実験装置
    [SerializeField]
    GimickManager gimmickManager;

    //時間計測
    float playTime = 0.0f;

    [SerializeField]
    CoinEmergenceSet coinEmergenceSet;

    /// <summary>
    /// Receives the set length and winning point count from the static SetCount and WinSetPoint in
    /// stage and level-select modes, and decides through SetChenge whether a finished point also
    /// ends a set.
    /// </summary>
    public PointManager pointManager;
    /// <summary>
    /// True when the player takes the point being settled; GameReset reads it first and then resets
    /// it to the receiver, the opposite of serverIsPlayer.
    /// </summary>
    public bool pointIsPlayer;

    [SerializeField]
    protected Transform stage;

    /// <summary>
    /// Counts points since the last serve swap; GameReset swaps the server when it reaches 2 and
    /// resets it to 0.
    /// </summary>
    int serveChengeCount;

    //テンポよくするやつ
    [SerializeField]
    float judgeAnimTime = 2.5f;
    [SerializeField]
    float serveChengeAnimTime = 3.5f;
    [SerializeField]
    bool firstServerIsPlayer = true;
    /// <summary>
    /// Current server, which GameReset flips every two points and SetChenge sets from
    /// firstServerIsPlayer.
    /// </summary>
    bool serverIsPlayer = true;

    [SerializeField]
    GameObject playerServeUI;
    [SerializeField]
    GameObject enemyServeUI;

    [SerializeField]
    GameObject stageTutorialDialog;
    [SerializeField]
    GameObject lifeShopDialog;

    //バトルスタートのダイアログでチェンジするボタン群
    [SerializeField]
    GameObject[] gameButtons;
    [SerializeField]
    GameObject[] challengeButtons;
    [SerializeField]
    GameObject[] cpuBattleButtons;

    //送るやつ
    float sendPlayTime;
    int sendEnemyID;
    int sendPlayerID;
    int sendContinueCount;
    int sendDifficulty;
    int sendPoinsNumber;
    int sendGetCoin;
    /// <summary>
    /// Result code sent with the history record: ResultCheck sets 0 for a win and 1 for a loss, so
    /// a send made before ResultCheck runs, such as from a pause menu, carries 2.
    /// </summary>
    int sendResult = 2;

    /// <summary>
    /// Static, so a value set before this scene loads is copied into pointManager by Initialize in
    /// stage and level-select modes.
    /// </summary>
    public static int WinSetPoint = 11;
    public static int SetCount = 3;

    [SerializeField]
    GameObject coinShop;

    [SerializeField]
    GameObject videoDialog;
    [SerializeField]
    GameObject videoEndDialog;

    /// <summary>
    /// Static, so the slider value is shared by every instance and kept while the app runs, which
    /// lets a Game scene reload start from the last value.
    /// </summary>
    [SerializeField]
    static int debugVideoCoin = 5;

    [SerializeField]
    GameObject continueVideoButton;

    //Debug
    [Header("Debug用")]
    [SerializeField]
    GameObject activeChengeParent;
    [SerializeField]
    Toggle cameraAngleToggle;
    [SerializeField]
    Toggle cameraPosToggle;

    [SerializeField]
    GameObject rateDialog;
    [SerializeField]
    SecondRateDialog secondRateDialog;
    [SerializeField]
    Slider videoCoinSlider;
    [SerializeField]
    Text videoCoinCheckText;

    [SerializeField]
    List<GameObject> debugCoins = new List<GameObject>();

    public static float ballSize = 1f;

    //ゲーム中に使うステージ作成中止フラグ
    int continueCheck;
    /// <summary>
    /// Exposes continueCheck; SendResult sends it as the continue count in stage mode.
    /// </summary>
    public int ContinueCountCheck
    {
        get { return continueCheck; }
        set { continueCheck = value; }
    }

    /// <summary>
    /// When true, the next set change skips the side swap and is then cleared by GameReset.
    /// </summary>
    [System.NonSerialized]
    public bool continueSet;

    public RacketOpenDialog GetRacketOpenDialog
    {
        get { return racketOpenDialog; }
    }

    /// <summary>
    /// Gimmick selector shared through static state; Initialize forces it to 0 when GimmickGame is
    /// false, and it is passed to each spawned coin and to challenge results.
    /// </summary>
    public static int GimmickNumber;
    public static int GimmickLevel;
    public static bool GimmickGame;

    //サーブ権はプレイヤーかどうか
    public bool ServerIsPlayer
    {
        get { return serverIsPlayer; }
    }

    /// <summary>
    /// Awake runs before Start, so the video dialog choice and addInterval are ready before
    /// Initialize schedules the first serve.
    /// </summary>
    void Awake()
    {
        // Range(0, 100) returns 0 to 99, so a hit percent of 30 shows the dialog on 30 of the 100
        // values.
        int random = UnityEngine.Random.Range(0, 100); // MEMO コイン出現確率の取得
        if (random < ServerSave.VideoCoinHitParcent)
        {
            videoDialog.SetActive(true);
        }

        Training = false;

        //サーブチェンジ演出用に時間を足してる待機時間
        addInterval = serveChengeAnimTime - serveIntervalTime;
        // The extra wait is clamped at zero so a serve interval longer than the serve-change
        // animation never shortens the serve wait.
        if (addInterval <= 0)
        {
            addInterval = 0;
        }
    }

    /// <summary>
    /// The back action is cleared here and only set to PauseButton once the status check finishes,
    /// so the back key does nothing during the opening dialog.
    /// </summary>
    protected override void Start()
    {
        //iosバックキー対応
        OldMainManager.NewSceneBackAction(null);
        SoundManager.PlayBgm(SoundName.Bgm.BGM_GameNormal.ToString());

        Initialize();

    }

    /// <summary>
    /// Mode setup has to run before base.Start so that pointManager already holds the set counts;
    /// Pause is held true until the status-check callback releases it.
    /// </summary>
    void Initialize()
    {
        //セットカウントを変動制にして、ポイント用のセット数を増やしました
        //特にステージ設定
        if (StageGame)
        {
            // Copies the static match length into pointManager before base.Start runs.
            pointManager.SetCount = SetCount;
            pointManager.WinSetPoint = WinSetPoint;

            //スマートフォン版の実験装置カメラ動かないやつ対応
            if (GimmickNumber == 4)
            {
                mainCamera.moveRotate = false;
                mainCamera.movePosition = false;
            }
        }
        else if (LevelSelectGame)
        {
            pointManager.SetCount = SetCount;
            pointManager.WinSetPoint = WinSetPoint;

            //どっちから始まるかランダムで
            int flagChenge = Random.Range(0, 2);
            // Range(0, 2) returns 0 or 1, so each side serves first with even chance in
            // level-select mode.
            if (flagChenge == 0)
            {
                firstServerIsPlayer = true;
            }
            else
            {
                firstServerIsPlayer = false;
            }

            //一番最後にバトルした敵番号入れとく
            SaveData.LastCPUBattleEnemy = EnemyRacket.setNumber;
        }

        //送る試合結果のサインを用意してあげよう
        sendEnemyID = EnemyAI.aiPara[EnemyRacket.setNumber].EnemyId + 1;
        // Recorded now so that SendResult, which may run from a pause menu before the match ends,
        // has both IDs.
        sendPlayerID = SaveData.UseRacket;

        // Base start runs here instead of at the top of Start, after the mode-specific point
        // settings are applied.
        base.Start();


        //Debug用コード
        activeChengeParent.SetActive(IsDebug);
        // The subCameraNumber saved by SubCameraChenge chooses which sub camera is shown when the
        // scene loads again.
        if (IsDebug)
        {
            //IsDebugのフラグが立っていたらデバッグのフラグを立てる
            if (!firstChenge)
            {
                firstChenge = true;
            }

            //含みコードでフラグチェンジとかUIの制御とか
            //デフォルトならtrue
            debugUIParent.SetActive(DebugUIActive);
            //デフォルトならfalse
            subCameraParent.SetActive(SubCameraActive);
            // Exactly one of the two sub cameras is active; 0 picks the first, any other value the
            // second.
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
            if (cameraAngleToggle != null)
            {
                cameraAngleToggle.isOn = mainCamera.moveRotate;
            }
            if (cameraPosToggle != null)
            {
                cameraPosToggle.isOn = mainCamera.movePosition;
            }

            //スマートフォン版の動画コインのスライダー用初期化
            videoCoinSlider.value = debugVideoCoin;
            videoCoinCheckText.text = debugVideoCoin.ToString();
        }
        else
        {
            debugUIParent.SetActive(false);
            subCameraParent.SetActive(false);
        }

        //サーバーチェンジしていれる為に逆転
        serverIsPlayer = firstServerIsPlayer;
        // The receiver is whoever is not serving, so this starts as the opposite of the first
        // server.
        pointIsPlayer = !serverIsPlayer;

        //スコアボードとサーバーチェンジ、自動サーブフラグ初期化
        scoreBoard.ServerLineChenge(serverIsPlayer);
        // Sets the scoreboard's serve line and count to the starting state before the first rally.
        scoreBoard.ServeCountCheck(serveChengeCount, serverIsPlayer);
        // Kept paused until StatusCheckEnd or StageStatusCheckEnd clears it 0.5 seconds after the
        // dialog finishes.
        Pause = true;

        //ゲームタイプによって用意するの替えます
        if (StageGame)
        {
            stageContentsCheck.gameObject.SetActive(true);

            // Stage mode uses the stage contents checker; its callback starts the stage serve
            // sequence and the tutorial check.
            stageContentsCheck.ContensCheck(() =>
            {
                StartCoroutine(StageStatusCheckEnd());
            }
            );
        }
        else
        {
            //ゲーム種類別のチェッカーに代入
            if (LevelSelectGame)
            {
                // Picks the checker by mode, keeps it in enemyStatusCheck and activates it before
                // the enemy's status is written.
                enemyStatusCheck = cpuBattleStatusCheck;
            }
            else
            {
                enemyStatusCheck = worldBattleStatusCheck;
            }
            enemyStatusCheck.gameObject.SetActive(true);

            //ステータスチェック用の敵の番号と終了処理
            enemyStatusCheck.StatusWrite(EnemyRacket.setNumber, () =>
            {
                //始まり！的なダイアログでステータス作成
                StartCoroutine(StatusCheckEnd());
            });
        }

        //使用するタイプのみ
        if (gimmickManager != null)
        {
            // gimmickManager is optional; when present, a gimmick game activates the saved gimmick
            // and other games switch to gimmick 0.
            if (GimmickGame)
            {
                gimmickManager.GimmickActive(GimmickNumber);
            }
            else
            {
                GimmickNumber = 0;

                //ただのプレイゲームの場合はここ
                gimmickManager.GimmickChenge(GimmickNumber);
            }
        }

        //チャレンジで使っているか用
        ButtonsChenge();
    }

    /// <summary>
    /// Time.deltaTime scales with Time.timeScale, so the 0 set during forced pause adds nothing to
    /// playTime.
    /// </summary>
    protected override void Update()
    {
        //カウント用
        //ゲームのボールが終わっていない場合にカウント
        if (!gameEnd)
        {
            playTime += Time.deltaTime;
        }

        base.Update();
    }

    //特定のモードのみボタンの表示制御
    void ButtonsChenge()
    {
        // Each mode shows one of the three button groups and hides the other two.
        if (StageGame)
        {
            //各モードのボタンの表示
            //遊び方以外は表示しない
            for (int i = 0; i < gameButtons.Length; i++)
            {
                gameButtons[i].SetActive(false);
            }
            for (int i = 0; i < challengeButtons.Length; i++)
            {
                challengeButtons[i].SetActive(true);
            }
            for (int i = 0; i < cpuBattleButtons.Length; i++)
            {
                cpuBattleButtons[i].SetActive(false);
            }
        }
        else if (LevelSelectGame)
        {
            //自由はここに飛ぶ

            //各モードのボタンの表示
            for (int i = 0; i < gameButtons.Length; i++)
            {
                gameButtons[i].SetActive(false);
            }
            for (int i = 0; i < challengeButtons.Length; i++)
            {
                challengeButtons[i].SetActive(false);
            }
            for (int i = 0; i < cpuBattleButtons.Length; i++)
            {
                cpuBattleButtons[i].SetActive(true);
            }

        }
        else
        {
            //通常だったらここに飛ぶ

            //各モードのボタンの表示
            for (int i = 0; i < gameButtons.Length; i++)
            {
                gameButtons[i].SetActive(true);
            }
            for (int i = 0; i < challengeButtons.Length; i++)
            {
                challengeButtons[i].SetActive(false);
            }
            for (int i = 0; i < cpuBattleButtons.Length; i++)
            {
                cpuBattleButtons[i].SetActive(false);
            }
        }
    }

    //ボールリトライ試験
    public void ServeHit()
    {
        // Forwards the current server so the scoreboard can record the serve hit.
        scoreBoard.ServeHit(serverIsPlayer);
    }

    //…でも終了コルーチン
    public IEnumerator RallyEnd(bool let = false, System.Action JudgeAnim = null)
    {
        //アウトとか文字表示演出用
        if (JudgeAnim != null)
        {
            // When a judge animation is given it plays first and the reset waits judgeAnimTime,
            // 2.5 seconds by the field's initializer, before the next rally.
            JudgeAnim();
            yield return new WaitForSeconds(judgeAnimTime);
        }

        //ポイント入った演出後の処理
        if (!let)
        {
            // A let replays the point without a score change, so only a scored point goes through
            // GameReset.
            GameReset();
        }
        else
        {
            Let();
        }
        // Returns player, enemy and ball to their start positions after either path.
        StartSet();
    }

    //ステータスチェック終了処理
    public IEnumerator StatusCheckEnd()
    {
        // The 0.5 second wait lets the status dialog close before play is unpaused.
        yield return new WaitForSeconds(0.5f);
        Pause = false;
        StartSet();

        //サーバチェンジダイアログとサーブアニメ開始時間
        StartCoroutine(ServeChengeUI(serverIsPlayer));
        // Passing serveChengeAnimTime makes the first serve wait for the serve-change banner to
        // finish.
        StartCoroutine(ServeInterval(serveChengeAnimTime));

        //iosバックキー対応
        OldMainManager.NewSceneBackAction(PauseButton);
    }

    /// <summary>
    /// Stage counterpart of StatusCheckEnd; it also shows the tutorial dialog on stage 1.
    /// </summary>
    public IEnumerator StageStatusCheckEnd()
    {
        yield return new WaitForSeconds(0.5f);
        Pause = false;
        StartSet();

        //ステージモードの場合
        StageGameStart();

        //初回チュートリアル表示
        if (StageMst.StageNumCheck == 1)
        {
            stageTutorialDialog.SetActive(true);
        }

        //iosバックキー対応
        OldMainManager.NewSceneBackAction(PauseButton);

    }

    /// <summary>
    /// Starts the serve banner and the serve wait for the current server, and is public so it can
    /// also be started from outside.
    /// </summary>
    public void StageGameStart()
    {
        //サーバチェンジダイアログとサーブアニメ開始時間
        StartCoroutine(ServeChengeUI(serverIsPlayer));
        StartCoroutine(ServeInterval(serveChengeAnimTime));
    }

    //ゲームのリセット
    public void GameReset()
    {
        // Zeroing addInterval drops the extra wait Awake computed for the first serve, so only
        // this point's delays add up below.
        serveInterval = true;
        addInterval = 0.0f; //イレギラーやミスした場合は0

        bool isPlayerPoint = pointIsPlayer;
        operationMonitor.ResetAction(pointIsPlayer);

        // A true result sends the point through the set-end path; a false one goes through the
        // normal two-point serve rotation.
        if (pointManager.SetChenge(pointIsPlayer))
        {
            //ゲーム終了フラグが立っていたら終了処理にコルーチン飛ばす
            if (gameEnd)
            {
                // When the match has ended the result is sent and the method stops, skipping the
                // serve reset below.
                Result();
                operationMonitor.BattleEnd();
                return;
            }

            // A continue sets continueSet so that one set change does not rotate the stage or swap
            // servers.
            if (!continueSet)
            {
                SetChenge();
            }
            // Cleared here so only one set change is skipped per continue.
            continueSet = false;
            //以下の場合S立てしてるから足しておかないと
            addInterval += serveChengeAnimTime;
        }
        else
        {
            // Every two points the serve swaps: with the count at 1, this point makes it 2, so it
            // resets to 0, the server flips and the banner time of 3.5 seconds by default is added
            // to the wait.
            serveChengeCount++;

            if (serveChengeCount >= 2)
            {
                serveChengeCount = 0;
                serverIsPlayer = !serverIsPlayer;
                StartCoroutine(ServeChengeUI(serverIsPlayer));

                //サーブチェンジアニメだす分の時間足しとく
                addInterval += serveChengeAnimTime;
            }
        }
        // Resets the point holder to the new receiver for the next rally.
        pointIsPlayer = !serverIsPlayer;
        scoreBoard.ServerLineChenge(serverIsPlayer);

        //デュースの場合
        if (pointManager.Deuce)
        {
            // The 1 second matches the wait ServeChengeUI adds when Judge.DeuseFlag is set.
            if (Judge.DeuseFlag)
            {
                //サーバチェンジダイアログとサーブアニメ開始時間
                addInterval += 1.0f;
            }
            // In deuce this extra step makes the server swap every point: from 0 the point gives 1
            // and this gives 2; the next point gives 3, which swaps and resets to 0, and this
            // gives 1 again, so each later point swaps.
            serveChengeCount++;
        }
        // Sends the updated count so the scoreboard shows the right serve position.
        scoreBoard.ServeCountCheck(serveChengeCount, serverIsPlayer);

        serve = false;
        player.StaminaRecovery();

        //敵用意されてない場合がある
        if (enemy != null)
        {
            enemy.StaminaRecovery();
        }

        //次のラリーいくまえに
        mainCamera.MoveReset();

        // The next serve waits the base interval plus what this point added, for example
        // serveIntervalTime + 3.5 on a serve swap with default values.
        StartCoroutine(ServeInterval(serveIntervalTime + addInterval));

        //コインのゲットフラグがリセットされたときに要求あったら出す
        if (isPlayerPoint)
        {
            // Only one coin from a point exists at a time; the out parameter of CoinIns keeps the
            // spawned coin here so later points see it.
            if (coinEmergenceSet.coinObje == null)
            {
                //確率を検証して
                int random = UnityEngine.Random.Range(0, 100);
                // Range(0, 100) gives 0 to 99, so a percent of 10 passes on 0 to 9, which is 10 of
                // the 100 values; 0 never passes.
                if (random < ServerSave.CoinEmergencePercent)
                {
                    //自分に点が入っていて、コインが発生していない場合
                    //ゲームステージの場合
                    CoinIns(false, out coinEmergenceSet.coinObje);
                }
            }
        }
    }

    //チェンジ用のメソッド
    public void SetChenge(bool continueFlag = false)
    {
        // Each set change rotates the stage 180 degrees about Y, so the table is viewed from the
        // other end, and the first server alternates between sets.
        Debug.Log("チェンジするよ");

        //ステージ回転
        stage.rotation = Quaternion.Euler(stage.eulerAngles.x, stage.eulerAngles.y + 180, stage.eulerAngles.z);

        // A normal set change starts the serve count at 0, while a continue starts it at 1 and
        // refreshes the scoreboard so the first swap comes after one point.
        if (!continueFlag)
        {
            serveChengeCount = 0;
        }
        else
        {
            //コンティニューの場合は2で1本目でコルーチン1本目から起こす
            serveChengeCount = 1;
            scoreBoard.ServeCountCheck(serveChengeCount, serverIsPlayer);
        }

        // The server for the new set is the opposite of the previous set's first server.
        firstServerIsPlayer = !firstServerIsPlayer;
        serverIsPlayer = firstServerIsPlayer;

        // Shows the new server's banner; GameReset adds the matching serveChengeAnimTime to the
        // serve wait.
        StartCoroutine(ServeChengeUI(serverIsPlayer));
    }

    /// <summary>
    /// Enemy is optional here too, while player and ball are reset in every call.
    /// </summary>
    void StartSet()
    {
        player.StartSet();
        //敵用意されてない場合がある
        if (enemy != null)
        {
            enemy.StartSet();
        }
        ball.StartSet();
    }


    //リザルト画面処理
    public void Result()
    {
        // Clears the back action so the back key cannot reopen the pause menu on the result
        // screen.
        OldMainManager.SetBackAction(null);
        // The rate prompt is decided from the stored sendResult, which ResultCheck must have set
        // earlier for the real outcome to show.
        RateCheck(sendResult);
        SendResult();
    }

    //試合結果のチェック
    public void ResultCheck(bool winPlayer)
    {
        // Only a win bumps a per-mode win record: gimmick or stage within stage mode, free for
        // level select, world tour otherwise.
        if (winPlayer)
        {
            //勝ち負けを送信用、下の含んだフラグ用に用意したよ
            sendResult = 0;

            //勝ったモードのやつ増やしとく
            if (StageGame)
            {
                if (GimmickGame)
                {
                    SaveData.GimmickWinCountRecord++;
                }
                else
                {
                    SaveData.StageWinCountRecord++;
                }
            }
            else if (LevelSelectGame)
            {
                SaveData.FreeWinCountRecord++;
            }
            else
            {
                SaveData.WorldTourWinCountRecord++;
            }

        }
        else
        {
            //勝ち負けを送信用、下の含んだフラグ用に用意したよ
            sendResult = 1;
        }
    }

    //ルールで使ってる場合があるので
    public void ContinueCheck()
    {
        //コンティニュー出来るかどうか
        pointManager.ContinueCheck();

        // Range(0, 100) returns 0 to 99 and the check uses <=, so a percent of 10 passes on 0 to
        // 10, eleven of the 100 values; with IsDebug the video button always appears.
        int random = UnityEngine.Random.Range(0, 100); // MEMO 動画出現確率の取得
        if (random <= ServerSave.ContinueVideoParcent || IsDebug)
        {
            //動画を見たらコンティニュー出来るかどうか
            //出現確率はサーバーにパラメータを持っている
            continueVideoButton.SetActive(true);
        }
    }

    //コンティニューの通常歯車
    public void Continue(bool videoContinue = false)
    {
        // A paid continue costs ServerSave.ContinueCost, while a video continue costs 0 and so
        // passes the coin check whenever CoinCount is not negative.
        int diamond = ServerSave.ContinueCost;
        if (videoContinue)
        {
            diamond = 0;
        }

        //この中で不足していた場合はダイアログを出す
        if(SaveData.CoinCount < diamond)
        {
            // With too few coins the shop opens and the continue does not happen, so the player
            // can retry after buying.
            coinShop.SetActive(true);
            return;
        }

        // The cost and video flag go to pointManager, which applies the continue to the score.
        pointManager.Continue(diamond, videoContinue);

        //サーバーチェンジ用の設定を少し
        addInterval = serveChengeAnimTime;
        // The next serve waits for the serve-change banner on top of the base interval.
        StartCoroutine(ServeInterval(serveIntervalTime + addInterval));

        //ゲーム開始処理
        StartSet();

        //通常コンティニューの場合のみ履歴を残す
        if(!videoContinue)
        {
            // Only paid continues are logged as coin use, with the balance after the continue.
            JALNEDOR.GameHistory.InsertDiamondUse("コンティニュー", 3, diamond, SaveData.CoinCount, 1);
        }
    }

    /// <summary>
    /// The ad reward object calls VideoContinueReward on success, and SoundMuteSet and
    /// VideoCloseAction around the video.
    /// </summary>
    public void VideoContinueCheck()
    {
        //動画みて成功の場合はこのアクションが起こる
        AdReward.Instance.RewardStart(VideoContinueReward, SoundMuteSet, VideoCloseAction);
    }

    private void VideoContinueReward()
    {
        // Continues for free before logging, so a history failure cannot block the continue.
        Continue(true);

        try
        {
            JALNEDOR.GameHistory.VideoType video = JALNEDOR.GameHistory.VideoType.ContinueBonus;
            // Titles are indexed one below the enum value, so a video type of 1 reads index 0.
            JALNEDOR.GameHistory.InsertVideo(JALNEDOR.GameHistory.VideoTitleArray[(int)video - 1], (int)video, 1, 1, 0, 0, 0);
        }
        catch { } // 履歴送信失敗処理
    }

    public void ContinueCancel()
    {
        // Passes the cancel to pointManager, which owns the continue state.
        pointManager.ContinueCancel();
    }

    //ポイント入った時
    public void Let()
    {
        // A let only reschedules the serve with the base interval, with no score, server or side
        // change.
        serveInterval = true;
        StartCoroutine(ServeInterval(serveIntervalTime));
    }

    //サーブチェンジダイアログ演出用
    IEnumerator ServeChengeUI(bool isPlayer)
    {
        //審判ダイアログ出ていた時はサーブアニメ開始時間を足す
        if (Judge.DeuseFlag)
        {
            // This one second delay before the banner is the same one GameReset adds to the serve
            // wait under Judge.DeuseFlag.
            yield return new WaitForSeconds(1.0f);
        }

        // Player banner by default, swapped for the enemy banner when the enemy serves.
        GameObject serverUI = playerServeUI;
        if (!isPlayer)
        {
            serverUI = enemyServeUI;
        }

        serverUI.SetActive(true);
        // The banner stays up for serveChengeAnimTime, 3.5 seconds by the field's initializer, the
        // same time added to the serve wait.
        yield return new WaitForSeconds(serveChengeAnimTime);
        serverUI.SetActive(false);
    }

    //ポーズボタン
    public void PauseButton()
    {
        // Clears the ball's doubleTap count so a tap that opens the pause menu does not carry over
        // when play resumes.
        ball.doubleTap = 0;
        // Toggles pause through the base class's PauseOn and PauseOff.
        if (!Pause)
        {
            PauseOn();
        }
        else
        {
            PauseOff();
        }
    }

    //試合実況的な処理とか
    public void ForcedPauseButton()
    {
        // Unlike PauseButton this always pauses, stopping time directly, so every scene-change
        // callback restores timeScale to 1.
        ball.doubleTap = 0;
        Pause = true;

        Time.timeScale = 0.0f;
        PauseDialog.SetActive(true);
    }

    /// <summary>
    /// In stage mode lives are checked before the ad: LifeCount 0 gives -1 and opens the shop,
    /// while 1 or more goes on.
    /// </summary>
    public void NextLevelButton()
    {
        // Stage mode spends a life after the ad and loads the next stage; other modes move to the
        // next enemy and reload the Game scene.
        if (StageGame)
        {
            //ステージゲームの場合は先にここで弾きます
            //ここで弾けるとライフ消費するときもスムーズです
            int lifeCheck = SaveData.LifeCount - 1;
            if (lifeCheck < 0)
            {
                lifeShopDialog.SetActive(true);
                return;
            }
        }

        // The scene change runs inside AdShow, after the interstitial closes or at once when none
        // exists.
        AdShow(() =>
        {
            //AI生成番号ゲット
            EnemyRacket.aiNumberSet = true;

            //ポーズボタン開放
            Pause = false;
            Time.timeScale = 1.0f;
            serveInterval = true;

            // Enemy index steps up until the last entry: with 5 entries, AINumber 3 gives 4 and
            // AINumber 4 stays at 4.
            if (!StageGame)
            {
                //ワールドツアー、フリーの場合
                if (enemy.AINumber < EnemyAI.aiPara.Count - 1)
                {
                    //順々に美味しくして
                    EnemyRacket.setNumber = enemy.AINumber + 1;
                }
                else
                {
                    //同じ
                    EnemyRacket.setNumber = enemy.AINumber;
                }

                // Counts the coming battle before the Game scene reloads.
                BattleCountCheck();

                //ゲーム画面ぐるぐる直すシステムあるかもしやが
                SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
            }
            else
            {
                //ステージモードの場合はエネミーが変わるだけのGameScene
                //ライフを使用した後にNextStageメソッドへ
                if (!LifeManager.UseLife(1))
                {
                    //ライフ0「未満」だったわ
                    lifeShopDialog.SetActive(true);
                    return;
                }
                // The life is spent before NextStage, and a failed spend opens the shop and
                // returns before the mute is released.
                NextStage();
            }

            //ダイアログに透明な奴出してた時に押すのを防止してたので解除
            SoundMuteRelease();
        }
        );
    }

    //ひたすらボタンたち 
    //操作禁止は押した時に変数ください...

    //ランキングへ
    public void RankingButton()
    {
        // Every navigation callback unpauses, restores timeScale from a possible forced pause and
        // sets serveInterval before the fade starts.
        AdShow(() =>
        {
            Pause = false;
            Time.timeScale = 1.0f;
            serveInterval = true;

            SceneChange.FadeCanvasGroup(SceneName.Ranking.ToString());

            //ダイアログに透明な奴出してた時に押すのを防止してたので解除
            SoundMuteRelease();
        }
        );
    }

    /// <summary>
    /// Sends the result before leaving so a match quit from the pause menu is still recorded, with
    /// sendResult 2 when no outcome was set.
    /// </summary>
    public void PauseRankingButton()
    {
        //ここに送信処理を置いておくことで三連撃対策とします
        SendResult();

        RankingButton();
    }

    /// <summary>
    /// Same unpause and fade sequence as RankingButton, to the stage select scene.
    /// </summary>
    public void StageSelectButton()
    {
        AdShow(() =>
        {
            Pause = false;
            Time.timeScale = 1.0f;
            serveInterval = true;

            SceneChange.FadeCanvasGroup(SceneName.StageSelect.ToString());

            //ダイアログに透明な奴出してた時に押すのを防止してたので解除
            SoundMuteRelease();
        }
        );
    }

    /// <summary>
    /// Sends the result, then leaves for stage select.
    /// </summary>
    public void PauseStageSelectButton()
    {
        //ここに送信処理を置いておくことで三連撃対策とします
        SendResult();

        StageSelectButton();
    }

    //フリー遊びの場合
    public void LevelSelectButton()
    {
        // Same unpause and fade sequence, to the level select scene.
        AdShow(() =>
        {
            Pause = false;
            Time.timeScale = 1.0f;
            serveInterval = true;

            SceneChange.FadeCanvasGroup(SceneName.LevelSelect.ToString());

            //ダイアログに透明な奴出してた時に押すのを防止してたので解除
            SoundMuteRelease();
        }
        );
    }

    /// <summary>
    /// Sends the result, then leaves for level select.
    /// </summary>
    public void PauseLevelSelectButton()
    {
        //ここに送信処理を置いておくことで三連撃対策とします
        SendResult();

        LevelSelectButton();
    }

    //実験装置だけれど、チャレンジ画面へ
    public void ChallengeSelectButton()
    {
        // Same unpause and fade sequence, to the challenge select scene.
        AdShow(() =>
        {
            Pause = false;
            Time.timeScale = 1.0f;
            serveInterval = true;

            SceneChange.FadeCanvasGroup(SceneName.ChallengeSelect.ToString());

            //ダイアログに透明な奴出してた時に押すのを防止してたので解除
            SoundMuteRelease();
        }
        );
    }

    /// <summary>
    /// Sends the result, then leaves for challenge select.
    /// </summary>
    public void PauseChallengeSelectButton()
    {
        //ここに送信処理を置いておくことで三連撃対策とします
        SendResult();

        ChallengeSelectButton();
    }

    //同じシーンを呼出して
    public void SceneReset()
    {
        // Time scale is restored before the life check, so it is back to 1 even when the shop
        // opens instead.
        Time.timeScale = 1.0f;

        //ステージモードの場合
        if (StageGame)
        {
            //リトライ価格処理
            if(!LifeManager.UseLife(1))
            {
                //ライフ0「未満」だったわ
                lifeShopDialog.SetActive(true);
                // With no life to spend the shop opens and the retry stops before any play count
                // is added.
                return;
            }

            //プレイ回数増やしとく
            SaveData.StagePlayCount++;

            //ここでバトル記録増やしたほうがスムーズだわ
            if (GimmickGame)
            {
                // Battle records are counted per stage kind, gimmick or normal, at retry time.
                SaveData.GimmickBattleCountRecord++;
            }
            else
            {
                SaveData.StageBattleCountRecord++;
            }
        }
        else
        {
            //通常だったらここ
            BattleCountCheck();
        }

        // The Game scene reloads after the ad, and the static match settings carry over into the
        // new scene.
        AdShow(() =>
        {
            //AI生成番号ゲット
            EnemyRacket.aiNumberSet = true;

            Pause = false;
            serveInterval = true;

            //前から用意されてたプレイ回数って一体...
            SaveData.RankingPlayCount++;

            // Reloads this same scene, so Initialize runs again with the current static values.
            SceneChange.FadeCanvasGroup(SceneName.Game.ToString());

            //ダイアログに透明な奴出してた時に押すのを防止してたので解除
            SoundMuteRelease();
        }
        );
    }

    /// <summary>
    /// Free mode counts a free battle; every other mode counts a ranking play and a world-tour
    /// battle.
    /// </summary>
    void BattleCountCheck()
    {
        if (LevelSelectGame)
        {
            //フリーモードの場合はここ
            SaveData.FreeBattleCountRecord++;
        }
        else
        {
            SaveData.RankingPlayCount++;
            SaveData.WorldTourBattleCountRecord++;
        }
    }

    //動画見たらコインが増える演出呼び出し
    public void VideoCheck()
    {
        // On success GetReward spawns the video coins.
        AdReward.Instance.RewardStart(GetReward, SoundMuteSet, VideoCloseAction);
    }

    //スマートフォン版の場合は、コインは渡せない、ダイアログだけ
    void GetReward()
    {
        // Shows the end dialog, clears each MassList slot and then spawns VideoCoin coins.
        videoEndDialog.SetActive(true);

        if (IsDebug)
        {
            //デバッグ用でデフォルトに入っている場合があるので
            coinEmergenceSet.VideoCoin = debugVideoCoin;
        }

        //変動した時
        for (int i = 0; i < coinEmergenceSet.MassList.Length; i++)
        {
            // Each MassList slot gets a new empty list before spawning.
            coinEmergenceSet.MassList[i] = new List<int>();
        }

        //コインの要素数分フィールドに生成、オブジェクトはとってるつもり
        for (int i = 0; i < coinEmergenceSet.VideoCoin; i++)
        {
            // Passes true for nonOverlap, so the video coins are spawned with overlap control.
            CoinIns(true);
        }

        // History logging failures are caught so they cannot undo the reward already given.
        try
        {
            JALNEDOR.GameHistory.VideoType video = JALNEDOR.GameHistory.VideoType.CoinAppear;
            JALNEDOR.GameHistory.InsertVideo(JALNEDOR.GameHistory.VideoTitleArray[(int)video - 1], (int)video, 1, 1, 0, 0, 0);
        }
        catch { } // 履歴送信失敗処理
    }

    //コインの生成
    //重複制御用bool、判定コインobjeのゲット用out
    void CoinIns(bool nonOverlap, out CoinHit setObje)
    {
        // Returns the spawned coin through the out parameter so GameReset can keep it in
        // coinEmergenceSet.coinObje.
        setObje = Instantiate<CoinHit>(coinEmergenceSet.CoinHit);
        // Each coin gets the ball, the coin set and the current gimmick number.
        setObje.CoinSet(ball, coinEmergenceSet, GimmickNumber, nonOverlap);

        // Debug coins are tracked so DebugVideoCheck can destroy them before spawning new ones.
        if (IsDebug)
        {
            debugCoins.Add(setObje.gameObject);
        }
    }

    //オーバーロードコインの生成メソッド
    //重複制御用boolを渡せば後端
    void CoinIns(bool nonOverlap)
    {
        // Same spawn as the out overload, for callers that do not keep the coin.
        CoinHit coinObje = Instantiate<CoinHit>(coinEmergenceSet.CoinHit);
        coinObje.CoinSet(ball, coinEmergenceSet, GimmickNumber, nonOverlap);

        if (IsDebug)
        {
            debugCoins.Add(coinObje.gameObject);
        }
    }

    #region -----Debug-----
    public void DebugUIActiveChenge()
    {
        // Flips the flag and applies it so the panel matches it.
        DebugUIActive = !DebugUIActive;
        debugUIParent.SetActive(DebugUIActive);
    }

    //カメラ処理用
    public void SubCameraActiveChenge()
    {
        // Flips the flag and applies it to the sub camera parent.
        SubCameraActive = !SubCameraActive;
        subCameraParent.SetActive(SubCameraActive);
    }
    public void CurveChenge()
    {
        // Only flips CurveCheck; the value is read elsewhere.
        CurveCheck = !CurveCheck;
    }
    public void SubCameraChenge()
    {
        // Swaps which sub camera is active and records the choice so Initialize restores it on
        // reload.
        if (subcamera1.activeInHierarchy)
        {
            subcamera1.SetActive(false);
            subcamera2.SetActive(true);
            subCameraNumber = 1;
        }
        else
        {
            subcamera2.SetActive(false);
            subcamera1.SetActive(true);
            subCameraNumber = 0;
        }
    }

    //実験装置で動かないカメラへの対応のためのやつら
    //普通にスマートホンの方で使うのもいいかもしれぬ
    public void CameraAngleMove()
    {
        // The flag is copied to the static CameraMove.moveRotateCheck so it lasts beyond this
        // camera instance.
        mainCamera.moveRotate = !mainCamera.moveRotate;
        CameraMove.moveRotateCheck = mainCamera.moveRotate;

        // Turning rotation off zeroes the Y angle and keeps X and Z.
        if (!mainCamera.moveRotate)
        {
            //初期化
            mainCamera.transform.localRotation = Quaternion.Euler(mainCamera.transform.localEulerAngles.x, 0.0f, mainCamera.transform.localEulerAngles.z);
        }

        // Syncs the toggle so the UI matches the flag after a change.
        cameraAngleToggle.isOn = mainCamera.moveRotate;
    }
    public void CameraPosMove()
    {
        // The flag is copied to the static CameraMove.movePositionCheck.
        mainCamera.movePosition = !mainCamera.movePosition;
        CameraMove.movePositionCheck = mainCamera.movePosition;

        // Turning position movement off zeroes local X and keeps Y and Z.
        if (!mainCamera.movePosition)
        {
            //初期化
            mainCamera.transform.localPosition = new Vector3(0.0f, mainCamera.transform.localPosition.y, mainCamera.transform.localPosition.z);
        }

        cameraPosToggle.isOn = mainCamera.movePosition;
    }

    /// <summary>
    /// Runs the base grip handling first, then sets the player's racket grip.
    /// </summary>
    public override void TouchIsGrip()
    {
        base.TouchIsGrip();
        player.RacketTouchGripSet();
    }

    //スマートフォンの場合はスライダーを追加します
    public void VideoCoinVolumeChenge()
    {
        // The slider value is truncated to an int, so 4.7 becomes 4 coins.
        debugVideoCoin = (int)videoCoinSlider.value;
        videoCoinCheckText.text = debugVideoCoin.ToString();
    }

    /// <summary>
    /// Same as GetReward but first destroys the earlier debug coins, so repeated tests do not stack
    /// coins.
    /// </summary>
    public void DebugVideoCheck()
    {
        //コインを消す
        for (int i = 0; i < debugCoins.Count; i++)
        {
            Destroy(debugCoins[i]);
        }
        // Emptied after destroying so the list only holds live coins.
        debugCoins.Clear();

        //スマートフォン版の場合は、コインは渡せない、ダイアログだけ
        videoEndDialog.SetActive(true);

        if (IsDebug)
        {
            //デバッグ用でデフォルトに入っている場合があるので
            coinEmergenceSet.VideoCoin = debugVideoCoin;
        }

        //変動した時
        for (int i = 0; i < coinEmergenceSet.MassList.Length; i++)
        {
            coinEmergenceSet.MassList[i] = new List<int>();
        }

        //コインの要素数分フィールドに生成、オブジェクトはとってるつもり
        for (int i = 0; i < coinEmergenceSet.VideoCoin; i++)
        {
            CoinIns(true);
        }
    }

    #endregion

    /// <summary>
    /// Both rate counters go up once per finished match, before the prompt is decided.
    /// </summary>
    bool RateCheck(int result)
    {
        SaveData.AppRateCount++;
        SaveData.SecondAppRateCount++;

        //評価ポップアップ表示判定
        if (ServerSave.RateDialogUse == 1 && SaveData.AppRateFlg == 0 && SaveData.AppRateCount >= ServerSave.RateDialogShowCount)
        {
            // The first prompt shows when the server enables it, the player has not rated yet and
            // enough matches have been played.
            rateDialog.SetActive(true);
            return true;
        }

        //コンティニュー中止して下さい
        if (SaveData.FirstAppRateFlg == 0)
        {
            // Otherwise, while FirstAppRateFlg is 0, the second dialog decides from the match
            // result whether to show.
            return secondRateDialog.Initialize(result);
        }

        return false;
    }

    /// <summary>
    /// Copies the playtime and coin count into the send fields, then writes one history record
    /// chosen by mode.
    /// </summary>
    void SendResult()
    {
        //試合結果送るよー
        sendPlayTime = playTime;
        // Coins collected this match, read from the coin set.
        sendGetCoin = coinEmergenceSet.CoinGetCount;

        // Stage mode sends through SendResultStage and returns, so TableTennis3DUserManager.Send
        // runs only for the other modes.
        if (StageGame)
        {
            sendContinueCount = ContinueCountCheck;
            SendResultStage(
                StageMst.StageNumCheck,
                sendContinueCount,
                sendPlayerID,
                sendSetPoint,
                sendResult,
                (int)sendPlayTime,
                sendGetCoin
                );
            return;
        }
        else if (LevelSelectGame)
        {
            // Free mode also sends the difficulty and point-set choice from the level select
            // screen.
            sendDifficulty = LevelSelectManager.GetDifficulty;
            sendPoinsNumber = LevelSelectManager.GetPointsSetNumber;
            JALNEDOR.GameHistory.InsertGameFree(sendEnemyID, sendPlayerID, sendSetPoint, sendResult, (int)sendPlayTime, sendDifficulty, sendPoinsNumber, sendGetCoin);
        }
        else if (!GimmickGame)
        {
            // A non-gimmick game in the default mode is sent as a normal match.
            JALNEDOR.GameHistory.InsertGameNormal(sendEnemyID, sendPlayerID, sendSetPoint, sendResult, (int)sendPlayTime, sendGetCoin);
        }
        else
        {
            JALNEDOR.GameHistory.InsertGameChallenge(GimmickNumber, GimmickLevel, sendPlayerID, sendSetPoint, sendResult, (int)sendPlayTime);
        }

        // Pushes the recorded history entries for the non-stage modes.
        TableTennis3DUserManager.Send();

    }

    //Iosの操作禁止とかへの対応
    void AdShow(System.Action endAction)
    {
        //動画絡んでるとすぐ押しちゃう人がいるので
        SoundMuteSet();

        // With no interstitial object the action runs at once, so navigation never depends on ads
        // being present.
        if (AdInterstitial.Instance == null)
        {
            // The mute set above stays on until the action calls SoundMuteRelease.
            endAction();
            return;
        }

        // The action runs only after the interstitial finishes, checking that it is not null.
        AdInterstitial.Instance.Show(() =>
        {
            if (endAction != null)
            {
                endAction();
            }
        }
        );
    }
}
