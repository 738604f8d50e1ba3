/*
 * Runs seven tutorial steps, 0 to 6, chosen by TrainingGameController.TutorialNumber. Each frame
 * the game is not paused, the current step's check counts qualifying player shots. A per-step flag
 * is set when PlayerShot becomes true and cleared when it becomes false, so one stroke counts
 * once. A counted stroke shows the next button and flashes a random success UI. After three
 * strokes, once the last shot has ended, the button turns orange. The skip request advances to the
 * next step, except in the one-time tutorial, which returns to the title. Static helpers save
 * tutorial progress and grant coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialCheck : MonoBehaviour
{
    public enum TutorialMenu
    {
        Move,
        Hit,
        Smash,
        Curve,
        Cut,
        Stop,
        Serve
    }
    //初回かどうか
    public static bool OnceTutorial = false;
    //トレーニングコントローラ
    [SerializeField]private TrainingGameController trainingGameController;
    //プレーヤー
    [SerializeField] private PlayerRacket player;
    //初回チュートリアルが終わっているか
    public static bool OnceTutorialEnd;
    //敵
    public EnemyRacketTraining enemy;
    //ボール
    [SerializeField] private BallMove ball;
    [SerializeField] private Text countText;
    //打てた時の色
    [SerializeField] private Color nextTutorialDefaultColor = Color.white;
    [SerializeField] private Color nextTutorialOrangeColor = Color.white;
    //クリア時の表示UI
    [SerializeField] private GameObject clearUI;
    //打てた時のUI
    [SerializeField] private GameObject[] addCheckUIs;
    //打てたかった時のUI
    [SerializeField] private GameObject[] missCheckUIs;
    [SerializeField] private Image nextTutorialButton;

    /// <summary>
    /// oldPosition and moveTime measure how long the player has been dragged. Time adds up only on
    /// frames where the mouse button is held and the position has changed.
    /// </summary>
    private Vector3 oldPosition = Vector3.zero;
    private float moveTime;
    private bool skip;
    private bool moveCheck;
    /// <summary>
    /// Each xxxCount has an xxxCountAdd flag that stays set for one whole player shot, so a stroke
    /// counts once however many frames PlayerShot stays true.
    /// </summary>
    private int shotCount = 0;
    private bool shotCountAdd;
    private int smashCount = 0;
    private bool smashCountAdd;
    private int spinCount;
    private bool spinCountAdd;
    private int stopCount;
    private bool stopCountAdd;
    private int serveCount = 0;
    private bool serveCountAdd;
    /// <summary>
    /// Static so other code can read whether the serve step is running; TutorialSet sets it true
    /// only for step 6.
    /// </summary>
    public static bool ServeTutorial;
    private int cutCount;
    private bool cutCountAdd;
    /// <summary>
    /// Set once the ball has a nonzero BoundCutPower, and used up by the next counted cut stroke.
    /// </summary>
    private bool cutPowerCheck;
    /// <summary>
    /// True while the current stroke has been counted. TutorialMiss then skips the miss UI once and
    /// clears it.
    /// </summary>
    private bool addCheck;
    /// <summary>
    /// Makes OverCountAction run once per step; NextTutorial resets it.
    /// </summary>
    private bool overClearCheck;


    private void Awake()
    {
        // Awake runs before Start and Update, so the current step's enemy and serve settings are
        // ready before the first check.
        if (OnceTutorial)
        {
            TutorialSet();
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        //初期値を入れる
        //カウントの設定
        countText.text = "0/3";
        //クリア表示を非表示
        clearUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // While the game is paused no step is checked, and NextTutorial relies on this to hold
        // play until its dialog.
        if (trainingGameController.Pause)
        {
            return;
        }
        // Values outside 0 to 6 fall to default, and no check runs.
        switch (TrainingGameController.TutorialNumber)
        {
            //移動
            case 0:
                TutorialMoveCheck();
                break;
            //打ち合い
            case 1:
                TutorialShotCheck();
                break;
            //スマッシュ
            case 2:
                TutorialSmashCheck();
                break;
            //スピン
            case 3:
                TutorialSpinCheck();
                break;
            //カット
            case 4:
                TutorialCutCheck();
                break;
            //ストップ
            case 5:
                TutorialStopCheck();
                break;
            //サーブ
            case 6:
                TutorialServeCheck();
                break;
            default:

                break;
        }
    }
    /// <summary>
    /// 移動チェック
    /// </summary>
    public void TutorialMoveCheck()
    {
        // Movement counts only while mouse button 0 is held and the player has moved since the
        // last counted frame.
        if (Input.GetMouseButton(0) && player.transform.position != oldPosition)
        {
            moveTime += Time.deltaTime;
            oldPosition = player.transform.position;
        }

        // Three seconds of movement turns the button orange; reaching the first full second only
        // shows the success UI.
        if (moveTime >= 3 && !overClearCheck)
        {
            overClearCheck = true;
            OverCountAction();
            StartCoroutine(CountAddCheck());
        }
        else if (!moveCheck && moveTime >= 1)
        {
            moveCheck = true;
            StartCoroutine(CountAddCheck());
        }

        if (skip)
        {
            NextTutorial();
        }
    }
    /// <summary>
    /// ヒットチェック
    /// </summary>
    public void TutorialShotCheck()
    {
        bool sendShot = trainingGameController.PlayerShot;
        // Clearing the flag when PlayerShot turns false lets the next stroke count.
        if (shotCountAdd && !sendShot)
        {
            //打ち状態リセット
            shotCountAdd = false;
            //カウント判定
            addCheck = false;
        }
        else if (!shotCountAdd && !ball.noHit && sendShot)
        {
            // A stroke counts only when ball.noHit is false.
            shotCount++;
            shotCountAdd = true;
            //カウント判定
            addCheck = true;
            StartCoroutine(CountAddCheck());

        }

        // The step completes only after the third counted stroke has ended, that is, once
        // PlayerShot is false again.
        if (shotCount >= 3 && !sendShot && !overClearCheck)
        {
            overClearCheck = true;
            OverCountAction();
        }

        if (skip)
        {
            NextTutorial();
        }
    }
    /// <summary>
    /// スマッシュチェック
    /// </summary>
    public void TutorialSmashCheck()
    {
        bool sendShot = trainingGameController.PlayerShot;
        if (smashCountAdd && !sendShot)
        {
            //打ち状態リセット
            smashCountAdd = false;
            //カウント判定
            addCheck = false;
        }
        else if (!smashCountAdd && !ball.noHit && sendShot && player.GetHitNumber == 0)
        {
            // Only strokes with a player hit number of 0 count as smashes.
            smashCount++;
            smashCountAdd = true;
            //カウント判定
            addCheck = true;
            StartCoroutine(CountAddCheck());
        }

        if (smashCount >= 3 && !sendShot && !overClearCheck)
        {
            overClearCheck = true;
            OverCountAction();
        }

        if (skip)
        {
            NextTutorial();
        }
    }
    /// <summary>
    /// スピンチェック
    /// </summary>
    public void TutorialSpinCheck()
    {
        bool sendShot = trainingGameController.PlayerShot;
        if (spinCountAdd && !sendShot)
        {
            //打ち状態リセット
            spinCountAdd = false;
            //カウント判定
            addCheck = false;
        }
        else if (!spinCountAdd && Mathf.Abs(ball.curvePower) > 0.0f && sendShot && !ball.noHit)
        {
            // Any nonzero curvePower, of either sign, counts as spin.
            spinCount++;
            spinCountAdd = true;
            //カウント判定
            addCheck = true;
            StartCoroutine(CountAddCheck());
        }

        if (spinCount >= 3 && !sendShot && !overClearCheck)
        {
            overClearCheck = true;
            OverCountAction();
        }

        if (skip)
        {
            NextTutorial();
        }
    }
    /// <summary>
    /// ブロックチェック
    /// </summary>
    public void TutorialStopCheck()
    {
        bool sendShot = trainingGameController.PlayerShot;
        if (stopCountAdd && !sendShot)
        {
            stopCountAdd = false;
            //カウント判定
            addCheck = false;
        }
        else if (!stopCountAdd && !ball.noHit && player.GetHitNumber == 3 && sendShot)
        {
            // A stop counts only when the player's hit number is 3.
            stopCount++;
            stopCountAdd = true;
            //カウント判定
            addCheck = true;
            StartCoroutine(CountAddCheck());
        }

        if (stopCount >= 3 && !sendShot && !overClearCheck)
        {
            overClearCheck = true;
            OverCountAction();
        }

        if (skip)
        {
            NextTutorial();
        }
    }
    /// <summary>
    /// カットチェック
    /// </summary>
    public void TutorialCutCheck()
    {
        // The cut power is noted as soon as the ball has a nonzero BoundCutPower, even before the
        // player's stroke, and stays noted until a counted cut uses it.
        if (!cutPowerCheck && ball.BoundCutPower != new Vector3(0, 0, 0))
        {
            cutPowerCheck = true;
        }
        bool sendShot = trainingGameController.PlayerShot;
        if (cutCountAdd && !sendShot)
        {
            cutCountAdd = false;
            //カウント判定
            addCheck = false;
        }
        else if (!cutCountAdd && !ball.noHit && cutPowerCheck && sendShot)
        {
            cutCount++;
            cutCountAdd = true;
            //カウント判定
            addCheck = true;
            StartCoroutine(CountAddCheck());
            // Clearing it here means every counted cut needs new cut power.
            cutPowerCheck = false;
        }

        if (cutCount >= 3 && !sendShot && !overClearCheck)
        {
            overClearCheck = true;
            OverCountAction();
        }

        if (skip)
        {
            NextTutorial();
        }
    }

    /// <summary>
    /// サーブチェック
    /// </summary>
    public void TutorialServeCheck()
    {
        bool sendShot = trainingGameController.PlayerShot;
        if (serveCountAdd && !sendShot)
        {
            //打ち状態リセット
            serveCountAdd = false;
            //カウント判定
            addCheck = false;
        }
        else if (!serveCountAdd && !ball.noHit && sendShot)
        {
            // In the serve step, any stroke that hits counts.
            serveCount++;
            serveCountAdd = true;
            //カウント判定
            addCheck = true;
            StartCoroutine(CountAddCheck());
        }

        if (serveCount >= 3 && !sendShot && !overClearCheck)
        {
            overClearCheck = true;
            OverCountAction();
        }

        if (skip)
        {
            NextTutorial();
        }
    }
    //次のチュートリアル
    private void NextTutorial()
    {
        // In the one-time tutorial the first advance ends everything: the flags are reset,
        // OnceTutorialEnd is set and the title scene loads.
        if (OnceTutorial)
        {
            skip = false;
            OnceTutorial = false;
            OnceTutorialEnd = true;
            SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
            return;
        }
        overClearCheck = false;
        nextTutorialButton.gameObject.SetActive(false);
        nextTutorialButton.color = nextTutorialDefaultColor;
        // The step number is raised before TutorialSet so that the new step's settings apply. Play
        // is then paused and serveInterval is set until the dialog.
        TrainingGameController.TutorialNumber++;
        TutorialSet();
        trainingGameController.Pause = true;
        trainingGameController.serveInterval = true;
        // skip is copied into the coroutine before it is cleared, so the coroutine still receives
        // true and shows the dialog after one frame.
        StartCoroutine(DialogActive(skip));
        skip = false;
    }

    /// <summary>
    /// 項目セッティング
    /// </summary>
    private void TutorialSet ()
    {
        // Step 6 marks the serve tutorial. Step 5 also switches the enemy to AI number 6 before
        // play starts.
        if(TrainingGameController.TutorialNumber == 6)
        {
            ServeTutorial = true;
        }
        else
        {
            //7番以外の時AI設定に戻す
            if (TrainingGameController.TutorialNumber == 5)
            {
                //AINumberの値を変更
                enemy.AINumber = 6;
                //AIの設定
                enemy.AISet(enemy.AINumber);
            }

            ServeTutorial = false;
        }
        
    }
    //クリアアクション
    private void OverCountAction()
    {
        nextTutorialButton.color = nextTutorialOrangeColor;
    }
    /// <summary>
    /// チュートリアルのスキップ
    /// </summary>
    public void TutorialNextSkip()
    {
        skip = true;

    }

    /// <summary>
    /// チュートリアルダイアログ表示
    /// </summary>
    /// <param name="skip"></param>
    /// <returns></returns>
    private IEnumerator DialogActive(bool skip)
    {
        if (!skip)
        {
            yield return new WaitForSeconds(1);
        }
        else
        {
            yield return null;
        }

        trainingGameController.TutorialDialogDisplay(TrainingGameController.TutorialNumber);
    }
    
    /// <summary>
    /// カウントチェック
    /// </summary>
    /// <returns></returns>
    private IEnumerator CountAddCheck()
    {
        nextTutorialButton.gameObject.SetActive(true);
        // The int overload excludes Length, so any success UI can be chosen; an empty array would
        // throw when indexed.
        int addCheckNumber = Random.Range(0, addCheckUIs.Length);
        addCheckUIs[addCheckNumber].SetActive(true);
        yield return new WaitForSeconds(0.8f);
        addCheckUIs[addCheckNumber].SetActive(false);
    }

    /// <summary>
    /// ミスチェック
    /// </summary>
    /// <returns></returns>
    public IEnumerator TutorialMiss()
    {
        // If the current stroke has just been counted, the miss UI is skipped once and the flag is
        // cleared.
        if (addCheck)
        {
            addCheck = false;
            yield break;
        }
        int missCheckNumber = Random.Range(0, missCheckUIs.Length);
        missCheckUIs[missCheckNumber].SetActive(true);
        yield return new WaitForSeconds(0.8f);
        missCheckUIs[missCheckNumber].SetActive(false);
    }

    /// <summary>
    /// クリアUIの非表示
    /// </summary>
    /// <returns></returns>
    private IEnumerator ClearUIHide()
    {
        clearUI.SetActive(true);
        yield return new WaitForSeconds(1);
        clearUI.SetActive(false);
    }

    /// <summary>
    /// チュートリアルのコイン取得
    /// </summary>
    /// <param name="addNumber"></param>
    /// <param name="activeObje"></param>
    /// <param name="getText"></param>
    private static void TutorialCoinAdd(int addNumber, GameObject activeObje, Text getText)
    {
        // Coins are added even when no object and no text are given.
        SaveData.CoinCount += addNumber;
        if (activeObje != null)
        {
            activeObje.SetActive(true);
        }
        if (getText != null)
        {
            string message = addNumber + "コイン獲得しました";
            // The message is in Japanese by default and changes to English only when that language
            // is selected.
            if (Language.NowLanguage == Language.LANGUAGE.English)
            {
                message = "I got " + addNumber + " coins";
            }
            getText.text = message;
        }
    }
    //送信処理
    public static void SendTutorialNumber(int tutorialNumber, bool coinAdd = false, int addNumber = 5, GameObject activeObje = null, Text getText = null)
    {
        // -1 always passes. Any other number is saved only if it is higher than the stored
        // progress: with 3 stored, 2 and 3 are ignored and 4 is accepted.
        if (tutorialNumber != -1)
        {
            if (tutorialNumber <= SaveData.TutorialPlayNumber)
            {
                return;
            }
        }

        if (coinAdd)
        {
            TutorialCoinAdd(addNumber, activeObje, getText);
        }
        // Passing -1 sets the stored progress to -1.
        SaveData.TutorialPlayNumber = tutorialNumber;
        PlayerPrefs.Save();
        Debug.Log(tutorialNumber);
        //チュートリアル終了
        if (!string.IsNullOrEmpty(SaveData.GenerateId)) 
        {
            // The send happens only when SaveData holds a generated ID, and both arguments are
            // null.
            JALNEDOR.TableTennis3DUser.TableTennis3DUserManager.Send(null, null);
        }
    }
}
