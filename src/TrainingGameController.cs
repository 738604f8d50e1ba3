/*
 * Runs a timed training drill, or the step-by-step tutorial, on top of GameControllerBase. Start
 * calls Initialize, which takes the menu chosen in TrainingSelectManager and sets the time limit
 * and clear target. Initialize then prepares that drill's objects and pauses play. A 4 s count
 * follows, shown after the stage contents in stage mode, and then the first serve. Update counts
 * the time down and ends the game at zero. End checks go through trainingCheck to Result, which
 * either records a clear or offers a paid or video continue that reloads the scene. Static fields
 * carry the target and continue state across that reload.
 */
using UnityEngine;
using UnityEngine.UI;
using JALNEDOR;
using JALNEDOR.TableTennis3DUser;
/// <summary>
/// トレーニング用のゲームコントロール
/// </summary>
public class TrainingGameController : GameControllerBase
{
    /// <summary>
    /// This is static, so the tutorial's Infinity or a level time stays in place for later loads of
    /// this class until it is assigned again.
    /// </summary>
    public static float MaxTime = 30.0f;//時間
    /// <summary>
    /// The enum value indexes trainingHints. Its four entries line up with Break, Snipeing, Spin
    /// and Rally.
    /// </summary>
    public enum TrainingMenu//トレーニングの種類
    {
        Break,
        Snipeing,
        Spin,
        Rally,
        Smash,
        Ring,
        Tutorial
    }

    /// <summary>
    /// DebugTrainingSet uses this as the index into the per-level time and score tables.
    /// </summary>
    public static int trainingLevel;//トレーニングのレベル
    public static int trainingCost;//トレーニングのコスト
    public static int TutorialNumber=0;
    [Header("----------TrainingGameController----------")]
    [SerializeField]
    bool demo = false;
    public TrainingMenu menu;//現在のメニュー
    [SerializeField]
    TrainingCheck trainingCheck;//各種トレーニング内容
    [SerializeField]
    BallMove ball;//ボール
    [SerializeField]
    GameObject boundMark;//バウンド強制用オブジェクト（スナイピング用）
    [SerializeField]
    EnemyRacket enemy;//相手ラケット
    [SerializeField]
    OperationMonitor operationMonitor;//操作モニター
    [SerializeField]
    RacketOpenDialog racketOpenDialog;//ラケット演出
    [SerializeField]
    GameObject lifeShopDialog;

    /// <summary>
    /// These statics survive the scene reload done by Continue: the number of continues, whether
    /// the next Initialize is a continue, and the score to resume from.
    /// </summary>
    static int CointinueCount = 0;
    static bool UseContinueCheck = false;
    static int ContinuePoint = 0;

    [SerializeField]
    Text trainingHintText;
    string[] trainingHints = { "123", "124", "125","126"};
    /// <summary>
    /// The language the hint was last shown in. Update reloads the hint text when the current
    /// language differs.
    /// </summary>
    Language.LANGUAGE languageCheck;

    [System.NonSerialized] public bool ballServe;

    float time;//時間

    public bool trainingEnd;//トレーニングの終了

    bool countEnd;//カウント終了

    /// <summary>
    /// The score needed for a clear. It is static so a Rally continue can lower it across the
    /// reload.
    /// </summary>
    public static int ClearCount;//クリア回数
    bool resultCheck;
    /// <summary>
    /// チュートリアル
    /// </summary>
    [Header("チュートリアル")]
    [SerializeField]
    TutorialCheck tutorialCheck;
    [SerializeField]
    Text timeText;//時間テキスト
    [SerializeField]
    GameObject startCount;//スタートカウント
    [SerializeField]
    GameObject tutorialDemoObje;
    [SerializeField]
    GameObject tutorialDialog;//ディアログ
    [SerializeField]
    GameObject tutorialUIParent;//UI
    [SerializeField]
    GameObject tutorialEndButton;//終了ボタン
    [SerializeField]
    GameObject trainingSelectButton;//トレーニングメニュー
    [SerializeField]
    Text clearCheckText;//クリアのテキスト
    public GameObject[] tutorialDialogs;//ディアログ
    public float[] addStatus = new float[4];
    /// <summary>
    /// 連携ラリー
    /// </summary>
    [SerializeField]
    RallyCheck rallyCheck;//連携ラリー確認スクリプト

