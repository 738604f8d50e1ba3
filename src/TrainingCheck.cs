/*
 * Keeps score in the training challenges and places each next target. Each Next...Set method adds
 * one to scoreCount and passes the new count to TrainingGameController through ClearCountAdd and
 * sendScore. Unless GameEndCheck has set the end flag, it then places the next break object, snipe
 * target or spin spot; the break and spin paths wait 0.3 seconds first. Rallies use a separate
 * counter. At the end, Result compares scoreCount with ClearCount, writes the score text and
 * reports the outcome, and ResultDialogActive shows the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrainingCheck : MonoBehaviour
{
    //速度を下げて戦う際の少なさ
    public float slowTimeScale = 0.1f;
    //トレーニングコントローラ
    [SerializeField] private TrainingGameController trainingGameController;
    //敵
    [SerializeField] private EnemyRacketTraining enemy;
    //ボール
    [SerializeField] private BallMove ball;
    //自分
    [SerializeField] private PlayerRacket player;
    //ブレ―クチャレンジのクリア達成数
    [SerializeField] private int[] breakClearScore = new int[3] { 10, 8, 5 };
    //ブレ―クチャレンジの制限時間
    public int[] breakTime = new int[3] { 30, 25, 20 };
    //スナイプチャレンジのクリア達成数
    [SerializeField] private int[] snipeingClearScore = new int[3] { 10, 8, 5 };
    //スナイプチャレンジの制限時間
    public int[] snipeingTime = new int[3] { 30, 25, 20 };
    //スピンチャレンジのクリア達成数
    [SerializeField] private int[] spinClearScore = new int[3] { 10, 8, 5 };
    //スピンチャレンジの制限時間
    public int[] spinTime = new int[3] { 30, 25, 20 };
    //ラリーチャレンジのクリア達成数
    [SerializeField,Space(10)] private int[] rallyClearScore = new int[3] { 10, 8, 5 };
    //ラリーチャレンジの制限時間
    public int[] rallyTime = new int[3] { 5, 25, 20 };
    //終わったか？
    private bool endCheck;
    //スコアのカウント
    public int scoreCount;
    //ブレ―クオブジェのプレハブ
    [SerializeField,Space(10)] private BreakObje breakObjePre;
    //スナイプチャレンジのスピードボール
    [SerializeField,Space(10)] private SnipeingObje snipeingObje;
    //スピンチャレンジのオブジェ
    [SerializeField,Space(10)] private SpinCheckObje spinCheckObje;
    //スピンチャレンジの狙う番号
    [System.NonSerialized]public int aimNumber;
    //ラリーの回数
    public int rallyCount;
    //リザルトダイアログ
    [SerializeField,Space(10)] private StageResult resultDialog;

    /// <summary>
    /// ブレ―クチャレンジのクリア達成数
    /// </summary>
    public int[] BreakeClearScore
    {
        // Returns the serialized array itself, not a copy, so a caller that changes an element
        // changes these settings.
        get { return breakClearScore; }
    }

    /// <summary>
    /// スナイプクリア達成数
    /// </summary>
    public int[] SnipeingClearScore
    {
        get { return snipeingClearScore; }
    }
    
    /// <summary>
    /// スピンクリア達成数
    /// </summary>
    public int[] SpinClearScore
    {
        get { return spinClearScore; }
    }
    
    /// <summary>
    /// ラリークリア達成数
    /// </summary>
    public int[] RallyClearScore
    {
        get { return rallyClearScore; }
    }
    /// <summary>
    /// ブレイク用オブジェを設置
    /// </summary>
    public IEnumerator NextBreakObjeSet()
    {
        // The score is counted before the end check, so a target broken as the game ends still
        // counts but gets no follow-up.
        scoreCount++;
        trainingGameController.ClearCountAdd(scoreCount);
        trainingGameController.sendScore = scoreCount;
        if (endCheck)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.3f);
        BreakObjeSet();
    }

    /// <summary>
    /// ブレイクオブジェを仕掛ける
    /// </summary>
    public void BreakObjeSet()
    {
        //ブレイクオブジェをインスタンス
        BreakObje breakObje = Instantiate(breakObjePre);
        //ブレイクオブジェのコントローラ設定
        breakObje.gameController = trainingGameController;
        //ブレイクオブジェのボールトレイル
        breakObje.ballTrail = ball.GetComponent<TrailRenderer>();
        //ブレイクオブジェのプレイヤー設定
        breakObje.player = player;
        //ブレイクオブジェの設置場所の調整
        int objeSetNumber = Random.Range(0, breakObje.SetPositions.Length);
        // Random.Range with int bounds excludes the upper bound, so any SetPositions entry can be
        // chosen and the index stays in range.
        breakObje.transform.position = breakObje.SetPositions[objeSetNumber];
        //ブレイクオブジェにチェッククラスをセット
        breakObje.check = this;
    }
    
    /// <summary>
    /// 狙うポイント設置
    /// </summary>
    public void NextSnipeingObjeSet()
    {
        scoreCount++;
        trainingGameController.ClearCountAdd(scoreCount);
        trainingGameController.sendScore = scoreCount;
        if (endCheck)
        {
            return;
        }
        // Unlike the break and spin paths, the next snipe target is created in the same frame,
        // with no delay.
        SnipeingObjeSet();
    }
    
    /// <summary>
    /// 狙うポイントセット
    /// </summary>
    public void SnipeingObjeSet()
    { 
        //的インスタンス
        SnipeingObje snipeing = Instantiate(snipeingObje);
        snipeing.SnipeingSet(trainingGameController);
        //ブレイクオブジェにチェッククラスをセット
        snipeing.check = this;
        snipeing.ball = ball;
        
    }
    
    /// <summary>
    /// スピンチャレンジの的をセット
    /// </summary>
    /// <returns></returns>
    public IEnumerator NextSpinCheckSet()
    {
        scoreCount++;
        trainingGameController.ClearCountAdd(scoreCount);
        trainingGameController.sendScore = scoreCount;
        if (endCheck)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.3f);
        SpinCheckSet();
    }
    
    /// <summary>
    /// スピンをかける的セット
    /// </summary>
    public void SpinCheckSet()
    {
        // The int overload returns a value from 0 to Length-1, so the aim is one of the enemy's
        // spin aim positions.
        aimNumber = Random.Range(0, enemy.spinAimPositions.Length);
        int objeNumber = 0;
        // Aims 0 and 1 both use spot 0, and higher aims move down by one: aim 2 gives spot 1 and
        // aim 3 gives spot 2. SpinObjeSet indexes a three-entry array, so this stays in range only
        // while spinAimPositions has at most four entries.
        if (aimNumber > 1)
        {
            objeNumber = aimNumber - 1;
        }
        //スピンの的をインスタンス
        SpinCheckObje obje = Instantiate(spinCheckObje);
        //スピンの的をセット
        obje.SpinObjeSet(objeNumber, this, trainingGameController);


    }

    public void RallyCount()
    {
        rallyCount++;
        // The rally count goes to ClearCountAdd only once it passes scoreCount, and scoreCount
        // itself is not changed. For example, with scoreCount 2 the third rally is the first one
        // reported.
        if (rallyCount > scoreCount)
        {
            trainingGameController.ClearCountAdd(rallyCount);
        }
    }
    
    /// <summary>
    /// ゲーム終了を伝える
    /// </summary>
    /// <param name="action">アクション</param>
    public void GameEndCheck(System.Action action = null)
    {
        // Once the shared gameEnd flag is seen, endCheck stays true from then on. Later calls keep
        // running the action, and the Next...Set methods stop placing targets.
        if (GameControllerBase.gameEnd)
        {
            endCheck = true;
        }

        if (endCheck)
        {
            // action is optional; with null, the call only sets the end flag.
            if (action != null)
            {
                action();
            }
        }
    }
    
    /// <summary>
    /// 結果の表示
    /// </summary>
    /// <param name="menu">挑戦メニューのメニュー</param>
    public bool Result(TrainingGameController.TrainingMenu menu)
    {
        bool clear = false;
        // A clear needs at least ClearCount points, and reaching it exactly counts: 8 against a
        // ClearCount of 8 is a clear.
        if (scoreCount >= TrainingGameController.ClearCount)
        {
            clear = true;
        }
        // The score is shown as a fraction such as "7/8".
        resultDialog.ScoreWrite(clear,scoreCount + "/" + TrainingGameController.ClearCount);
        trainingGameController.ClearCheck(clear);
        return clear;
    }
    
    /// <summary>
    /// リザルトダイアログを表示
    /// </summary>
    public void ResultDialogActive(bool clear)
    {
        //リザルトダイアログを表示
        resultDialog.gameObject.SetActive(true);
        resultDialog.ResultStart(clear, 0);
    }
}