    //パーツ用↓↓↓↓↓↓↓↓
    [SerializeField]
    GameObject coinShop;
    [SerializeField]
    GameObject continueDialog;
    [SerializeField]
    Text continueText;
    [SerializeField]
    Text needCoinText;
    [SerializeField]
    GameObject continueVideoButton;
    //0526変更
    [SerializeField]
    StageContensCheck stageContensCheck;
    [SerializeField]
    GameObject coinGetNotice;
    [SerializeField]
    Text coinGetText;

    private float intervalTime = 0.8f;

    public float IntervalTime { get => intervalTime; set => intervalTime = value; }

    //結果送信用
    public static int sendTrainingID;//トレーニングのID
    int sendResult = 2;//結果（0、1、2）　クリア:0 失敗:1 スタートモード:2
    int sendPlayerID;//ラケットのID
    [System.NonSerialized]
    public int sendScore;//スコア
    float sendPower;//パワー
    float sendSpin;//スピン
    float sendControl;//コントロール
    float sendStamina;//スタミナ
    float sendPlayTime;//プレイ時間

    [SerializeField]
    // デバッグ時のトレーニングレベル
    int debugTrainingLevel;

    [SerializeField]
    GameObject debugParent;

    //値を渡す
    private void Awake()
    {
        // This is set in Awake so the flag is in place before any Start runs.
        GameControllerBase.Training = true;
    }
    /// <summary>
    /// 最初のセット
    /// </summary>
    protected override void Start()
    {
        OldMainManager.NewSceneBackAction(null);
        Initialize();
        debugParent.SetActive(IsDebug);
    }

    protected override void Update()
    {
        base.Update();
        // Play time keeps counting through pauses and in the tutorial. It stops only when the game
        // ends.
        if(!gameEnd)
        {
            sendPlayTime += Time.deltaTime;
        }

        if (gameEnd || Pause || menu == TrainingMenu.Tutorial)
        {
            return;
        }
        //時間を計算
        time -= Time.deltaTime;
        //制限時間を越えたらゲーム終了
        if (time <= 0)
        {
            time = 0;
            gameEnd = true;
            operationMonitor.BattleEnd();
            // While ballServe is set the check is skipped here. BallServeSet also runs
            // GameEndCheck after each serve.
            if (!ballServe)
            { 
                trainingCheck.GameEndCheck(() => { Result(); });
            }
        }
        //時間表示
        timeText.text = (int)time + "." + System.Math.Abs(Mathf.Floor((time * 10) - ((int)time) * 10));
        //ヒント文章を表示
        if(languageCheck!=Language.NowLanguage)
        {
            languageCheck = Language.NowLanguage;
            trainingHintText.text = Localization.GetText(trainingHints[(int)menu]);
        }

    }

    /// <summary>
    /// トレーニングを開始させる
    /// </summary>
    private void Initialize()
    {
        trainingEnd = false;//トレーニング
        SoundManager.PlayBgm(SoundName.Bgm.BGM_GameTraining.ToString());

        //値を渡す
        sendPlayerID = SaveData.UseRacket;
        sendPower = RacketData.powerRank;
        sendSpin = RacketData.spinRank;
        sendControl = RacketData.controlRank;
        sendStamina = RacketData.staminaRank;
        menu = TrainingSelectManager.menu;//メニューを選択さているメニューに変更する

        addInterval = 0;

        timeText.transform.parent.gameObject.SetActive(true);
        trainingHintText.gameObject.SetActive(true);
        clearCheckText.gameObject.SetActive(true);
        switch (menu)
        {
            case TrainingMenu.Break://ブレイクショット時
                // Stage play and a continue keep the MaxTime and ClearCount already held in the
                // statics. Only a plain drill from the select screen reads them from the level
                // tables.
                if (!StageGame && !UseContinueCheck)
                {
                    DebugTrainingSet(trainingCheck.breakTime, trainingCheck.BreakeClearScore);
                }

                trainingCheck.BreakObjeSet();//ブレイクショット用のオブジェクトを設定
                break;
            case TrainingMenu.Snipeing://スナイピング
                if (!StageGame && !UseContinueCheck)
                {
                    DebugTrainingSet(trainingCheck.snipeingTime, trainingCheck.SnipeingClearScore);
                }
                trainingCheck.SnipeingObjeSet();//スナイピング用のオブジェクトを設定
                boundMark.GetComponent<Collider>().enabled = true;
                // The bound mark gets a kinematic Rigidbody without gravity, so physics never
                // moves it.
                boundMark.gameObject.AddComponent<Rigidbody>();
                boundMark.GetComponent<Rigidbody>().useGravity = false;
                boundMark.GetComponent<Rigidbody>().isKinematic = true;
                break;
            case TrainingMenu.Spin://スピン
                if (!StageGame && !UseContinueCheck)
                {
                    DebugTrainingSet(trainingCheck.spinTime, trainingCheck.SpinClearScore);
                }
                trainingCheck.SpinCheckSet();//スピンのチェックを設定
                break;
            case TrainingMenu.Rally://連携ラリー
                              //時間のデバッグ用
                if (!StageGame && !UseContinueCheck)
                {
                    DebugTrainingSet(trainingCheck.rallyTime, trainingCheck.RallyClearScore);
                }
                rallyCheck.gameObject.SetActive(true);//連携ラリーの確認スクリプトをアクティブ

                break;
            case TrainingMenu.Smash://スマッシュ

                break;
            case TrainingMenu.Ring://リング

                break;
            case TrainingMenu.Tutorial://チュートリアル
                TutorialDialogDisplay(TutorialNumber);//チュートリアル用のダイアログを表示する
                timeText.gameObject.SetActive(false);//非表示
                timeText.transform.parent.gameObject.SetActive(false);
                // With an infinite limit the countdown never ends the tutorial; Update also
                // returns early for it.
                MaxTime = Mathf.Infinity;
                startCount.SetActive(false);//カウントを非表示
                countEnd = true;//カウント終了
                trainingCheck.gameObject.SetActive(false);//トレーニングチェックのスクリプトを非表示
                tutorialCheck.gameObject.SetActive(true);//チュートリアルチェックのスクリプトをアクティブにする
                tutorialUIParent.SetActive(true);//チュートリアル用のUIを表示
                trainingSelectButton.SetActive(false);//トレーニングメニューボタンを非表示
                tutorialEndButton.SetActive(true);//チュートリアル終了ボタンを表示
                trainingHintText.gameObject.SetActive(false);
                clearCheckText.gameObject.SetActive(false);
                OldMainManager.SetBackAction(null);
                break;
            default:
                break;
        }
        
        #region トレーニングクリア数の表示

        // This shows zero progress against the target, for example 0/10.
        clearCheckText.text = "0/" + ClearCount;
        #endregion

        // base.Start runs after the drill setup. Play then stays paused until CountEnd lifts the
        // pause.
        base.Start();
        Pause = true;//ポーズ

        time = MaxTime;//最大時間の値をタイムに設定

        if (StageGame || menu != TrainingMenu.Tutorial)
        {
            timeText.text = time.ToString();

            // Outside the tutorial the count starts only after the stage contents are shown in
            // stage mode, otherwise straight away.
            StageMst.TrainingStageCheck = true;

            startCount.SetActive(false);//スタートカウントを非表示
            if (StageGame)
            {
                stageContensCheck.gameObject.SetActive(true);
                // In stage mode the start count waits until the stage contents have been shown.
                stageContensCheck.ContensCheck(() => {
                    CountCheck();
                });
            }
            else
            {
                //スタートカウント
                CountCheck();
            }
            // Saving the language here keeps Update from loading the same hint again on its first
            // frame.
            languageCheck = Language.NowLanguage;
            trainingHintText.text = Localization.GetText(trainingHints[(int)menu]);
        }
        if(UseContinueCheck)
        {
            // For drills other than Rally this is the score saved in Continue, for example 9 for a
            // target of 10. The flag is then cleared so the next load starts fresh.
            trainingCheck.scoreCount = ContinuePoint;
            UseContinueCheck = false;
            clearCheckText.text = trainingCheck.scoreCount + "/" + ClearCount;
        }

    }
    void CountCheck()
    {
        startCount.SetActive(true);//スタートカウントを表示
        // In the tutorial the count object is only shown. No coroutine lifts the pause or serves.
        if (menu != TrainingMenu.Tutorial)
        {
            StartCoroutine(CountEnd());
        }
    }
    /// <summary>
    /// スタート時のカウント　終了時にサーブ
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator CountEnd()
    {
        // Waits 4 s of scaled time while the count is shown, then lifts the pause and starts the
        // serve wait.
        yield return new WaitForSeconds(4f);
        Pause = false;//ポーズを終了
        countEnd = true;//カウント終了

        startCount.SetActive(false);//スタートカウントを非表示

        //ボールをサーブする
        StartCoroutine(ServeInterval(serveIntervalTime));
        // The back action becomes the pause button only once play has begun.
        OldMainManager.NewSceneBackAction(PauseButton);
    }
    /// <summary>
    /// チュートリアル用のダイアログの表示
    /// </summary>
    /// <param name="number">見せるディアログのナンバー</param>
    public void TutorialDialogDisplay(int number)
    {
        // Showing dialog n hides dialog n-1, so the dialogs are expected in order from 0.
        if(number>0)
        { 
        //　前回のダイアログを非表示にする
        tutorialDialogs[number - 1].SetActive(false);
        }
        Pause = true;//ポーズ
        serveInterval = true;
        // This checks the static TutorialNumber, not number. Once it reaches the dialog count, the
        // tutorial finishes and loads the title instead of showing a dialog.
        if (TutorialNumber >= tutorialDialogs.Length)//0926変更
        {
            //チュートリアルを見た時のみワールドツアー解放をプレイヤー情報に送信するように変更
            if (SaveData.TutorialPlay == 0)
            {
                SaveData.WorldTourMove = 1;
            }
            SaveData.TutorialPlay = 1;
            TutorialNumber = 0;

            SceneChange.FadeCanvasGroup(SceneName.Title.ToString());

            return; //0926変更　終了
        }
        tutorialDialog.SetActive(true);//ダイアログを表示
        tutorialDialogs[number].SetActive(true);//现在のダイアログを表示
        //SaveData
        #region PostData
        if (SaveData.TutorialPlay == 0)
        {
            bool tutorialEnd = true;
            // The reward is 0 coins for the first dialog, 20 for the last and 5 for any other. The
            // first is also sent as not finished. With 6 dialogs, TutorialNumber 5 gives 20. The
            // dialog number is sent one-based.
            int coin = 5;
            if (TutorialNumber >= tutorialDialogs.Length - 1)
            {
                coin = 20;
            }
            if (TutorialNumber == 0)
            {
                tutorialEnd = false;
                coin = 0;
            }
            TutorialCheck.SendTutorialNumber(number+1, tutorialEnd, coin, coinGetNotice, coinGetText);
        }
        #endregion
        // The last dialog returns before the demo object is shown and the input UI is hidden.
        if (TutorialNumber >= tutorialDialogs.Length - 1)//0926変更
        {
            return; 
		}
		tutorialDemoObje.SetActive(true);//↓入力用UIを非表示
        tutorialUIParent.SetActive(false);//↓入力用UIを非表示
    }
    /// <summary>
    /// チュートリアル用のダイアログの確認
    /// </summary>
    public void TutorialDialogCheck()
    {
        //ポーズを解除
        tutorialUIParent.SetActive(true);
        Pause = false;

        // After a dialog closes, 0.5 s is added to the serve wait.
        addInterval = 0.5f;
        StartCoroutine(ServeInterval(serveIntervalTime+addInterval));
        if (TutorialCheck.ServeTutorial)//最初がサーブのとき
        {
            enemy.gameObject.SetActive(false);//敵を非表示
            ball.gameObject.SetActive(true);

            StartSet();
        }
        else if (TutorialNumber == 0)//ラリーが続く　かつ　最初のディアログの時
        {
            enemy.gameObject.SetActive(false);//敵を非表示
            ball.gameObject.SetActive(false);//ボールを非表示
            ball.transform.position = Vector3.zero;
        }
        else
        {
            enemy.gameObject.SetActive(true);//敵を表示

            ball.gameObject.SetActive(true);//ボールを表示



            StartSet();
        }
        // At step 4 the opponent's AI number is set to 0, then AISet loads the AI number held by
        // tutorialCheck's enemy.
        if (TutorialNumber == 4)
        {
            EnemyRacket.setNumber = 0;
            enemy.AINumber = EnemyRacket.setNumber;
            enemy.AISet(tutorialCheck.enemy.AINumber);

            Debug.Log("変更");
        }

        if (TutorialNumber >= tutorialDialogs.Length - 1)
        {
            return; //0926変更
        }
    }

    /// <summary>
    /// Shows or hides the enemy and ball for the demo, using the same three cases as
    /// TutorialDialogCheck but without resetting or serving.
    /// </summary>
    public void DemoCheck()
    {
        if(TutorialCheck.ServeTutorial)
        {
            enemy.gameObject.SetActive(false);//敵を非表示
        }
        else if(TutorialNumber == 0)
        {
            enemy.gameObject.SetActive(false);
            ball.gameObject.SetActive(false);
            ball.transform.position = Vector3.zero;
        }
        else
        {
            enemy.gameObject.SetActive(true);
            ball.gameObject.SetActive(true);
        }
    }

    public void DemoPause(bool pause)
    {
        Pause = pause;//←ポーズを設定
        if (pause)
        {
            // Pausing the demo resets the pieces only if the ball is active, and always holds the
            // serve.
            if (ball.gameObject.activeSelf)
            {
                StartSet();
            }
            serveInterval = true;
        }
        tutorialUIParent.SetActive(!pause);//←入力用UIの表示消去
    }

    /// <summary>
    /// ボールを設置するコルーチン
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator BallServeSet()
    {
        // In Rally the best rally of the run becomes the score. Rallies of 3, 7 and 5 leave
        // scoreCount at 7. The rally counter restarts for every serve.
        if (menu == TrainingMenu.Rally)//連携ラリーの時
        {
            //今回降ったクリア回数より現在記録されているクリア回数が多ければ現在記録されている回数を更新する
            if (trainingCheck.rallyCount > trainingCheck.scoreCount)
            {
                trainingCheck.scoreCount = trainingCheck.rallyCount;
                //クリア回数の更新
                ClearCountAdd(trainingCheck.scoreCount);

                #region ChangeFloat
                sendScore = trainingCheck.scoreCount;
                #endregion
            }
            trainingCheck.rallyCount = 0;
        }
        else if (menu == TrainingMenu.Tutorial && !demo)//チュートリアルの時
        {
            StartCoroutine(tutorialCheck.TutorialMiss());
        }

        mainCamera.MoveReset(0);
        if (!gameEnd)
        {
            yield return new WaitForSeconds(0.5f);
            // addInterval makes the total wait equal IntervalTime. If serveIntervalTime were 0.5
            // with IntervalTime at 0.8, addInterval would be 0.3 and the wait 0.8 s.
            addInterval = IntervalTime - serveIntervalTime;
            StartCoroutine(ServeInterval(serveIntervalTime+addInterval));
        }
        //ボールをサーブする
        StartSet();
        // This runs after every serve. Result returns at once after its first run, so repeated
        // callbacks give one result.
        trainingCheck.GameEndCheck(() => { Result(); });
    }

    /// <summary>
    /// ボールとかのセット
    /// </summary>
    /// <returns></returns>
    public void StartSet()
    {
        // Each part is reset only if it is assigned.
        if (player != null)
        {
            player.StartSet();
        }
        if (enemy != null)
        {
            enemy.StartSet();
        }
        if (ball != null)
        {
            ball.StartSet();
        }
    }

    /// <summary>
    /// トレーニングの終了（クリアのチェック等）
    /// </summary>
    /// <param name="action"></param>
    protected void TrainingEnd(System.Action action = null)
    {
        // Only runs the given callback; a null callback does nothing.
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// クリア回数の増加
    /// </summary>
    /// <param name="count"></param>
    public void ClearCountAdd(int count)
    {
        // Reaching the target ends the game at once, for example at 10 of 10. The text updates
        // either way.
        if (count >= ClearCount)
        { 
            gameEnd = true;
            operationMonitor.BattleEnd();
        }
        //クリア回数表示
        clearCheckText.text = count + "/" + ClearCount;
    }

    /// <summary>
    /// クリアの確認
    /// </summary>
    /// <param name="clear"></param>
    public void ClearCheck(bool clear)
    {
        // sendResult is 0 for a clear and 1 for a fail. Once a clear is recorded, a later false
        // call leaves it at 0.
        if(clear)
        {
            sendResult = 0;
            Debug.Log(StageGame);
            if (StageGame)
            {
                // A stage whose saved clear value is still 0 grants one life if the count is below
                // the maximum. The clear is then recorded and a racket unlock is checked.
                if(SaveData.StageClearLoad(StageMst.StageNumCheck) == 0)
                {
                    if (SaveData.LifeCount < ServerSave.LifeMax)
                    {
                        LifeManager.LifeAdd(1);
                    }
                }
                SaveData.StageClearRecord(StageMst.StageNumCheck, 1);
                StageMst.StageMaxClearCheck();
                RacketOpen();
            }
        }
        else if(sendResult != 0)
        {
            sendResult = 1;
        }
    }
    /// <summary>
    /// ラケット開放
    /// </summary>
    private void RacketOpen()
    {
        // Walks the rackets with getType 0 in array order, counting unlocked ones until the first
        // locked one, whose index is kept in number. With 2 unlocked, racket number opens when
        // this stage equals UnLockNumberStage[2].
        int count = 0;
        int number = 0;
        for (int i = 0; i < RacketData.racketModlData.Length; i++)
        {
            if (RacketData.racketModlData[i].getType == 0)
            {
                if (SaveData.RacketOpenLoad(RacketData.racketModlData[i].racketID) == 1)
                {
                    count += 1;
                }
                else
                {
                    number = i;
                    break;
                }
            }
        }

        if (count < RacketData.UnLockNumberStage.Length)
        {
            if (StageMst.StageNumCheck == RacketData.UnLockNumberStage[count])
            { 
                SaveData.RacketOpenRecord(RacketData.racketModlData[number].racketID, 1);
                Debug.Log("ラケット開放!!!!");
                RacketGet(racketOpenDialog, false, number);
            }
        }
    }

    /// <summary>
    /// コンティニュー
    /// </summary>
    void ContinueCheck()
    {
        // Rally shows one message on its first continue and another after that. Other drills
        // always show a third message.
        if (menu == TrainingMenu.Rally)
        {
            if (CointinueCount >= 1)
            {
                continueText.text = Localization.GetText("130");
            }
            else
            {
                continueText.text = Localization.GetText("129");
            }
        }
        else
        {
            continueText.text = Localization.GetText("128");
        }
        needCoinText.text = "× " + ServerSave.ContinueCost;
        continueDialog.SetActive(true);
        Pause = true;
        continueDialog.SetActive(true);
        //パーツ用↑↑↑↑
        int contrinueRandom = Random.Range(0, 100);
        //パーツ用↓↓↓↓
        if (contrinueRandom <= ServerSave.ContinueVideoParcent || IsDebug)
        {
            continueVideoButton.SetActive(true);
        }
    }
    //パーツ用↑↑↑↑

    /// <summary>
    /// コンティニュー
    /// </summary>
    /// <param name="videoContinue"></param>
    public void Continue(bool videoContinue)
    {
        int cost = ServerSave.ContinueCost;

		if (videoContinue)
		{
            cost = 0;
		}
        CointinueCount += 1;
        //コイン所有数が足りてないとき
        if (SaveData.CoinCount < cost)
        {
            coinShop.SetActive(true);//ライフショップを表示
            return;//終了
        }
        //コイン所有数のほうが多いとき
        //ポーズ解除
        Pause = false;
        Time.timeScale = 1f;

        // This tells the reloaded scene's Initialize to keep the saved target and starting score.
        UseContinueCheck = true;

        if (menu == TrainingMenu.Rally)
        {
            // A Rally continue lowers the target by 4, e.g. 10 becomes 6. At zero or below it is
            // set to 1.
            ClearCount -= 4;
            if(ClearCount <= 0)
            {
                ClearCount = 1;
            }
        }
        else
        {
            // Other drills keep their target and restart from 90% of it, rounded down: a target of
            // 15 gives 13.
            ContinuePoint = Mathf.FloorToInt((ClearCount * 0.9f));
            continueDialog.SetActive(false);
        }
        // A video continue costs 0, so the balance is unchanged and no coin history entry is
        // written.
        SaveData.CoinCount -= cost;

        //履歴保存
        #region Insert
        if (!videoContinue)
        {
            JALNEDOR.GameHistory.InsertDiamondUse("コンティニュー", 3, cost, SaveData.CoinCount, 1, string.Empty);
        }
        #endregion
        //レベルの更新してシーンを再読み込み
        SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
    }

    /// <summary>
    /// 動画広告コンティニュー確認
    /// </summary>
    public void VideoContinueCheck()
    {
        // On reward the callback runs Continue(true). SoundMuteSet and VideoCloseAction are passed
        // as further callbacks.
        AdReward.Instance.RewardStart(VideoContinueReward, SoundMuteSet,VideoCloseAction);
    }
    /// <summary>
    /// 動画広告コンティニュー
    /// </summary>
    private void VideoContinueReward()
    {        
        Continue(true);

        //動画報酬：コンティニュー　履歴保存
        #region Insert
        try
        {
            GameHistory.VideoType type = GameHistory.VideoType.ContinueBonus;
            // VideoTitleArray is indexed one below the enum value.
            GameHistory.InsertVideo(GameHistory.VideoTitleArray[(int)type - 1], (int)type, 1, 1, 0, 0, 0);
        }
        catch { }//通信エラーの時でも無視
        #endregion
    }

    /// <summary>
    /// コンティニューのキャンセル
    /// </summary>
    public void ContinueCancel()
    {
        // Cancelling hides the dialogs, restores time and ends the run through ResultAction.
        continueDialog.SetActive(false);
        trainingCheck.ResultDialogActive(false);
        Pause = false;

        Time.timeScale = 1f;
        ResultAction();
    }

    /// <summary>
    /// 勝負の結果
    /// </summary>
    private void Result()
    {
        // A guard so that end checks reaching here more than once produce only one result.
        if(resultCheck)
        {
            return;
        }
        OldMainManager.SetBackAction(null);
        //クリア回数が指定数以上のとき
        if (trainingCheck.Result(menu))
        {
            trainingCheck.ResultDialogActive(true);
            ResultAction();
            SaveData.TrainingWinCountRecord += 1;
        }
        else//クリア回数が指定数to尾色はなかったとき
        {
            ContinueCheck();
        }
        resultCheck = true;
    }

    /// <summary>
    /// 結果により何か処理
    /// </summary>
    private void ResultAction()
    {
        trainingEnd = true;//トレーニング終了
        SendResult();
        // Clearing these statics means the next scene load starts a fresh run.
        UseContinueCheck = false;
        ContinuePoint = 0;
        CointinueCount = 0;
    }

    //ポーズボタン
    public void PauseButton()
    {
        //現在のポーズがtrueのとき
        if (Pause && Time.timeScale <= 0f)
        {
            //カウント終了前
            if (!countEnd)
            {
                PauseOff();//ポーズ解除
            }
            else//カウント終了後
            {
                Pause = false;
                Time.timeScale = 1.0f;
                PauseDialog.SetActive(false);
            }
        }
        else//現在のポーズがfalseのとき//ポーズをかける
        {
            PauseOn();
        }
    }
    //強制ポーズ
    public void ForcedPauseButton()
    {
        // Clears the ball's double-tap state before freezing time.
        ball.doubleTap = 0;

        Pause = true;
        Time.timeScale = 0f;
        PauseDialog.SetActive(true);
    }

    //ステージ選択に戻るボタン
    public void StageSelectButton()
    {
        // AdShow runs the action straight away when no interstitial instance exists, otherwise
        // after the ad.
        AdShow(() => {
            Pause = false;
            Time.timeScale = 1f;
            serveInterval = true;
            //ステージ選択に戻る
            SceneChange.FadeCanvasGroup(SceneName.StageSelect.ToString());
            SoundMuteRelease();
        });
    }

    public void PauseStageSelectButton()
    {
        // Sends the result before leaving from the pause menu.
        SendResult();
        StageSelectButton();
    }

    /// <summary>
    /// 次のレベル
    /// </summary>
    public void NextLevelButton()
    {
        if (StageGame)
        {
            // Stage mode needs at least one life. With 0 lives, life is -1 and the life shop opens
            // before any ad.
            int life = SaveData.LifeCount - 1;
            if (life < 0)
            {
                lifeShopDialog.SetActive(true);
                return;
            }
        }
        AdShow(() => {
            
            // The life is taken after the ad. If that fails, the shop opens instead of NextStage.
            if (!LifeManager.UseLife(1))
            {
                lifeShopDialog.SetActive(true);
                return;
            }

            NextStage();

            SoundMuteRelease();
        });
    }

    public void SendResult()
    {
        // Stage runs report through SendResultStage with the continue count. Training runs write a
        // history record with the captured racket ranks, then call TableTennis3DUserManager.Send.
        if (StageGame)
        {
            SendResultStage(StageMst.StageNumCheck, CointinueCount, sendPlayerID, sendScore.ToString(), sendResult, (int)sendPlayTime, 0);
        }
        else
        {
            GameHistory.InsertGameTraining(sendTrainingID, sendPlayerID, sendScore, sendResult, 0, (int)sendPower, (int)sendSpin, (int)sendControl, (int)sendStamina, 0, string.Empty);
            TableTennis3DUserManager.Send();
        }
    }

    //トレーニングをやり直す
    public void TrainingResetButton()
    {
        // A life is spent before the ad. Without one, the shop opens and the scene stays.
        if (!LifeManager.UseLife(1))
        {
            lifeShopDialog.SetActive(true);
            return;
        }
        
        AdShow(() => {
            
            Pause = false;
            Time.timeScale = 1f;
            serveInterval = true;
            SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
            SaveData.StagePlayCount++;
            SaveData.TrainingBattleCountRecord++;
            SoundMuteRelease();
        });
    }

    //トレーニングをやり直す
    public void Retraining()//トレーニングに使用するポイントを渡せばトレーニング内で減算できる
    {
        if (!LifeManager.UseLife(1))
        {
            lifeShopDialog.SetActive(true);
            return;
        }
        AdShow(() => {
            serveInterval = true;
            // trainingCost points are taken after the ad, just before the reload.
            SaveData.PointCount -= trainingCost;
            SaveData.TrainingPlayCount++;
            SaveData.TrainingBattleCountRecord++;
            SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
            SoundMuteRelease();
        });
    }

    //チュートリアル終了ボタン
    public void TutorialEndButton()
    {
        //チュートリアルを見た時のみワールドツアー解放をプレイヤー情報に送信するように変更
        if (SaveData.TutorialPlay == 0)
        { 
            SaveData.WorldTourMove = 1;
        }
        SaveData.TutorialPlay = 1;

        // Time and the serve hold are reset before the title scene loads.
        Pause = false;
        Time.timeScale = 1f;
        serveInterval = true;
        //スタート画面に戻る
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    /// <summary>
    /// デバック用のトレーニングテスト
    /// </summary>
    /// <param name="times"></param>
    private void DebugTrainingSet(int[] times, int[] scores)
    {
        // A drill from TrainingSelect plays at the level chosen there, in debug at the debug level.
        if (IsDebug)
        {
            trainingLevel = debugTrainingLevel;
        }
        // The level is used as an index into both arrays, so it must be inside their bounds.
        MaxTime = times[trainingLevel];
        ClearCount = scores[trainingLevel];
    }
    public void DebugUIActiveChenge()
    {
        // Toggles the debug UI, keeping the flag and the object in step.
        DebugUIActive = !DebugUIActive;
        debugUIParent.SetActive(DebugUIActive);
    }
    public void SubCameraActiveChenge()
    {
        SubCameraActive = !SubCameraActive;
        subCameraParent.SetActive(SubCameraActive);
    }
    public void SubCameraChenge()
    {
        // Alternates between the two sub-cameras and records which one is on, 0 or 1.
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
    public void TrainingEnd()
    {
        // Setting time to 0 makes the next Update end the game as a timeout, unless the game has
        // ended, is paused or is the tutorial.
        time = 0;
    }

    private void AdShow(System.Action endAction)
    {
        SoundMuteSet();
        if (AdInterstitial.Instance == null)
        {
            endAction();
            return;
        }
        AdInterstitial.Instance.Show(() => {
            if (endAction != null)
            {
                endAction();
            }
        });
    }

}
