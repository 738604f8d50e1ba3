/*
 * Builds and runs a stage select screen. On start it makes one list row for each stage from 0 up
 * to the saved highest cleared stage, taken from the static stage table in descending order, and
 * adds a jump button for every selectCountNumber stages. It then sets the scrollbar to the
 * furthest reached stage. Each frame it animates any scrollbar jump, updates every row, and shows
 * the scroll buttons when the selection changes, hiding them again after about two idle seconds.
 * The methods share SelectStageID, the row list (index 0 holds the highest stage) and the
 * skipScroll flag, which blocks new jumps and battle start while a jump animation is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity calls Start once and then Update every frame. Start builds all rows through the
/// parameterless Instantiate, and both Start and Update dereference the serialized references
/// directly, so every one of them must be assigned in the Inspector. stageSelectNodes is filled
/// highest stage first: with 6 rows, index 0 holds stage 5 and index 5 holds stage 0. Every lookup
/// elsewhere converts a stage index s to the list index Count - s - 1.
/// </summary>
public class StageSelectManager : MonoBehaviour
{
    /// <summary>
    /// Template row. It is deactivated and set inactive in Instantiate before any cloning, so
    /// clones start inactive and are switched on only after SelectNodeSet succeeds. The template
    /// itself is never added to stageSelectNodes.
    /// </summary>
    [SerializeField]
    private StageSelectNode stageListNodeOriginal;
    /// <summary>生成したステージ数</summary>
    [SerializeField]
    private List<StageSelectNode> stageSelectNodes = new List<StageSelectNode>();
    /// <summary>
    /// Stays false until ScrollSet has waited one frame. Update's reaction to a changed selection
    /// requires it, so the bar position and the scroll button reveal are not fighting each other
    /// during the first frame.
    /// </summary>
    private bool initializeCheck;
    /// <summary>海外ステージ画像</summary>
    public Sprite[] tableImages;
    /// <summary>国内ステージ画像</summary>
    public Sprite[] trainingImages;

    /// <summary>
    /// ScrollSet places it once, and Update drives it during jumps. Its value is a stage index
    /// divided by the highest row index, so 0 is stage 0 and 1 is the highest built row.
    /// </summary>
    [SerializeField]
    private Scrollbar scrollbar;
    /// <summary>
    /// Template for jump buttons. ScrollSelectIns clones it once for each jump target found while
    /// rows are built.
    /// </summary>
    [SerializeField]
    private StageSelectScroll scrollSelectNodeOriginal;
    /// <summary>
    /// Hidden in Instantiate when there are fewer rows than selectCountNumber. Update checks
    /// activeSelf, so while it is hidden a selection change never reveals the scroll buttons.
    /// </summary>
    [SerializeField]
    private GameObject scrollButtonParent;
    /// <summary>
    /// Shown with scrollFilter when the jump menu opens in SelectScrollActive, and hidden with it
    /// at the end of ScrollActiveOff.
    /// </summary>
    [SerializeField]
    private GameObject scrollButtons;
    /// <summary>
    /// Toggled together with scrollButtons, never on its own.
    /// </summary>
    [SerializeField]
    private GameObject scrollFilter;
    /// <summary>
    /// Receives the ScrollSelect_On/Off and ScrollActiveButton_On/Off triggers. ScrollActiveOff
    /// disables it after its half second wait, and ScrollCheck(true) enables it again before firing
    /// a trigger.
    /// </summary>
    [SerializeField]
    private Animator scrollMoveAnim;
    /// <summary>
    /// Switched on by BattleStartButton once a life has been spent. Nothing in this class switches
    /// it off again.
    /// </summary>
    [SerializeField]
    private GameObject touchFilter;
    /// <summary>スクロール画面になっているかの判定</summary>
    private bool scrollSelecting = false;
    /// <summary>スクロールボタンを表示するかの判定</summary>
    private bool scrollChekc = false;
    /// <summary>スクロールボタンを非表示になるまでの判定</summary>
    private float nonscrollTime;
    /// <summary> 一つ下にスキップしているかの判定 </summary>
    private bool skipScroll;
    /// <summary> 外部から触れるskipScroll判定 </summary>
    public bool GetSkipScroll { get { return skipScroll; } }
    /// <summary> スキップ処理用の時間を計測するよう </summary>
    private float skipTime;
    /// <summary> スキップ処理のスクロールバーの開始地点 </summary>
    private float scrollStartValue;
    /// <summary> スキップ処理のスクロールバーの終着地点 </summary>
    private float scrollEndValue = new float();
    /// <summary>開放済みのラケット数</summary>
    private int racketOpenCount;
    /// <summary>
    /// Counts only the leading run of unlocked NORMAL rackets, built up from the default 0 in
    /// Instantiate. The setter is public, so other code can overwrite the count after that.
    /// </summary>
    public int RacketOpenCount { get { return racketOpenCount; } set { racketOpenCount = value; } }
    /// <summary>選択ステージのID</summary>
    private int selectStageID;
    /// <summary>
    /// 選択ステージのID
    /// </summary>
    public int SelectStageID { get { return selectStageID; } set { selectStageID = value; } }
    /// <summary>
    /// The selection Update last reacted to. Instantiate syncs it with SelectStageID, so the first
    /// frame does not count as a change.
    /// </summary>
    private int oldSelectStageID;
    /// <summary>
    /// Set to the row whose index equals MaxClearStage. It stays 0 when MaxClearStage is past the
    /// end of the table, and ScrollSet handles that case before reading this field.
    /// </summary>
    private int nextStatgeNumber;

    /// <summary>
    /// Receives the country passed to every SelectNodeChenge call, even when the racket model is
    /// left unchanged.
    /// </summary>
    [SerializeField]
    private GlobeMotion globe;
    /// <summary>
    /// Updated every frame from Update. It supplies the parent transform for the racket model, and
    /// PosChenge moves it for each new model number.
    /// </summary>
    [SerializeField]
    private CheckModelMove checkModelMove;
    /// <summary>
    /// Lock state of the model last shown. Together with modelCheckNumber it decides whether
    /// SelectNodeChenge has anything to redo.
    /// </summary>
    private bool lockCheck;
    /// <summary>
    /// Opened and closed only through DialogActive, which passes it to OldMainManager.DialogActive.
    /// </summary>
    [SerializeField]
    private GameObject userSettingDialog;
    /// <summary>
    /// Opened automatically on the first visit to this screen when no stage has been played yet,
    /// and otherwise only by TutorialDialogOn.
    /// </summary>
    [SerializeField]
    private GameObject tutorialDialog;
    /// <summary>
    /// Opened by BattleStartButton when LifeManager.UseLife(1) reports that no life could be spent.
    /// </summary>
    [SerializeField]
    private GameObject lifeShopDialog;
    /// <summary>
    /// Its object and its parent object are switched on in LifeUseWait. Its moveSpeed sets how long
    /// the battle start waits before handing over.
    /// </summary>
    [SerializeField]
    private LifeUseAnim lifeAnim;
    /// <summary>
    /// Shown only when GameControllerBase.IsDebug is true at Start.
    /// </summary>
    [SerializeField]
    private GameObject debugObje;

    /// <summary>
    /// Rows per jump button, and the row count below which the scroll buttons are hidden. The jump
    /// distance skipCount is a separate value fixed at 100, so changing this one in the Inspector
    /// does not change how far SkipScroll moves.
    /// </summary>
    [SerializeField]
    private int selectCountNumber = 100;
    /// <summary>
    /// 早送りのスキップするマス数
    /// </summary>
    int skipCount = 100;
    /// <summary>
    /// 早送り時のスピードの倍率
    /// </summary>
    [SerializeField]
    float skipSpeed = 1;
    /// <summary>
    /// Racket number last shown. It starts at -1, so the first SelectNodeChenge call with any valid
    /// array index always builds a model.
    /// </summary>
    private int modelCheckNumber = -1;


    /// <summary>
    /// Sets up the scene once. Most work is done by the parameterless Instantiate at the end, not
    /// by Object.Instantiate.
    /// </summary>
    void Start()
    {
        // The back action returns to the title. BattleStartButton later clears it with null so
        // that going back cannot interrupt the battle hand over.
        OldMainManager.NewSceneBackAction(TitleButton);
        SoundManager.Volume.Bgm = 1;
        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title.ToString());
        // The debug object's visibility follows the flag as read at this moment, and is not
        // updated later.
        debugObje.SetActive(GameControllerBase.IsDebug);
        Instantiate();
    }

    /// <summary>
    /// Runs every frame in three parts: the scrollbar jump animation, the per-row updates, and the
    /// auto show and hide of the scroll buttons. It ends with the racket model update.
    /// </summary>
    void Update()
    {
        // A jump is a one second linear move at skipSpeed 1, because skipTime grows by deltaTime
        // times skipSpeed and the move stops once skipTime reaches 1. A skipSpeed of 2 halves the
        // time.
        if (skipScroll)
        {
            skipTime += Time.deltaTime * skipSpeed;
            // Mathf.Lerp clamps its third argument to 0..1, so the frame that pushes skipTime past
            // 1 still lands exactly on scrollEndValue.
            scrollbar.value = Mathf.Lerp(scrollStartValue, scrollEndValue, skipTime);
            if (skipTime >= 1)
            {
                // Clearing the flag re-enables SkipScroll, SelectScroll and BattleStartButton,
                // which all return early while it is set.
                skipScroll = false;
            }
        }
        // Every row gets NodeUpdate each frame whether or not it is visible, so the cost grows
        // with the number of unlocked stages.
        for(int i = 0; i < stageSelectNodes.Count; i++)
        {
            stageSelectNodes[i].NodeUpdate();
        }

        // While the jump menu is open, the scroll buttons are neither revealed nor timed out here.
        if (!scrollSelecting)
        {
            // Only a change of SelectStageID reveals the buttons. Each change calls
            // ScrollCheck(true), which also restarts the idle timer.
            if(oldSelectStageID != SelectStageID && scrollButtonParent.activeSelf && initializeCheck)
            {
                oldSelectStageID = SelectStageID;
                ScrollCheck(true);
            }

            // The timer runs at half speed, so the buttons hide about two seconds after the last
            // selection change. For example, 120 frames at 1/60 s each give 120 × 0.0083 ≈ 1.
            if (scrollChekc)
            {
                nonscrollTime += Time.deltaTime * 0.5f;
                if (nonscrollTime >= 1 && !scrollSelecting)
                {
                    ScrollCheck(false);
                }
            }
        }

        checkModelMove.CheckModelMoveUpdate();
    }

    /// <summary>
    /// Builds the screen once. It handles the first visit tutorial, counts unlocked rackets,
    /// creates a row for each reachable stage and the jump buttons, then sets the initial
    /// selection. It assumes at least one row is built, because the selection is read from
    /// stageMsts[Count - 1].
    /// </summary>
    private void Instantiate()
    {

        // The first visit flag is written before the tutorial check, so the dialog opens on one
        // visit at most even if the player then leaves without playing.
        if(SaveData.FirstStageSelect == 0)
        {
            SaveData.FirstStageSelect = 1;
            if(SaveData.StagePlayCount == 0)
            {
                TutorialDialogOn();
            }
        }

        //開放済みのラケット数を数える
        var rackets = RacketData.racketModlData;
        // Counting stops at the first NORMAL racket that is not open, and non-NORMAL entries are
        // passed over. For example, NORMAL open, other, NORMAL open, NORMAL closed, NORMAL open
        // gives 2.
        for(int i = 0; i < rackets.Length; i++)
        {
            if (rackets[i].getType == RacketInfoToStruct.UnlockType.NORMAL)
            {
                if(SaveData.RacketOpenLoad(rackets[i].racketID) == 1)
                {
                    RacketOpenCount++;
                }
                else
                {
                    break;
                }
            }
        }

        // Clones copy the template's active state, so deactivating it first keeps each clone
        // hidden until its data is set.
        stageListNodeOriginal.gameObject.SetActive(false);
        stageListNodeOriginal.NodeActiveSet(false);
        // The jump button template is hidden the same way before ScrollSelectIns clones it.
        scrollSelectNodeOriginal.gameObject.SetActive(false);

        // Read once and used both for the cut-off and to find the furthest stage.
        int maxStage = SaveData.MaxClearStage;

        // i counts up while stageIndex counts down from the last table entry to 0, so rows are
        // added highest stage first. This gives the descending list order that the Count - s - 1
        // lookups rely on.
        for (int i = 0; i < stageMsts.Length; i++)
        {
            // With the 1000 entry table, i = 0 gives stageIndex 999 and i = 999 gives 0.
            int stageIndex = stageMsts.Length - i - 1;

            //未開放のステージだったら表示させない
            if(maxStage + 1 <= stageIndex)
            {
                continue;
            }

            //一つ前のステージがクリア済みだったら開放フラグを入れる
            bool openCheck = false;
            if (maxStage < stageIndex)
            {
                openCheck = true;
            }

            // Only the row at exactly MaxClearStage is taken as the scroll target. With
            // MaxClearStage 5, rows 5 down to 0 are built and this is set to 5.
            if (maxStage == stageIndex)
            {
                nextStatgeNumber = stageIndex;
            }

            // Generic Object.Instantiate of the component. The clone comes out inactive because
            // the template was deactivated above.
            StageSelectNode node = Instantiate(stageListNodeOriginal);
            // Placing it under the template's own parent puts every row into the same container in
            // creation order.
            node.transform.SetParent(stageListNodeOriginal.transform.parent);
            // SetParent keeps world scale by default, which can leave an odd local scale, so the
            // scale is reset to 1.
            node.transform.localScale = new Vector3(1, 1, 1);
            // The row joins the list and becomes visible only when SelectNodeSet returns. If
            // SelectNodeSet throws, the clone stays inactive and outside the list.
            try
            {
                node.SelectNodeSet(this, stageMsts[stageIndex].stageID, (int)stageMsts[stageIndex].stageType, stageMsts[stageIndex].stageNumber, stageMsts[stageIndex].enemyNumber,
                stageMsts[stageIndex].score, stageMsts[stageIndex].set, stageMsts[stageIndex].trainingLevel, stageMsts[stageIndex].trainingTime, openCheck);
                stageSelectNodes.Add(node);
                node.gameObject.SetActive(true);
            }
            catch
            {
                // Logs the loop counter i, not stageIndex. The table index is 999 - i.
                Debug.Log("i:" + i);
            }

            // With the default 100, jump buttons go to stage IDs 99, 199, 299 and so on, plus row
            // 0. Because the loop descends, they are created highest first. For MaxClearStage 250
            // the targets are 199, 99 and 0.
            if((stageMsts[stageIndex].stageID + 1) % selectCountNumber == 0 ||　stageIndex == 0)
            {
                ScrollSelectIns(stageMsts[stageIndex].stageID);
            }
        }

        // Runs up to its first yield now, and finishes on the next frame after the assignments
        // below.
        StartCoroutine(ScrollSet());
        // Count - 1 is the highest built table index, so the initial selection is the furthest
        // reached stage. With 6 rows this is stageMsts[5].
        SelectStageID = stageMsts[stageSelectNodes.Count - 1].stageID;
        oldSelectStageID = SelectStageID;

        // For example, 60 rows with the default 100 hide the scroll button parent for the whole
        // visit.
        if(stageSelectNodes.Count < selectCountNumber)
        {
            scrollButtonParent.SetActive(false);
        }
    }

    /// <summary>
    /// Positions the scrollbar at the furthest reached stage one frame after the rows were created,
    /// and only then allows Update to react to selection changes.
    /// </summary>
    IEnumerator ScrollSet()
    {
        // Rows added this frame have gone through a frame before the bar value is set and before
        // initializeCheck turns on.
        yield return null;
        initializeCheck = true;
        // When MaxClearStage is at or past the table length, every row exists and nextStatgeNumber
        // was never set, so the bar goes straight to 1.
        if (SaveData.MaxClearStage >= stageMsts.Length)
        {
            scrollbar.value = 1;
            yield break;
        }

        // Maps a stage ID onto the 0..1 bar, with stage 0 at 0. When every row was built, Count -
        // 1 equals nextStatgeNumber and this gives 1; for example, MaxClearStage 150 gives 151
        // rows and 150 / 150. A single row (stage 0) gives 0 / 1.
        scrollbar.value = (float)nextStatgeNumber / (float)Mathf.Max(1, stageSelectNodes.Count - 1);
    }

    /// <summary>
    /// Shows the racket model for a racket number and its lock state, and always passes the country
    /// to the globe. number indexes RacketData.racketModlData, so it must be a valid array index.
    /// </summary>
    public void SelectNodeChenge(int number, AIParameter.Country country, bool isLock)
    {
        // This call comes before the early return, so the globe follows the country on every call.
        globe.CountryCheck(country, false);

        // Same racket and same lock state means the model on show is already right, so nothing
        // else is done.
        if(  modelCheckNumber == number
           && isLock == lockCheck)
        {
            return;
        }

        bool modelCheck = false;
        // A repeated number can only get here with a changed lock state. modelCheck then tells
        // RacketModelSet that the same model is being redrawn, while a new number is stored for
        // the next comparison.
        if (modelCheckNumber == number)
        {
            modelCheck = true;
        }
        else
        {
            modelCheckNumber = number;
        }

        // The display model number comes from the racket data, so several rackets can share one
        // model.
        int modelNum = RacketData.racketModlData[number].racketModelNumber;
        RacketModelManager.Instance.RacketModelSet(modelNum, number, checkModelMove.GetRacketModelParent, isLock, modelCheck);
        checkModelMove.PosChenge(modelNum);
        // Stored only after the model has been set, so a call that throws leaves the previous lock
        // state in place.
        lockCheck = isLock;
    }

    /// <summary>
    /// Starts a battle for the selected stage if no scrollbar jump is running and one life can be
    /// spent. Otherwise it does nothing, or it opens the life shop when no life is left.
    /// </summary>
    public void BattleStartButton()
    {
        if (skipScroll)
        {
            return;
        }

        // The life is spent inside this condition, so the shop dialog opens only when spending
        // fails and no life was taken.
        if (!LifeManager.UseLife(1))
        {
            lifeShopDialog.SetActive(true);
            return;
        }

        // Cleared before the wait so that the back action cannot send the player to the title
        // while the hand over is pending.
        OldMainManager.NewSceneBackAction(null);
        touchFilter.SetActive(true);
        // The actual battle start happens after the life animation in LifeUseWait.
        StartCoroutine(LifeUseWait());
    }

    /// <summary>
    /// Plays the life animation, waits for it, counts the play and then asks the selected row to
    /// start its battle.
    /// </summary>
    public IEnumerator LifeUseWait()
    {
        // The parent is switched on too, because an active child under an inactive parent would
        // stay hidden.
        lifeAnim.transform.parent.gameObject.SetActive(true);
        lifeAnim.gameObject.SetActive(true);
        // The wait is half a second plus the reciprocal of moveSpeed, so a larger moveSpeed gives
        // a shorter wait.
        yield return new WaitForSeconds(0.5f + 1 / lifeAnim.moveSpeed);

        //初回プレイ時はチュートリアル番号を送る
        if(SaveData.StagePlayCount == 0 && SaveData.TutorialPlayNumber >= 0)
        {
            // Runs before the play count is increased, so it fires only for the first play ever.
            TutorialCheck.SendTutorialNumber(7, false, 5);
        }
        SaveData.StagePlayCount++;
        // The selection is treated as a table index and converted to the descending list. With 6
        // rows, SelectStageID 5 gives index 0 and SelectStageID 0 gives index 5.
        stageSelectNodes[stageSelectNodes.Count - SelectStageID - 1].BattleStartButton();
    }

    /// <summary>
    /// The return scene is set before the fade starts, so the racket screen knows to come back
    /// here.
    /// </summary>
    public void RacketSelectButton()
    {
        // Registers this scene as the place RacketSelectManager goes back to.
        RacketSelectManager.BackSceneSet(SceneName.StageSelect);
        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }

    /// <summary>
    /// Also the back action registered in Start.
    /// </summary>
    public void TitleButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    /// <summary>
    /// All four dialog methods route through DialogActive, so opening and closing follow one path.
    /// </summary>
    public void UserSettingDialogOn()
    {
        DialogActive(true, userSettingDialog);
    }

    public void UserSettingDialogOff()
    {
        DialogActive(false, userSettingDialog);
    }

    public void TutorialDialogOn()
    {
        DialogActive(true, tutorialDialog);
    }

    public void TutorialDialogOff()
    {
        DialogActive(false, tutorialDialog);
    }

    /// <summary>
    /// Delegates to OldMainManager.DialogActive, which takes both the on/off flag and the dialog
    /// object.
    /// </summary>
    void DialogActive(bool on, GameObject dialogObje)
    {
        OldMainManager.DialogActive(on, dialogObje);
    }

    /// <summary>
    /// Creates one jump button for a stage ID, beside the template and active straight away.
    /// Instantiate calls it while building rows, and it can also be called from outside this class.
    /// </summary>
    public void ScrollSelectIns(int number)
    {
        StageSelectScroll scrollButton = Instantiate(scrollSelectNodeOriginal);
        // Same parent and scale reset as the rows, for the same reasons.
        scrollButton.transform.SetParent(scrollSelectNodeOriginal.transform.parent);
        scrollButton.transform.localScale = new Vector3(1, 1, 1);
        // The button receives its target stage before it becomes visible.
        scrollButton.InstantiateSet(number);
        scrollButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts a scrollbar jump skipCount rows up or down from the current selection, clamped to the
    /// list. It first switches on the rows along the way. The selection itself is not changed, only
    /// the bar moves.
    /// </summary>
    public void SkipScroll(bool upSkip)
    {
        // A jump already in progress is never restarted or redirected.
        if (skipScroll)
        {
            return;
        }
        // The start comes from the selection rather than from scrollbar.value. If the bar has been
        // dragged away from the selection, the animation begins from the selection's position.
        scrollStartValue = (float)SelectStageID / (float)(stageSelectNodes.Count - 1);
        int step = -skipCount;
        if (upSkip)
        {
            step = skipCount;
        }
        // For example, with 251 rows and selection 200, an up skip gives 300, clamped to 250. A
        // down skip gives 100.
        int nextSID = Mathf.Clamp(SelectStageID + step, 0, stageSelectNodes.Count - 1);

        int direction = 1;
        if(step < 0)
        {
            direction = -1;
        }
        // Activates skipCount + 5 rows, 105 by default, starting at the current selection and
        // moving in the jump direction. Indices outside the list are skipped instead of throwing.
        for (int u = 0; u < skipCount + 5; u++)
        {
            int next = SelectStageID + u * direction;
            if(next < 0 || next >= stageSelectNodes.Count)
            {
                continue;
            }

            try
            {
                // Converts the stage index to the descending list index. For example, next 200
                // with 251 rows is list index 50.
                stageSelectNodes[stageSelectNodes.Count - next - 1].NodeActiveSet(true);
            }
            catch
            {
                Debug.Log(next + "番を処理しようとした...ノード番号は" + (stageSelectNodes.Count - next - 1) + "の予定");
            }
        }

        // Continuing the example, 250 / 250 gives 1 for the up skip, and 100 / 250 gives 0.4 for
        // the down skip.
        scrollEndValue = (float)nextSID / (float)(stageSelectNodes.Count - 1);
        skipTime = 0;
        // Update now drives the bar from start to end and clears this flag when it is done.
        skipScroll = true;
    }

    /// <summary>
    /// Jumps the scrollbar to a chosen stage, clamped to the list, and then closes the jump menu.
    /// Unlike SkipScroll, it does not activate rows along the way.
    /// </summary>
    public void SelectScroll(int selectNumber)
    {
        if (skipScroll)
        {
            return;
        }

        // As in SkipScroll, the start is derived from the selection, not from the current bar
        // value.
        scrollStartValue = (float)SelectStageID / (float)(stageSelectNodes.Count - 1);
        // step cancels out in the next line, so the target is simply selectNumber kept within
        // 0..Count - 1.
        int step = selectNumber - SelectStageID;
        int nextSID = Mathf.Clamp(SelectStageID + step, 0, stageSelectNodes.Count - 1);
        // For example, selectNumber 199 with 251 rows gives 199 / 250 = 0.796.
        scrollEndValue = (float)nextSID / (float)(stageSelectNodes.Count - 1);
        skipTime = 0;
        skipScroll = true;
        // The menu closes while the bar is moving. scrollSelecting stays true until the half
        // second wait in ScrollActiveOff is over.
        StartCoroutine(ScrollActiveOff());
    }


    /// <summary>
    /// Opens or closes the jump menu. While it is open, Update leaves the scroll buttons alone.
    /// </summary>
    public void SelectScrollActive()
    {
        scrollSelecting = !scrollSelecting;
        if (scrollSelecting)
        {
            // scrollSelecting is true on this branch, so both objects are shown.
            scrollFilter.SetActive(scrollSelecting);
            scrollButtons.SetActive(scrollSelecting);
            SoundManager.PlaySe(SoundName.Se.SE_ButtonNormal);
            scrollMoveAnim.SetTrigger("ScrollSelect_On");
        }
        else
        {
            SoundManager.PlaySe(SoundName.Se.SE_ButtonCancel);
            // The flag is already false here. The coroutine hides the objects after the close
            // animation has had half a second.
            StartCoroutine(ScrollActiveOff());
        }
    }

    /// <summary>
    /// Closes the jump menu. It starts the close animation, waits half a second, freezes the
    /// animator and hides the menu objects.
    /// </summary>
    IEnumerator ScrollActiveOff()
    {
        scrollMoveAnim.SetTrigger("ScrollSelect_Off");
        yield return new WaitForSeconds(0.5f);
        // Disabling the animator freezes it in its closed pose. ScrollCheck(true) enables it again
        // before the next trigger.
        scrollMoveAnim.enabled = false;
        // Marks the scroll buttons as hidden without firing their off trigger, since the animator
        // is already disabled.
        ScrollCheck(false, true);
        scrollFilter.SetActive(false);
        scrollButtons.SetActive(false);
        // Set last, so Update keeps its hands off the buttons for the whole closing half second.
        scrollSelecting = false;
    }

    /// <summary>
    /// Shows or hides the scroll buttons through animator triggers and tracks their state in
    /// scrollChekc. nonOffMove changes the state without playing the hide trigger.
    /// </summary>
    public void ScrollCheck(bool check, bool nonOffMove = false)
    {
        // Reset on every call, before the early return. Repeated ScrollCheck(true) calls while the
        // buttons are shown keep pushing the two second timeout back.
        nonscrollTime = 0;
        // A trigger fires only on a real change, so repeated calls with the same value do not
        // queue animations.
        if(scrollChekc == check)
        {
            return;
        }
        scrollChekc = check;
        if (check)
        {
            // ScrollActiveOff disables the animator, so it must be running again for the On
            // trigger to take effect.
            if (!scrollMoveAnim.enabled)
            {
                // Assigns this component's own enabled flag, which is true while its Update is
                // being called.
                scrollMoveAnim.enabled = enabled;
            }
            scrollMoveAnim.SetTrigger("ScrollActiveButton_On");
        }
        else if(!nonOffMove)
        {
            scrollMoveAnim.SetTrigger("ScrollActiveButton_Off");
        }

    }

    /// <summary>
    /// Static, so the table is shared and built once per program run, not once per scene. It holds
    /// 1000 entries, and Instantiate reads them by array position in descending order.
    /// MaxClearStage, SelectStageID and the Count - s - 1 row lookups are all compared against
    /// these array positions.
    /// </summary>
    public static StageMst[] stageMsts = new StageMst[]{
        new StageMst(0,0,0, 0, 3, 1, -1, -1),
        new StageMst(1,0,0, 1, 3, 1, -1, -1),
        new StageMst(2,0,0, 2, 3, 1, -1, -1),
        new StageMst(3,1,1, 0, 3, 1, -1, -1),
        new StageMst(4,0,0, 3, 3, 1, -1, -1),
        new StageMst(5,0,0, 4, 3, 1, -1, -1),
        new StageMst(6,0,0, 5, 3, 1, -1, -1),
        new StageMst(7,1,2, 1, 3, 1, -1, -1),
        new StageMst(8,0,0, 6, 3, 1, -1, -1),
        new StageMst(9,0,0, 7, 3, 1, -1, -1),
        new StageMst(10,2,0, -1, 1, -1, 0, 30),
        new StageMst(11,0,0, 8, 3, 1, -1, -1),
        new StageMst(12,1,3, 2, 3, 1, -1, -1),
        new StageMst(13,0,0, 9, 3, 1, -1, -1),
        new StageMst(14,0,0, 10, 3, 1, -1, -1),
        new StageMst(15,0,0, 11, 3, 1, -1, -1),
        new StageMst(16,2,1, -1, 2, -1, 0, 30),
        new StageMst(17,0,0, 12, 3, 1, -1, -1),
        new StageMst(18,0,0, 13, 3, 1, -1, -1),
        new StageMst(19,1,4, 3, 3, 1, -1, -1),
        new StageMst(20,0,0, 14, 3, 1, -1, -1),
        new StageMst(21,0,0, 15, 3, 1, -1, -1),
        new StageMst(22,1,5, 4, 3, 1, -1, -1),
        new StageMst(23,0,0, 16, 3, 1, -1, -1),
        new StageMst(24,0,0, 17, 3, 1, -1, -1),
        new StageMst(25,1,6, 5, 3, 1, -1, -1),
        new StageMst(26,0,0, 18, 3, 1, -1, -1),
        new StageMst(27,0,0, 19, 3, 1, -1, -1),
        new StageMst(28,2,2, -1, 1, -1, 0, 75),
        new StageMst(29,0,0, 20, 3, 1, -1, -1),
        new StageMst(30,0,0, 21, 3, 1, -1, -1),
        new StageMst(31,1,7, 6, 3, 1, -1, -1),
        new StageMst(32,0,0, 22, 3, 1, -1, -1),
        new StageMst(33,0,0, 23, 3, 1, -1, -1),
        new StageMst(34,0,0, 24, 3, 1, -1, -1),
        new StageMst(35,0,0, 25, 3, 1, -1, -1),
        new StageMst(36,2,3, -1, 8, -1, 0, 30),
        new StageMst(37,0,0, 26, 3, 1, -1, -1),
        new StageMst(38,0,0, 27, 3, 1, -1, -1),
        new StageMst(39,1,1, 7, 3, 1, -1, -1),
        new StageMst(40,0,0, 28, 3, 1, -1, -1),
        new StageMst(41,0,0, 29, 3, 1, -1, -1),
        new StageMst(42,1,2, 8, 3, 1, -1, -1),
        new StageMst(43,0,0, 30, 3, 1, -1, -1),
        new StageMst(44,0,0, 31, 3, 1, -1, -1),
        new StageMst(45,2,0, -1, 2, -1, 0, 30),
        new StageMst(46,0,0, 32, 3, 1, -1, -1),
        new StageMst(47,0,0, 33, 3, 1, -1, -1),
        new StageMst(48,1,3, 9, 3, 1, -1, -1),
        new StageMst(49,0,0, 34, 3, 1, -1, -1),
        new StageMst(50,0,0, 35, 3, 1, -1, -1),
        new StageMst(51,0,0, 36, 3, 1, -1, -1),
        new StageMst(52,1,4, 10, 3, 1, -1, -1),
        new StageMst(53,0,0, 37, 3, 1, -1, -1),
        new StageMst(54,0,0, 38, 3, 1, -1, -1),
        new StageMst(55,0,0, 39, 3, 1, -1, -1),
        new StageMst(56,1,5, 11, 3, 1, -1, -1),
        new StageMst(57,0,0, 40, 3, 1, -1, -1),
        new StageMst(58,0,0, 41, 3, 1, -1, -1),
        new StageMst(59,2,1, -1, 3, -1, 0, 30),
        new StageMst(60,0,0, 42, 3, 1, -1, -1),
        new StageMst(61,1,6, 12, 3, 1, -1, -1),
        new StageMst(62,0,0, 43, 3, 1, -1, -1),
        new StageMst(63,0,0, 44, 3, 1, -1, -1),
        new StageMst(64,0,0, 45, 3, 1, -1, -1),
        new StageMst(65,2,2, -1, 2, -1, 0, 75),
        new StageMst(66,0,0, 46, 3, 1, -1, -1),
        new StageMst(67,0,0, 47, 3, 1, -1, -1),
        new StageMst(68,1,7, 13, 3, 1, -1, -1),
        new StageMst(69,0,0, 48, 3, 1, -1, -1),
        new StageMst(70,0,0, 49, 3, 1, -1, -1),
        new StageMst(71,1,1, 14, 3, 1, -1, -1),
        new StageMst(72,0,0, 50, 3, 1, -1, -1),
        new StageMst(73,0,0, 51, 3, 1, -1, -1),
        new StageMst(74,1,2, 15, 3, 1, -1, -1),
        new StageMst(75,0,0, 52, 3, 1, -1, -1),
        new StageMst(76,0,0, 53, 3, 1, -1, -1),
        new StageMst(77,2,3, -1, 10, -1, 0, 35),
        new StageMst(78,0,0, 54, 3, 1, -1, -1),
        new StageMst(79,0,0, 55, 3, 1, -1, -1),
        new StageMst(80,0,0, 56, 3, 1, -1, -1),
        new StageMst(81,0,0, 57, 3, 1, -1, -1),
        new StageMst(82,0,0, 58, 3, 1, -1, -1),
        new StageMst(83,0,0, 59, 3, 1, -1, -1),
        new StageMst(84,0,0, 60, 3, 1, -1, -1),
        new StageMst(85,2,0, -1, 3, -1, 0, 35),
        new StageMst(86,0,0, 61, 3, 1, -1, -1),
        new StageMst(87,0,0, 62, 3, 1, -1, -1),
        new StageMst(88,1,3, 16, 3, 1, -1, -1),
        new StageMst(89,0,0, 63, 3, 1, -1, -1),
        new StageMst(90,0,0, 64, 3, 1, -1, -1),
        new StageMst(91,1,4, 17, 3, 1, -1, -1),
        new StageMst(92,0,0, 65, 3, 1, -1, -1),
        new StageMst(93,0,0, 66, 3, 1, -1, -1),
        new StageMst(94,2,1, -1, 4, -1, 0, 35),
        new StageMst(95,0,0, 67, 3, 1, -1, -1),
        new StageMst(96,0,0, 68, 3, 1, -1, -1),
        new StageMst(97,1,5, 18, 3, 1, -1, -1),
        new StageMst(98,0,0, 69, 3, 1, -1, -1),
        new StageMst(99,0,0, 70, 3, 1, -1, -1),
        new StageMst(100,0,0, 71, 3, 1, -1, -1),
        new StageMst(101,1,6, 19, 3, 1, -1, -1),
        new StageMst(102,0,0, 72, 3, 1, -1, -1),
        new StageMst(103,0,0, 73, 3, 1, -1, -1),
        new StageMst(104,0,0, 74, 3, 1, -1, -1),
        new StageMst(105,1,7, 20, 3, 1, -1, -1),
        new StageMst(106,0,0, 75, 3, 1, -1, -1),
        new StageMst(107,0,0, 76, 3, 1, -1, -1),
        new StageMst(108,2,2, -1, 1, -1, 0, 65),
        new StageMst(109,0,0, 77, 3, 1, -1, -1),
        new StageMst(110,0,0, 78, 3, 1, -1, -1),
        new StageMst(111,0,0, 79, 3, 1, -1, -1),
        new StageMst(112,0,0, 80, 3, 1, -1, -1),
        new StageMst(113,0,0, 81, 3, 1, -1, -1),
        new StageMst(114,2,3, -1, 12, -1, 0, 40),
        new StageMst(115,0,0, 82, 3, 1, -1, -1),
        new StageMst(116,0,0, 83, 3, 1, -1, -1),
        new StageMst(117,1,1, 21, 3, 1, -1, -1),
        new StageMst(118,0,0, 84, 3, 1, -1, -1),
        new StageMst(119,0,0, 85, 3, 1, -1, -1),
        new StageMst(120,1,2, 22, 3, 1, -1, -1),
        new StageMst(121,0,0, 86, 3, 1, -1, -1),
        new StageMst(122,0,0, 87, 3, 1, -1, -1),
        new StageMst(123,1,3, 23, 3, 1, -1, -1),
        new StageMst(124,0,0, 88, 3, 1, -1, -1),
        new StageMst(125,0,0, 89, 3, 1, -1, -1),
        new StageMst(126,2,0, -1, 4, -1, 0, 35),
        new StageMst(127,0,0, 90, 3, 1, -1, -1),
        new StageMst(128,0,0, 91, 3, 1, -1, -1),
        new StageMst(129,1,4, 24, 3, 1, -1, -1),
        new StageMst(130,0,0, 92, 3, 1, -1, -1),
        new StageMst(131,0,0, 93, 3, 1, -1, -1),
        new StageMst(132,0,0, 94, 3, 1, -1, -1),
        new StageMst(133,0,0, 95, 3, 1, -1, -1),
        new StageMst(134,2,1, -1, 5, -1, 0, 35),
        new StageMst(135,0,0, 96, 3, 1, -1, -1),
        new StageMst(136,0,0, 97, 3, 1, -1, -1),
        new StageMst(137,1,5, 25, 3, 1, -1, -1),
        new StageMst(138,0,0, 98, 3, 1, -1, -1),
        new StageMst(139,0,0, 99, 3, 1, -1, -1),
        new StageMst(140,0,0, 20, 5, 1, -1, -1),
        new StageMst(141,0,0, 21, 5, 1, -1, -1),
        new StageMst(142,0,0, 22, 5, 1, -1, -1),
        new StageMst(143,2,2, -1, 2, -1, 0, 65),
        new StageMst(144,0,0, 23, 5, 1, -1, -1),
        new StageMst(145,0,0, 24, 5, 1, -1, -1),
        new StageMst(146,1,6, 26, 5, 1, -1, -1),
        new StageMst(147,0,0, 25, 5, 1, -1, -1),
        new StageMst(148,0,0, 26, 5, 1, -1, -1),
        new StageMst(149,0,0, 27, 5, 1, -1, -1),
        new StageMst(150,1,7, 27, 5, 1, -1, -1),
        new StageMst(151,0,0, 28, 5, 1, -1, -1),
        new StageMst(152,0,0, 29, 5, 1, -1, -1),
        new StageMst(153,0,0, 30, 5, 1, -1, -1),
        new StageMst(154,1,1, 28, 5, 1, -1, -1),
        new StageMst(155,0,0, 31, 5, 1, -1, -1),
        new StageMst(156,0,0, 32, 5, 1, -1, -1),
        new StageMst(157,2,3, -1, 14, -1, 0, 45),
        new StageMst(158,0,0, 33, 5, 1, -1, -1),
        new StageMst(159,1,2, 29, 5, 1, -1, -1),
        new StageMst(160,0,0, 34, 5, 1, -1, -1),
        new StageMst(161,0,0, 35, 5, 1, -1, -1),
        new StageMst(162,0,0, 36, 5, 1, -1, -1),
        new StageMst(163,2,0, -1, 6, -1, 0, 40),
        new StageMst(164,0,0, 37, 5, 1, -1, -1),
        new StageMst(165,0,0, 38, 5, 1, -1, -1),
        new StageMst(166,1,3, 30, 5, 1, -1, -1),
        new StageMst(167,0,0, 39, 5, 1, -1, -1),
        new StageMst(168,0,0, 40, 5, 1, -1, -1),
        new StageMst(169,1,4, 31, 5, 1, -1, -1),
        new StageMst(170,0,0, 41, 5, 1, -1, -1),
        new StageMst(171,0,0, 42, 5, 1, -1, -1),
        new StageMst(172,1,5, 32, 5, 1, -1, -1),
        new StageMst(173,0,0, 43, 5, 1, -1, -1),
        new StageMst(174,0,0, 44, 5, 1, -1, -1),
        new StageMst(175,2,1, -1, 7, -1, 0, 40),
        new StageMst(176,0,0, 45, 5, 1, -1, -1),
        new StageMst(177,0,0, 46, 5, 1, -1, -1),
        new StageMst(178,1,6, 33, 5, 1, -1, -1),
        new StageMst(179,0,0, 47, 5, 1, -1, -1),
        new StageMst(180,0,0, 48, 5, 1, -1, -1),
        new StageMst(181,0,0, 49, 5, 1, -1, -1),
        new StageMst(182,0,0, 50, 5, 1, -1, -1),
        new StageMst(183,2,2, -1, 1, -1, 0, 55),
        new StageMst(184,0,0, 51, 5, 1, -1, -1),
        new StageMst(185,0,0, 52, 5, 1, -1, -1),
        new StageMst(186,1,7, 34, 5, 1, -1, -1),
        new StageMst(187,0,0, 53, 5, 1, -1, -1),
        new StageMst(188,0,0, 54, 5, 1, -1, -1),
        new StageMst(189,1,1, 35, 5, 1, -1, -1),
        new StageMst(190,0,0, 55, 5, 1, -1, -1),
        new StageMst(191,0,0, 56, 5, 1, -1, -1),
        new StageMst(192,2,3, -1, 16, -1, 0, 50),
        new StageMst(193,0,0, 57, 5, 1, -1, -1),
        new StageMst(194,0,0, 58, 5, 1, -1, -1),
        new StageMst(195,1,2, 36, 5, 1, -1, -1),
        new StageMst(196,0,0, 59, 5, 1, -1, -1),
        new StageMst(197,0,0, 60, 5, 1, -1, -1),
        new StageMst(198,0,0, 61, 5, 1, -1, -1),
        new StageMst(199,1,3, 37, 5, 1, -1, -1),
        new StageMst(200,0,0, 62, 5, 1, -1, -1),
        new StageMst(201,0,0, 63, 5, 1, -1, -1),
        new StageMst(202,0,0, 64, 5, 1, -1, -1),
        new StageMst(203,1,4, 38, 5, 1, -1, -1),
        new StageMst(204,0,0, 65, 5, 1, -1, -1),
        new StageMst(205,0,0, 66, 5, 1, -1, -1),
        new StageMst(206,2,0, -1, 7, -1, 0, 40),
        new StageMst(207,0,0, 67, 5, 1, -1, -1),
        new StageMst(208,1,5, 39, 5, 1, -1, -1),
        new StageMst(209,0,0, 68, 5, 1, -1, -1),
        new StageMst(210,0,0, 69, 5, 1, -1, -1),
        new StageMst(211,0,0, 70, 5, 1, -1, -1),
        new StageMst(212,0,0, 71, 5, 1, -1, -1),
        new StageMst(213,0,0, 72, 5, 1, -1, -1),
        new StageMst(214,0,0, 73, 5, 1, -1, -1),
        new StageMst(215,1,6, 40, 5, 1, -1, -1),
        new StageMst(216,0,0, 74, 5, 1, -1, -1),
        new StageMst(217,0,0, 75, 5, 1, -1, -1),
        new StageMst(218,1,7, 41, 5, 1, -1, -1),
        new StageMst(219,0,0, 76, 5, 1, -1, -1),
        new StageMst(220,0,0, 77, 5, 1, -1, -1),
        new StageMst(221,1,1, 42, 5, 1, -1, -1),
        new StageMst(222,0,0, 78, 5, 1, -1, -1),
        new StageMst(223,0,0, 79, 5, 1, -1, -1),
        new StageMst(224,2,1, -1, 8, -1, 0, 40),
        new StageMst(225,0,0, 80, 5, 1, -1, -1),
        new StageMst(226,0,0, 81, 5, 1, -1, -1),
        new StageMst(227,1,2, 43, 5, 1, -1, -1),
        new StageMst(228,0,0, 82, 5, 1, -1, -1),
        new StageMst(229,0,0, 83, 5, 1, -1, -1),
        new StageMst(230,0,0, 84, 5, 1, -1, -1),
        new StageMst(231,0,0, 85, 5, 1, -1, -1),
        new StageMst(232,2,2, -1, 2, -1, 0, 55),
        new StageMst(233,0,0, 86, 5, 1, -1, -1),
        new StageMst(234,0,0, 87, 5, 1, -1, -1),
        new StageMst(235,1,3, 44, 5, 1, -1, -1),
        new StageMst(236,0,0, 88, 5, 1, -1, -1),
        new StageMst(237,0,0, 89, 5, 1, -1, -1),
        new StageMst(238,1,4, 45, 5, 1, -1, -1),
        new StageMst(239,0,0, 90, 5, 1, -1, -1),
        new StageMst(240,0,0, 91, 5, 1, -1, -1),
        new StageMst(241,2,3, -1, 18, -1, 0, 55),
        new StageMst(242,0,0, 92, 5, 1, -1, -1),
        new StageMst(243,0,0, 93, 5, 1, -1, -1),
        new StageMst(244,1,5, 46, 5, 1, -1, -1),
        new StageMst(245,0,0, 94, 5, 1, -1, -1),
        new StageMst(246,0,0, 95, 5, 1, -1, -1),
        new StageMst(247,0,0, 96, 5, 1, -1, -1),
        new StageMst(248,1,6, 47, 5, 1, -1, -1),
        new StageMst(249,0,0, 97, 5, 1, -1, -1),
        new StageMst(250,0,0, 98, 5, 1, -1, -1),
        new StageMst(251,0,0, 99, 5, 1, -1, -1),
        new StageMst(252,1,7, 48, 3, 3, -1, -1),
        new StageMst(253,0,0, 31, 3, 3, -1, -1),
        new StageMst(254,0,0, 32, 3, 3, -1, -1),
        new StageMst(255,2,0, -1, 9, -1, 0, 50),
        new StageMst(256,0,0, 33, 3, 3, -1, -1),
        new StageMst(257,1,1, 49, 3, 3, -1, -1),
        new StageMst(258,0,0, 34, 3, 3, -1, -1),
        new StageMst(259,0,0, 35, 3, 3, -1, -1),
        new StageMst(260,0,0, 36, 3, 3, -1, -1),
        new StageMst(261,2,1, -1, 10, -1, 0, 50),
        new StageMst(262,0,0, 37, 3, 3, -1, -1),
        new StageMst(263,0,0, 38, 3, 3, -1, -1),
        new StageMst(264,1,2, 50, 3, 3, -1, -1),
        new StageMst(265,0,0, 39, 3, 3, -1, -1),
        new StageMst(266,0,0, 40, 3, 3, -1, -1),
        new StageMst(267,1,3, 51, 3, 3, -1, -1),
        new StageMst(268,0,0, 41, 3, 3, -1, -1),
        new StageMst(269,0,0, 42, 3, 3, -1, -1),
        new StageMst(270,1,4, 52, 3, 3, -1, -1),
        new StageMst(271,0,0, 43, 3, 3, -1, -1),
        new StageMst(272,0,0, 44, 3, 3, -1, -1),
        new StageMst(273,2,2, -1, 2, -1, 0, 50),
        new StageMst(274,0,0, 45, 3, 3, -1, -1),
        new StageMst(275,0,0, 46, 3, 3, -1, -1),
        new StageMst(276,1,5, 53, 3, 3, -1, -1),
        new StageMst(277,0,0, 47, 3, 3, -1, -1),
        new StageMst(278,0,0, 48, 3, 3, -1, -1),
        new StageMst(279,0,0, 49, 3, 3, -1, -1),
        new StageMst(280,0,0, 50, 3, 3, -1, -1),
        new StageMst(281,2,3, -1, 20, -1, 0, 60),
        new StageMst(282,0,0, 51, 3, 3, -1, -1),
        new StageMst(283,0,0, 52, 3, 3, -1, -1),
        new StageMst(284,1,6, 54, 3, 3, -1, -1),
        new StageMst(285,0,0, 53, 3, 3, -1, -1),
        new StageMst(286,0,0, 54, 3, 3, -1, -1),
        new StageMst(287,1,7, 55, 3, 3, -1, -1),
        new StageMst(288,0,0, 55, 3, 3, -1, -1),
        new StageMst(289,0,0, 56, 3, 3, -1, -1),
        new StageMst(290,2,0, -1, 11, -1, 0, 50),
        new StageMst(291,0,0, 57, 3, 3, -1, -1),
        new StageMst(292,0,0, 58, 3, 3, -1, -1),
        new StageMst(293,1,1, 56, 3, 3, -1, -1),
        new StageMst(294,0,0, 59, 3, 3, -1, -1),
        new StageMst(295,0,0, 60, 3, 3, -1, -1),
        new StageMst(296,0,0, 61, 3, 3, -1, -1),
        new StageMst(297,1,2, 57, 3, 3, -1, -1),
        new StageMst(298,0,0, 62, 3, 3, -1, -1),
        new StageMst(299,0,0, 63, 3, 3, -1, -1),
        new StageMst(300,0,0, 64, 3, 3, -1, -1),
        new StageMst(301,1,3, 58, 3, 3, -1, -1),
        new StageMst(302,0,0, 65, 3, 3, -1, -1),
        new StageMst(303,0,0, 66, 3, 3, -1, -1),
        new StageMst(304,0,0, 67, 3, 3, -1, -1),
        new StageMst(305,0,0, 68, 3, 3, -1, -1),
        new StageMst(306,1,4, 59, 3, 3, -1, -1),
        new StageMst(307,0,0, 69, 3, 3, -1, -1),
        new StageMst(308,0,0, 70, 3, 3, -1, -1),
        new StageMst(309,0,0, 71, 3, 3, -1, -1),
        new StageMst(310,2,1, -1, 12, -1, 0, 50),
        new StageMst(311,0,0, 72, 3, 3, -1, -1),
        new StageMst(312,0,0, 73, 3, 3, -1, -1),
        new StageMst(313,1,5, 60, 3, 3, -1, -1),
        new StageMst(314,0,0, 74, 3, 3, -1, -1),
        new StageMst(315,0,0, 75, 3, 3, -1, -1),
        new StageMst(316,1,6, 61, 3, 3, -1, -1),
        new StageMst(317,0,0, 76, 3, 3, -1, -1),
        new StageMst(318,0,0, 77, 3, 3, -1, -1),
        new StageMst(319,1,7, 62, 3, 3, -1, -1),
        new StageMst(320,0,0, 78, 3, 3, -1, -1),
        new StageMst(321,0,0, 79, 3, 3, -1, -1),
        new StageMst(322,2,2, -1, 3, -1, 0, 50),
        new StageMst(323,0,0, 80, 3, 3, -1, -1),
        new StageMst(324,0,0, 81, 3, 3, -1, -1),
        new StageMst(325,1,1, 63, 3, 3, -1, -1),
        new StageMst(326,0,0, 82, 3, 3, -1, -1),
        new StageMst(327,0,0, 83, 3, 3, -1, -1),
        new StageMst(328,0,0, 84, 3, 3, -1, -1),
        new StageMst(329,0,0, 85, 3, 3, -1, -1),
        new StageMst(330,2,3, -1, 22, -1, 0, 65),
        new StageMst(331,0,0, 86, 3, 3, -1, -1),
        new StageMst(332,0,0, 87, 3, 3, -1, -1),
        new StageMst(333,1,2, 64, 3, 3, -1, -1),
        new StageMst(334,0,0, 88, 3, 3, -1, -1),
        new StageMst(335,0,0, 89, 3, 3, -1, -1),
        new StageMst(336,1,3, 65, 3, 3, -1, -1),
        new StageMst(337,0,0, 90, 3, 3, -1, -1),
        new StageMst(338,0,0, 91, 3, 3, -1, -1),
        new StageMst(339,2,0, -1, 15, -1, 0, 60),
        new StageMst(340,0,0, 92, 3, 3, -1, -1),
        new StageMst(341,0,0, 93, 3, 3, -1, -1),
        new StageMst(342,1,4, 66, 3, 3, -1, -1),
        new StageMst(343,0,0, 94, 3, 3, -1, -1),
        new StageMst(344,0,0, 95, 3, 3, -1, -1),
        new StageMst(345,0,0, 96, 3, 3, -1, -1),
        new StageMst(346,1,5, 67, 3, 3, -1, -1),
        new StageMst(347,0,0, 97, 3, 3, -1, -1),
        new StageMst(348,0,0, 98, 3, 3, -1, -1),
        new StageMst(349,0,0, 99, 3, 3, -1, -1),
        new StageMst(350,1,6, 68, 8, 1, -1, -1),
        new StageMst(351,0,0, 31, 8, 1, -1, -1),
        new StageMst(352,0,0, 32, 8, 1, -1, -1),
        new StageMst(353,2,1, -1, 16, -1, 0, 60),
        new StageMst(354,0,0, 33, 8, 1, -1, -1),
        new StageMst(355,1,7, 69, 8, 1, -1, -1),
        new StageMst(356,0,0, 34, 8, 1, -1, -1),
        new StageMst(357,0,0, 35, 8, 1, -1, -1),
        new StageMst(358,0,0, 36, 8, 1, -1, -1),
        new StageMst(359,2,2, -1, 4, -1, 0, 60),
        new StageMst(360,0,0, 37, 8, 1, -1, -1),
        new StageMst(361,0,0, 38, 8, 1, -1, -1),
        new StageMst(362,1,1, 70, 8, 1, -1, -1),
        new StageMst(363,0,0, 39, 8, 1, -1, -1),
        new StageMst(364,0,0, 40, 8, 1, -1, -1),
        new StageMst(365,1,2, 71, 8, 1, -1, -1),
        new StageMst(366,0,0, 41, 8, 1, -1, -1),
        new StageMst(367,0,0, 42, 8, 1, -1, -1),
        new StageMst(368,1,3, 72, 8, 1, -1, -1),
        new StageMst(369,0,0, 43, 8, 1, -1, -1),
        new StageMst(370,0,0, 44, 8, 1, -1, -1),
        new StageMst(371,2,3, -1, 15, -1, 0, 70),
        new StageMst(372,0,0, 45, 8, 1, -1, -1),
        new StageMst(373,0,0, 46, 8, 1, -1, -1),
        new StageMst(374,1,4, 73, 8, 1, -1, -1),
        new StageMst(375,0,0, 47, 8, 1, -1, -1),
        new StageMst(376,0,0, 48, 8, 1, -1, -1),
        new StageMst(377,0,0, 49, 8, 1, -1, -1),
        new StageMst(378,0,0, 50, 8, 1, -1, -1),
        new StageMst(379,2,0, -1, 4, -1, 1, 30),
        new StageMst(380,0,0, 51, 8, 1, -1, -1),
        new StageMst(381,0,0, 52, 8, 1, -1, -1),
        new StageMst(382,1,5, 74, 8, 1, -1, -1),
        new StageMst(383,0,0, 53, 8, 1, -1, -1),
        new StageMst(384,0,0, 54, 8, 1, -1, -1),
        new StageMst(385,1,6, 75, 8, 1, -1, -1),
        new StageMst(386,0,0, 55, 8, 1, -1, -1),
        new StageMst(387,0,0, 56, 8, 1, -1, -1),
        new StageMst(388,2,1, -1, 5, -1, 1, 30),
        new StageMst(389,0,0, 57, 8, 1, -1, -1),
        new StageMst(390,0,0, 58, 8, 1, -1, -1),
        new StageMst(391,1,7, 76, 8, 1, -1, -1),
        new StageMst(392,0,0, 59, 8, 1, -1, -1),
        new StageMst(393,0,0, 60, 8, 1, -1, -1),
        new StageMst(394,0,0, 61, 8, 1, -1, -1),
        new StageMst(395,1,1, 77, 8, 1, -1, -1),
        new StageMst(396,0,0, 62, 8, 1, -1, -1),
        new StageMst(397,0,0, 63, 8, 1, -1, -1),
        new StageMst(398,0,0, 64, 8, 1, -1, -1),
        new StageMst(399,1,2, 78, 8, 1, -1, -1),
        new StageMst(400,0,0, 65, 8, 1, -1, -1),
        new StageMst(401,0,0, 66, 8, 1, -1, -1),
        new StageMst(402,2,2, -1, 1, -1, 1, 75),
        new StageMst(403,0,0, 67, 8, 1, -1, -1),
        new StageMst(404,1,3, 79, 8, 1, -1, -1),
        new StageMst(405,0,0, 68, 8, 1, -1, -1),
        new StageMst(406,0,0, 69, 8, 1, -1, -1),
        new StageMst(407,0,0, 70, 8, 1, -1, -1),
        new StageMst(408,2,3, -1, 18, -1, 1, 40),
        new StageMst(409,0,0, 71, 8, 1, -1, -1),
        new StageMst(410,0,0, 72, 8, 1, -1, -1),
        new StageMst(411,1,4, 80, 8, 1, -1, -1),
        new StageMst(412,0,0, 73, 8, 1, -1, -1),
        new StageMst(413,0,0, 74, 8, 1, -1, -1),
        new StageMst(414,1,5, 81, 8, 1, -1, -1),
        new StageMst(415,0,0, 75, 8, 1, -1, -1),
        new StageMst(416,0,0, 76, 8, 1, -1, -1),
        new StageMst(417,1,6, 82, 8, 1, -1, -1),
        new StageMst(418,0,0, 77, 8, 1, -1, -1),
        new StageMst(419,0,0, 78, 8, 1, -1, -1),
        new StageMst(420,2,0, -1, 5, -1, 1, 30),
        new StageMst(421,0,0, 79, 8, 1, -1, -1),
        new StageMst(422,0,0, 80, 8, 1, -1, -1),
        new StageMst(423,1,7, 83, 8, 1, -1, -1),
        new StageMst(424,0,0, 81, 8, 1, -1, -1),
        new StageMst(425,0,0, 82, 8, 1, -1, -1),
        new StageMst(426,0,0, 83, 8, 1, -1, -1),
        new StageMst(427,0,0, 84, 8, 1, -1, -1),
        new StageMst(428,2,1, -1, 6, -1, 1, 30),
        new StageMst(429,0,0, 85, 8, 1, -1, -1),
        new StageMst(430,0,0, 86, 8, 1, -1, -1),
        new StageMst(431,1,1, 84, 8, 1, -1, -1),
        new StageMst(432,0,0, 87, 8, 1, -1, -1),
        new StageMst(433,0,0, 88, 8, 1, -1, -1),
        new StageMst(434,1,2, 85, 8, 1, -1, -1),
        new StageMst(435,0,0, 89, 8, 1, -1, -1),
        new StageMst(436,0,0, 90, 8, 1, -1, -1),
        new StageMst(437,2,2, -1, 2, -1, 1, 75),
        new StageMst(438,0,0, 91, 8, 1, -1, -1),
        new StageMst(439,0,0, 92, 8, 1, -1, -1),
        new StageMst(440,1,3, 86, 8, 1, -1, -1),
        new StageMst(441,0,0, 93, 8, 1, -1, -1),
        new StageMst(442,0,0, 94, 8, 1, -1, -1),
        new StageMst(443,0,0, 95, 8, 1, -1, -1),
        new StageMst(444,1,4, 87, 8, 1, -1, -1),
        new StageMst(445,0,0, 96, 8, 1, -1, -1),
        new StageMst(446,0,0, 97, 8, 1, -1, -1),
        new StageMst(447,0,0, 98, 8, 1, -1, -1),
        new StageMst(448,1,5, 88, 8, 1, -1, -1),
        new StageMst(449,0,0, 99, 8, 1, -1, -1),
        new StageMst(450,0,0, 40, 5, 3, -1, -1),
        new StageMst(451,2,3, -1, 21, -1, 1, 45),
        new StageMst(452,0,0, 41, 5, 3, -1, -1),
        new StageMst(453,1,6, 89, 5, 3, -1, -1),
        new StageMst(454,0,0, 42, 5, 3, -1, -1),
        new StageMst(455,0,0, 43, 5, 3, -1, -1),
        new StageMst(456,0,0, 44, 5, 3, -1, -1),
        new StageMst(457,2,0, -1, 6, -1, 1, 35),
        new StageMst(458,0,0, 45, 5, 3, -1, -1),
        new StageMst(459,0,0, 46, 5, 3, -1, -1),
        new StageMst(460,1,7, 90, 5, 3, -1, -1),
        new StageMst(461,0,0, 47, 5, 3, -1, -1),
        new StageMst(462,0,0, 48, 5, 3, -1, -1),
        new StageMst(463,1,1, 91, 5, 3, -1, -1),
        new StageMst(464,0,0, 49, 5, 3, -1, -1),
        new StageMst(465,0,0, 50, 5, 3, -1, -1),
        new StageMst(466,1,2, 92, 5, 3, -1, -1),
        new StageMst(467,0,0, 51, 5, 3, -1, -1),
        new StageMst(468,0,0, 52, 5, 3, -1, -1),
        new StageMst(469,2,1, -1, 7, -1, 1, 35),
        new StageMst(470,0,0, 53, 5, 3, -1, -1),
        new StageMst(471,0,0, 54, 5, 3, -1, -1),
        new StageMst(472,1,3, 93, 5, 3, -1, -1),
        new StageMst(473,0,0, 55, 5, 3, -1, -1),
        new StageMst(474,0,0, 56, 5, 3, -1, -1),
        new StageMst(475,0,0, 57, 5, 3, -1, -1),
        new StageMst(476,0,0, 58, 5, 3, -1, -1),
        new StageMst(477,2,2, -1, 1, -1, 1, 65),
        new StageMst(478,0,0, 59, 5, 3, -1, -1),
        new StageMst(479,0,0, 60, 5, 3, -1, -1),
        new StageMst(480,1,4, 94, 5, 3, -1, -1),
        new StageMst(481,0,0, 61, 5, 3, -1, -1),
        new StageMst(482,0,0, 62, 5, 3, -1, -1),
        new StageMst(483,1,5, 95, 5, 3, -1, -1),
        new StageMst(484,0,0, 63, 5, 3, -1, -1),
        new StageMst(485,0,0, 64, 5, 3, -1, -1),
        new StageMst(486,2,3, -1, 24, -1, 1, 50),
        new StageMst(487,0,0, 65, 5, 3, -1, -1),
        new StageMst(488,0,0, 66, 5, 3, -1, -1),
        new StageMst(489,1,6, 96, 5, 3, -1, -1),
        new StageMst(490,0,0, 67, 5, 3, -1, -1),
        new StageMst(491,0,0, 68, 5, 3, -1, -1),
        new StageMst(492,0,0, 69, 5, 3, -1, -1),
        new StageMst(493,1,7, 97, 5, 3, -1, -1),
        new StageMst(494,0,0, 70, 5, 3, -1, -1),
        new StageMst(495,0,0, 71, 5, 3, -1, -1),
        new StageMst(496,0,0, 72, 5, 3, -1, -1),
        new StageMst(497,1,1, 98, 5, 3, -1, -1),
        new StageMst(498,0,0, 73, 5, 3, -1, -1),
        new StageMst(499,0,0, 74, 5, 3, -1, -1),
        new StageMst(500,2,0, -1, 7, -1, 1, 35),
        new StageMst(501,0,0, 75, 5, 3, -1, -1),
        new StageMst(502,1,2, 99, 5, 3, -1, -1),
        new StageMst(503,0,0, 76, 5, 3, -1, -1),
        new StageMst(504,0,0, 77, 5, 3, -1, -1),
        new StageMst(505,0,0, 78, 5, 3, -1, -1),
        new StageMst(506,2,1, -1, 8, -1, 1, 35),
        new StageMst(507,0,0, 79, 5, 3, -1, -1),
        new StageMst(508,0,0, 80, 5, 3, -1, -1),
        new StageMst(509,1,3, 51, 5, 3, -1, -1),
        new StageMst(510,0,0, 81, 5, 3, -1, -1),
        new StageMst(511,0,0, 82, 5, 3, -1, -1),
        new StageMst(512,1,4, 52, 5, 3, -1, -1),
        new StageMst(513,0,0, 83, 5, 3, -1, -1),
        new StageMst(514,0,0, 84, 5, 3, -1, -1),
        new StageMst(515,1,5, 53, 5, 3, -1, -1),
        new StageMst(516,0,0, 85, 5, 3, -1, -1),
        new StageMst(517,0,0, 86, 5, 3, -1, -1),
        new StageMst(518,2,2, -1, 2, -1, 1, 65),
        new StageMst(519,0,0, 87, 5, 3, -1, -1),
        new StageMst(520,0,0, 88, 5, 3, -1, -1),
        new StageMst(521,1,6, 54, 5, 3, -1, -1),
        new StageMst(522,0,0, 89, 5, 3, -1, -1),
        new StageMst(523,0,0, 90, 5, 3, -1, -1),
        new StageMst(524,0,0, 91, 5, 3, -1, -1),
        new StageMst(525,0,0, 92, 5, 3, -1, -1),
        new StageMst(526,2,3, -1, 27, -1, 1, 55),
        new StageMst(527,0,0, 93, 5, 3, -1, -1),
        new StageMst(528,0,0, 94, 5, 3, -1, -1),
        new StageMst(529,1,7, 55, 5, 3, -1, -1),
        new StageMst(530,0,0, 95, 5, 3, -1, -1),
        new StageMst(531,0,0, 96, 5, 3, -1, -1),
        new StageMst(532,1,1, 56, 5, 3, -1, -1),
        new StageMst(533,0,0, 97, 5, 3, -1, -1),
        new StageMst(534,0,0, 98, 5, 3, -1, -1),
        new StageMst(535,2,0, -1, 8, -1, 1, 40),
        new StageMst(536,0,0, 99, 5, 3, -1, -1),
        new StageMst(537,0,0, 40, 11, 1, -1, -1),
        new StageMst(538,1,2, 57, 11, 1, -1, -1),
        new StageMst(539,0,0, 41, 11, 1, -1, -1),
        new StageMst(540,0,0, 42, 11, 1, -1, -1),
        new StageMst(541,0,0, 43, 11, 1, -1, -1),
        new StageMst(542,1,3, 58, 11, 1, -1, -1),
        new StageMst(543,0,0, 44, 11, 1, -1, -1),
        new StageMst(544,0,0, 45, 11, 1, -1, -1),
        new StageMst(545,0,0, 46, 11, 1, -1, -1),
        new StageMst(546,1,4, 59, 11, 1, -1, -1),
        new StageMst(547,0,0, 47, 11, 1, -1, -1),
        new StageMst(548,0,0, 48, 11, 1, -1, -1),
        new StageMst(549,2,1, -1, 9, -1, 1, 40),
        new StageMst(550,0,0, 49, 11, 1, -1, -1),
        new StageMst(551,1,5, 60, 11, 1, -1, -1),
        new StageMst(552,0,0, 50, 11, 1, -1, -1),
        new StageMst(553,0,0, 51, 11, 1, -1, -1),
        new StageMst(554,0,0, 52, 11, 1, -1, -1),
        new StageMst(555,2,2, -1, 1, -1, 1, 55),
        new StageMst(556,0,0, 53, 11, 1, -1, -1),
        new StageMst(557,0,0, 54, 11, 1, -1, -1),
        new StageMst(558,1,6, 61, 11, 1, -1, -1),
        new StageMst(559,0,0, 55, 11, 1, -1, -1),
        new StageMst(560,0,0, 56, 11, 1, -1, -1),
        new StageMst(561,1,7, 62, 11, 1, -1, -1),
        new StageMst(562,0,0, 57, 11, 1, -1, -1),
        new StageMst(563,0,0, 58, 11, 1, -1, -1),
        new StageMst(564,1,1, 63, 11, 1, -1, -1),
        new StageMst(565,0,0, 59, 11, 1, -1, -1),
        new StageMst(566,0,0, 60, 11, 1, -1, -1),
        new StageMst(567,2,3, -1, 30, -1, 1, 60),
        new StageMst(568,0,0, 61, 11, 1, -1, -1),
        new StageMst(569,0,0, 62, 11, 1, -1, -1),
        new StageMst(570,1,2, 64, 11, 1, -1, -1),
        new StageMst(571,0,0, 63, 11, 1, -1, -1),
        new StageMst(572,0,0, 64, 11, 1, -1, -1),
        new StageMst(573,0,0, 65, 11, 1, -1, -1),
        new StageMst(574,0,0, 66, 11, 1, -1, -1),
        new StageMst(575,2,0, -1, 9, -1, 1, 40),
        new StageMst(576,0,0, 67, 11, 1, -1, -1),
        new StageMst(577,0,0, 68, 11, 1, -1, -1),
        new StageMst(578,1,3, 65, 11, 1, -1, -1),
        new StageMst(579,0,0, 69, 11, 1, -1, -1),
        new StageMst(580,0,0, 70, 11, 1, -1, -1),
        new StageMst(581,1,4, 66, 11, 1, -1, -1),
        new StageMst(582,0,0, 71, 11, 1, -1, -1),
        new StageMst(583,0,0, 72, 11, 1, -1, -1),
        new StageMst(584,2,1, -1, 10, -1, 1, 40),
        new StageMst(585,0,0, 73, 11, 1, -1, -1),
        new StageMst(586,0,0, 74, 11, 1, -1, -1),
        new StageMst(587,1,5, 67, 11, 1, -1, -1),
        new StageMst(588,0,0, 75, 11, 1, -1, -1),
        new StageMst(589,0,0, 76, 11, 1, -1, -1),
        new StageMst(590,0,0, 77, 11, 1, -1, -1),
        new StageMst(591,1,6, 68, 11, 1, -1, -1),
        new StageMst(592,0,0, 78, 11, 1, -1, -1),
        new StageMst(593,0,0, 79, 11, 1, -1, -1),
        new StageMst(594,0,0, 80, 11, 1, -1, -1),
        new StageMst(595,1,7, 69, 11, 1, -1, -1),
        new StageMst(596,0,0, 81, 11, 1, -1, -1),
        new StageMst(597,0,0, 82, 11, 1, -1, -1),
        new StageMst(598,2,2, -1, 2, -1, 1, 55),
        new StageMst(599,0,0, 83, 11, 1, -1, -1),
        new StageMst(600,1,1, 70, 11, 1, -1, -1),
        new StageMst(601,0,0, 84, 11, 1, -1, -1),
        new StageMst(602,0,0, 85, 11, 1, -1, -1),
        new StageMst(603,0,0, 86, 11, 1, -1, -1),
        new StageMst(604,2,3, -1, 33, -1, 1, 65),
        new StageMst(605,0,0, 87, 11, 1, -1, -1),
        new StageMst(606,0,0, 88, 11, 1, -1, -1),
        new StageMst(607,1,2, 71, 11, 1, -1, -1),
        new StageMst(608,0,0, 89, 11, 1, -1, -1),
        new StageMst(609,0,0, 90, 11, 1, -1, -1),
        new StageMst(610,1,3, 72, 11, 1, -1, -1),
        new StageMst(611,0,0, 91, 11, 1, -1, -1),
        new StageMst(612,0,0, 92, 11, 1, -1, -1),
        new StageMst(613,1,4, 73, 11, 1, -1, -1),
        new StageMst(614,0,0, 93, 11, 1, -1, -1),
        new StageMst(615,0,0, 94, 11, 1, -1, -1),
        new StageMst(616,2,0, -1, 10, -1, 1, 50),
        new StageMst(617,0,0, 95, 11, 1, -1, -1),
        new StageMst(618,0,0, 96, 11, 1, -1, -1),
        new StageMst(619,1,5, 74, 11, 1, -1, -1),
        new StageMst(620,0,0, 97, 11, 1, -1, -1),
        new StageMst(621,0,0, 98, 11, 1, -1, -1),
        new StageMst(622,0,0, 99, 11, 1, -1, -1),
        new StageMst(623,0,0, 50, 15, 1, -1, -1),
        new StageMst(624,2,1, -1, 11, -1, 1, 50),
        new StageMst(625,0,0, 51, 15, 1, -1, -1),
        new StageMst(626,0,0, 52, 15, 1, -1, -1),
        new StageMst(627,1,6, 75, 15, 1, -1, -1),
        new StageMst(628,0,0, 53, 15, 1, -1, -1),
        new StageMst(629,0,0, 54, 15, 1, -1, -1),
        new StageMst(630,1,7, 76, 15, 1, -1, -1),
        new StageMst(631,0,0, 55, 15, 1, -1, -1),
        new StageMst(632,0,0, 56, 15, 1, -1, -1),
        new StageMst(633,2,2, -1, 2, -1, 1, 50),
        new StageMst(634,0,0, 57, 15, 1, -1, -1),
        new StageMst(635,0,0, 58, 15, 1, -1, -1),
        new StageMst(636,1,1, 77, 15, 1, -1, -1),
        new StageMst(637,0,0, 59, 15, 1, -1, -1),
        new StageMst(638,0,0, 60, 15, 1, -1, -1),
        new StageMst(639,0,0, 61, 15, 1, -1, -1),
        new StageMst(640,1,2, 78, 15, 1, -1, -1),
        new StageMst(641,0,0, 62, 15, 1, -1, -1),
        new StageMst(642,0,0, 63, 15, 1, -1, -1),
        new StageMst(643,0,0, 64, 15, 1, -1, -1),
        new StageMst(644,1,3, 79, 15, 1, -1, -1),
        new StageMst(645,0,0, 65, 15, 1, -1, -1),
        new StageMst(646,0,0, 66, 15, 1, -1, -1),
        new StageMst(647,2,3, -1, 36, -1, 1, 70),
        new StageMst(648,0,0, 67, 15, 1, -1, -1),
        new StageMst(649,1,4, 80, 15, 1, -1, -1),
        new StageMst(650,0,0, 68, 15, 1, -1, -1),
        new StageMst(651,0,0, 69, 15, 1, -1, -1),
        new StageMst(652,0,0, 70, 15, 1, -1, -1),
        new StageMst(653,2,0, -1, 11, -1, 1, 50),
        new StageMst(654,0,0, 71, 15, 1, -1, -1),
        new StageMst(655,0,0, 72, 15, 1, -1, -1),
        new StageMst(656,1,5, 81, 15, 1, -1, -1),
        new StageMst(657,0,0, 73, 15, 1, -1, -1),
        new StageMst(658,0,0, 74, 15, 1, -1, -1),
        new StageMst(659,1,6, 82, 15, 1, -1, -1),
        new StageMst(660,0,0, 75, 15, 1, -1, -1),
        new StageMst(661,0,0, 76, 15, 1, -1, -1),
        new StageMst(662,1,7, 83, 15, 1, -1, -1),
        new StageMst(663,0,0, 77, 15, 1, -1, -1),
        new StageMst(664,0,0, 78, 15, 1, -1, -1),
        new StageMst(665,2,1, -1, 12, -1, 1, 50),
        new StageMst(666,0,0, 79, 15, 1, -1, -1),
        new StageMst(667,0,0, 80, 15, 1, -1, -1),
        new StageMst(668,1,1, 84, 15, 1, -1, -1),
        new StageMst(669,0,0, 81, 15, 1, -1, -1),
        new StageMst(670,0,0, 82, 15, 1, -1, -1),
        new StageMst(671,0,0, 83, 15, 1, -1, -1),
        new StageMst(672,0,0, 84, 15, 1, -1, -1),
        new StageMst(673,2,2, -1, 3, -1, 1, 50),
        new StageMst(674,0,0, 85, 15, 1, -1, -1),
        new StageMst(675,0,0, 86, 15, 1, -1, -1),
        new StageMst(676,1,2, 85, 15, 1, -1, -1),
        new StageMst(677,0,0, 87, 15, 1, -1, -1),
        new StageMst(678,0,0, 88, 15, 1, -1, -1),
        new StageMst(679,1,3, 86, 15, 1, -1, -1),
        new StageMst(680,0,0, 89, 15, 1, -1, -1),
        new StageMst(681,0,0, 90, 15, 1, -1, -1),
        new StageMst(682,2,3, -1, 39, -1, 1, 75),
        new StageMst(683,0,0, 91, 15, 1, -1, -1),
        new StageMst(684,0,0, 92, 15, 1, -1, -1),
        new StageMst(685,1,4, 87, 15, 1, -1, -1),
        new StageMst(686,0,0, 93, 15, 1, -1, -1),
        new StageMst(687,0,0, 94, 15, 1, -1, -1),
        new StageMst(688,0,0, 95, 15, 1, -1, -1),
        new StageMst(689,1,5, 88, 15, 1, -1, -1),
        new StageMst(690,0,0, 96, 15, 1, -1, -1),
        new StageMst(691,0,0, 97, 15, 1, -1, -1),
        new StageMst(692,0,0, 98, 15, 1, -1, -1),
        new StageMst(693,1,6, 89, 15, 1, -1, -1),
        new StageMst(694,0,0, 99, 15, 1, -1, -1),
        new StageMst(695,0,0, 50, 8, 3, -1, -1),
        new StageMst(696,2,0, -1, 13, -1, 1, 50),
        new StageMst(697,0,0, 51, 8, 3, -1, -1),
        new StageMst(698,1,7, 90, 8, 3, -1, -1),
        new StageMst(699,0,0, 52, 8, 3, -1, -1),
        new StageMst(700,0,0, 53, 8, 3, -1, -1),
        new StageMst(701,0,0, 54, 8, 3, -1, -1),
        new StageMst(702,2,1, -1, 14, -1, 1, 50),
        new StageMst(703,0,0, 55, 8, 3, -1, -1),
        new StageMst(704,0,0, 56, 8, 3, -1, -1),
        new StageMst(705,1,1, 91, 8, 3, -1, -1),
        new StageMst(706,0,0, 57, 8, 3, -1, -1),
        new StageMst(707,0,0, 58, 8, 3, -1, -1),
        new StageMst(708,1,2, 92, 8, 3, -1, -1),
        new StageMst(709,0,0, 59, 8, 3, -1, -1),
        new StageMst(710,0,0, 60, 8, 3, -1, -1),
        new StageMst(711,1,3, 93, 8, 3, -1, -1),
        new StageMst(712,0,0, 61, 8, 3, -1, -1),
        new StageMst(713,0,0, 62, 8, 3, -1, -1),
        new StageMst(714,2,2, -1, 4, -1, 1, 60),
        new StageMst(715,0,0, 63, 8, 3, -1, -1),
        new StageMst(716,0,0, 64, 8, 3, -1, -1),
        new StageMst(717,1,4, 94, 8, 3, -1, -1),
        new StageMst(718,0,0, 65, 8, 3, -1, -1),
        new StageMst(719,0,0, 66, 8, 3, -1, -1),
        new StageMst(720,0,0, 67, 8, 3, -1, -1),
        new StageMst(721,0,0, 68, 8, 3, -1, -1),
        new StageMst(722,2,3, -1, 42, -1, 1, 80),
        new StageMst(723,0,0, 69, 8, 3, -1, -1),
        new StageMst(724,0,0, 70, 8, 3, -1, -1),
        new StageMst(725,1,5, 95, 8, 3, -1, -1),
        new StageMst(726,0,0, 71, 8, 3, -1, -1),
        new StageMst(727,0,0, 72, 8, 3, -1, -1),
        new StageMst(728,1,6, 96, 8, 3, -1, -1),
        new StageMst(729,0,0, 73, 8, 3, -1, -1),
        new StageMst(730,0,0, 74, 8, 3, -1, -1),
        new StageMst(731,2,0, -1, 4, -1, 2, 30),
        new StageMst(732,0,0, 75, 8, 3, -1, -1),
        new StageMst(733,0,0, 76, 8, 3, -1, -1),
        new StageMst(734,1,7, 97, 8, 3, -1, -1),
        new StageMst(735,0,0, 77, 8, 3, -1, -1),
        new StageMst(736,0,0, 78, 8, 3, -1, -1),
        new StageMst(737,0,0, 79, 8, 3, -1, -1),
        new StageMst(738,1,1, 98, 8, 3, -1, -1),
        new StageMst(739,0,0, 80, 8, 3, -1, -1),
        new StageMst(740,0,0, 81, 8, 3, -1, -1),
        new StageMst(741,0,0, 82, 8, 3, -1, -1),
        new StageMst(742,1,2, 99, 8, 3, -1, -1),
        new StageMst(743,0,0, 83, 8, 3, -1, -1),
        new StageMst(744,0,0, 84, 8, 3, -1, -1),
        new StageMst(745,2,1, -1, 5, -1, 2, 30),
        new StageMst(746,0,0, 85, 8, 3, -1, -1),
        new StageMst(747,1,3, 71, 8, 3, -1, -1),
        new StageMst(748,0,0, 86, 8, 3, -1, -1),
        new StageMst(749,0,0, 87, 8, 3, -1, -1),
        new StageMst(750,0,0, 88, 8, 3, -1, -1),
        new StageMst(751,2,2, -1, 1, -1, 2, 75),
        new StageMst(752,0,0, 89, 8, 3, -1, -1),
        new StageMst(753,0,0, 90, 8, 3, -1, -1),
        new StageMst(754,1,4, 72, 8, 3, -1, -1),
        new StageMst(755,0,0, 91, 8, 3, -1, -1),
        new StageMst(756,0,0, 92, 8, 3, -1, -1),
        new StageMst(757,1,5, 73, 8, 3, -1, -1),
        new StageMst(758,0,0, 93, 8, 3, -1, -1),
        new StageMst(759,0,0, 94, 8, 3, -1, -1),
        new StageMst(760,1,6, 74, 8, 3, -1, -1),
        new StageMst(761,0,0, 95, 8, 3, -1, -1),
        new StageMst(762,0,0, 96, 8, 3, -1, -1),
        new StageMst(763,2,3, -1, 18, -1, 2, 50),
        new StageMst(764,0,0, 97, 8, 3, -1, -1),
        new StageMst(765,0,0, 98, 8, 3, -1, -1),
        new StageMst(766,1,7, 75, 8, 3, -1, -1),
        new StageMst(767,0,0, 99, 8, 3, -1, -1),
        new StageMst(768,0,0, 60, 20, 1, -1, -1),
        new StageMst(769,0,0, 61, 20, 1, -1, -1),
        new StageMst(770,0,0, 62, 20, 1, -1, -1),
        new StageMst(771,2,0, -1, 6, -1, 2, 30),
        new StageMst(772,0,0, 63, 20, 1, -1, -1),
        new StageMst(773,0,0, 64, 20, 1, -1, -1),
        new StageMst(774,1,1, 76, 20, 1, -1, -1),
        new StageMst(775,0,0, 65, 20, 1, -1, -1),
        new StageMst(776,0,0, 66, 20, 1, -1, -1),
        new StageMst(777,1,2, 77, 20, 1, -1, -1),
        new StageMst(778,0,0, 67, 20, 1, -1, -1),
        new StageMst(779,0,0, 68, 20, 1, -1, -1),
        new StageMst(780,2,1, -1, 7, -1, 2, 30),
        new StageMst(781,0,0, 69, 20, 1, -1, -1),
        new StageMst(782,0,0, 70, 20, 1, -1, -1),
        new StageMst(783,1,3, 78, 20, 1, -1, -1),
        new StageMst(784,0,0, 71, 20, 1, -1, -1),
        new StageMst(785,0,0, 72, 20, 1, -1, -1),
        new StageMst(786,0,0, 73, 20, 1, -1, -1),
        new StageMst(787,1,4, 79, 20, 1, -1, -1),
        new StageMst(788,0,0, 74, 20, 1, -1, -1),
        new StageMst(789,0,0, 75, 20, 1, -1, -1),
        new StageMst(790,0,0, 76, 20, 1, -1, -1),
        new StageMst(791,1,5, 80, 20, 1, -1, -1),
        new StageMst(792,0,0, 77, 20, 1, -1, -1),
        new StageMst(793,0,0, 78, 20, 1, -1, -1),
        new StageMst(794,2,2, -1, 2, -1, 2, 75),
        new StageMst(795,0,0, 79, 20, 1, -1, -1),
        new StageMst(796,1,6, 81, 20, 1, -1, -1),
        new StageMst(797,0,0, 80, 20, 1, -1, -1),
        new StageMst(798,0,0, 81, 20, 1, -1, -1),
        new StageMst(799,0,0, 82, 20, 1, -1, -1),
        new StageMst(800,2,3, -1, 22, -1, 2, 55),
        new StageMst(801,0,0, 83, 20, 1, -1, -1),
        new StageMst(802,0,0, 84, 20, 1, -1, -1),
        new StageMst(803,1,7, 82, 20, 1, -1, -1),
        new StageMst(804,0,0, 85, 20, 1, -1, -1),
        new StageMst(805,0,0, 86, 20, 1, -1, -1),
        new StageMst(806,1,1, 83, 20, 1, -1, -1),
        new StageMst(807,0,0, 87, 20, 1, -1, -1),
        new StageMst(808,0,0, 88, 20, 1, -1, -1),
        new StageMst(809,1,2, 84, 20, 1, -1, -1),
        new StageMst(810,0,0, 89, 20, 1, -1, -1),
        new StageMst(811,0,0, 90, 20, 1, -1, -1),
        new StageMst(812,2,0, -1, 7, -1, 2, 35),
        new StageMst(813,0,0, 91, 20, 1, -1, -1),
        new StageMst(814,0,0, 92, 20, 1, -1, -1),
        new StageMst(815,1,3, 85, 20, 1, -1, -1),
        new StageMst(816,0,0, 93, 20, 1, -1, -1),
        new StageMst(817,0,0, 94, 20, 1, -1, -1),
        new StageMst(818,0,0, 95, 20, 1, -1, -1),
        new StageMst(819,0,0, 96, 20, 1, -1, -1),
        new StageMst(820,2,1, -1, 8, -1, 2, 35),
        new StageMst(821,0,0, 97, 20, 1, -1, -1),
        new StageMst(822,0,0, 98, 20, 1, -1, -1),
        new StageMst(823,1,4, 86, 20, 1, -1, -1),
        new StageMst(824,0,0, 99, 20, 1, -1, -1),
        new StageMst(825,0,0, 60, 11, 3, -1, -1),
        new StageMst(826,1,5, 87, 11, 3, -1, -1),
        new StageMst(827,0,0, 61, 11, 3, -1, -1),
        new StageMst(828,0,0, 62, 11, 3, -1, -1),
        new StageMst(829,2,2, -1, 1, -1, 2, 65),
        new StageMst(830,0,0, 63, 11, 3, -1, -1),
        new StageMst(831,0,0, 64, 11, 3, -1, -1),
        new StageMst(832,1,6, 88, 11, 3, -1, -1),
        new StageMst(833,0,0, 65, 11, 3, -1, -1),
        new StageMst(834,0,0, 66, 11, 3, -1, -1),
        new StageMst(835,0,0, 67, 11, 3, -1, -1),
        new StageMst(836,1,7, 89, 11, 3, -1, -1),
        new StageMst(837,0,0, 68, 11, 3, -1, -1),
        new StageMst(838,0,0, 69, 11, 3, -1, -1),
        new StageMst(839,0,0, 70, 11, 3, -1, -1),
        new StageMst(840,1,1, 90, 11, 3, -1, -1),
        new StageMst(841,0,0, 71, 11, 3, -1, -1),
        new StageMst(842,0,0, 72, 11, 3, -1, -1),
        new StageMst(843,2,3, -1, 26, -1, 2, 60),
        new StageMst(844,0,0, 73, 11, 3, -1, -1),
        new StageMst(845,1,2, 91, 11, 3, -1, -1),
        new StageMst(846,0,0, 74, 11, 3, -1, -1),
        new StageMst(847,0,0, 75, 11, 3, -1, -1),
        new StageMst(848,0,0, 76, 11, 3, -1, -1),
        new StageMst(849,2,0, -1, 8, -1, 2, 35),
        new StageMst(850,0,0, 77, 11, 3, -1, -1),
        new StageMst(851,0,0, 78, 11, 3, -1, -1),
        new StageMst(852,1,3, 92, 11, 3, -1, -1),
        new StageMst(853,0,0, 79, 11, 3, -1, -1),
        new StageMst(854,0,0, 80, 11, 3, -1, -1),
        new StageMst(855,1,4, 93, 11, 3, -1, -1),
        new StageMst(856,0,0, 81, 11, 3, -1, -1),
        new StageMst(857,0,0, 82, 11, 3, -1, -1),
        new StageMst(858,1,5, 94, 11, 3, -1, -1),
        new StageMst(859,0,0, 83, 11, 3, -1, -1),
        new StageMst(860,0,0, 84, 11, 3, -1, -1),
        new StageMst(861,2,1, -1, 9, -1, 2, 35),
        new StageMst(862,0,0, 85, 11, 3, -1, -1),
        new StageMst(863,0,0, 86, 11, 3, -1, -1),
        new StageMst(864,1,6, 95, 11, 3, -1, -1),
        new StageMst(865,0,0, 87, 11, 3, -1, -1),
        new StageMst(866,0,0, 88, 11, 3, -1, -1),
        new StageMst(867,0,0, 89, 11, 3, -1, -1),
        new StageMst(868,0,0, 90, 11, 3, -1, -1),
        new StageMst(869,2,2, -1, 2, -1, 2, 65),
        new StageMst(870,0,0, 91, 11, 3, -1, -1),
        new StageMst(871,0,0, 92, 11, 3, -1, -1),
        new StageMst(872,1,7, 96, 11, 3, -1, -1),
        new StageMst(873,0,0, 93, 11, 3, -1, -1),
        new StageMst(874,0,0, 94, 11, 3, -1, -1),
        new StageMst(875,1,1, 97, 11, 3, -1, -1),
        new StageMst(876,0,0, 95, 11, 3, -1, -1),
        new StageMst(877,0,0, 96, 11, 3, -1, -1),
        new StageMst(878,2,3, -1, 30, -1, 2, 65),
        new StageMst(879,0,0, 97, 11, 3, -1, -1),
        new StageMst(880,0,0, 98, 11, 3, -1, -1),
        new StageMst(881,1,2, 98, 11, 3, -1, -1),
        new StageMst(882,0,0, 99, 11, 3, -1, -1),
        new StageMst(883,0,0, 60, 13, 3, -1, -1),
        new StageMst(884,0,0, 61, 13, 3, -1, -1),
        new StageMst(885,1,3, 99, 13, 3, -1, -1),
        new StageMst(886,0,0, 62, 13, 3, -1, -1),
        new StageMst(887,0,0, 63, 13, 3, -1, -1),
        new StageMst(888,0,0, 64, 13, 3, -1, -1),
        new StageMst(889,1,4, 71, 13, 3, -1, -1),
        new StageMst(890,0,0, 65, 13, 3, -1, -1),
        new StageMst(891,0,0, 66, 13, 3, -1, -1),
        new StageMst(892,2,0, -1, 9, -1, 2, 40),
        new StageMst(893,0,0, 67, 13, 3, -1, -1),
        new StageMst(894,1,5, 72, 13, 3, -1, -1),
        new StageMst(895,0,0, 68, 13, 3, -1, -1),
        new StageMst(896,0,0, 69, 13, 3, -1, -1),
        new StageMst(897,0,0, 70, 13, 3, -1, -1),
        new StageMst(898,2,1, -1, 10, -1, 2, 40),
        new StageMst(899,0,0, 71, 13, 3, -1, -1),
        new StageMst(900,0,0, 72, 13, 3, -1, -1),
        new StageMst(901,1,6, 73, 13, 3, -1, -1),
        new StageMst(902,0,0, 73, 13, 3, -1, -1),
        new StageMst(903,0,0, 74, 13, 3, -1, -1),
        new StageMst(904,1,7, 74, 13, 3, -1, -1),
        new StageMst(905,0,0, 75, 13, 3, -1, -1),
        new StageMst(906,0,0, 76, 13, 3, -1, -1),
        new StageMst(907,1,1, 75, 13, 3, -1, -1),
        new StageMst(908,0,0, 77, 13, 3, -1, -1),
        new StageMst(909,0,0, 78, 13, 3, -1, -1),
        new StageMst(910,2,2, -1, 1, -1, 2, 55),
        new StageMst(911,0,0, 79, 13, 3, -1, -1),
        new StageMst(912,0,0, 80, 13, 3, -1, -1),
        new StageMst(913,1,2, 76, 13, 3, -1, -1),
        new StageMst(914,0,0, 81, 13, 3, -1, -1),
        new StageMst(915,0,0, 82, 13, 3, -1, -1),
        new StageMst(916,0,0, 83, 13, 3, -1, -1),
        new StageMst(917,0,0, 84, 13, 3, -1, -1),
        new StageMst(918,2,3, -1, 34, -1, 2, 70),
        new StageMst(919,0,0, 85, 13, 3, -1, -1),
        new StageMst(920,0,0, 86, 13, 3, -1, -1),
        new StageMst(921,1,3, 77, 13, 3, -1, -1),
        new StageMst(922,0,0, 87, 13, 3, -1, -1),
        new StageMst(923,0,0, 88, 13, 3, -1, -1),
        new StageMst(924,1,4, 78, 13, 3, -1, -1),
        new StageMst(925,0,0, 89, 13, 3, -1, -1),
        new StageMst(926,0,0, 90, 13, 3, -1, -1),
        new StageMst(927,2,0, -1, 10, -1, 2, 40),
        new StageMst(928,0,0, 91, 13, 3, -1, -1),
        new StageMst(929,0,0, 92, 13, 3, -1, -1),
        new StageMst(930,1,5, 79, 13, 3, -1, -1),
        new StageMst(931,0,0, 93, 13, 3, -1, -1),
        new StageMst(932,0,0, 94, 13, 3, -1, -1),
        new StageMst(933,0,0, 95, 13, 3, -1, -1),
        new StageMst(934,1,6, 80, 13, 3, -1, -1),
        new StageMst(935,0,0, 96, 13, 3, -1, -1),
        new StageMst(936,0,0, 97, 13, 3, -1, -1),
        new StageMst(937,0,0, 98, 13, 3, -1, -1),
        new StageMst(938,1,7, 81, 13, 3, -1, -1),
        new StageMst(939,0,0, 99, 13, 3, -1, -1),
        new StageMst(940,0,0, 70, 15, 3, -1, -1),
        new StageMst(941,2,1, -1, 11, -1, 2, 40),
        new StageMst(942,0,0, 71, 15, 3, -1, -1),
        new StageMst(943,1,1, 82, 15, 3, -1, -1),
        new StageMst(944,0,0, 72, 15, 3, -1, -1),
        new StageMst(945,0,0, 73, 15, 3, -1, -1),
        new StageMst(946,0,0, 74, 15, 3, -1, -1),
        new StageMst(947,2,2, -1, 2, -1, 2, 55),
        new StageMst(948,0,0, 75, 15, 3, -1, -1),
        new StageMst(949,0,0, 76, 15, 3, -1, -1),
        new StageMst(950,1,2, 83, 15, 3, -1, -1),
        new StageMst(951,0,0, 77, 15, 3, -1, -1),
        new StageMst(952,0,0, 78, 15, 3, -1, -1),
        new StageMst(953,1,3, 84, 15, 3, -1, -1),
        new StageMst(954,0,0, 79, 15, 3, -1, -1),
        new StageMst(955,0,0, 80, 15, 3, -1, -1),
        new StageMst(956,1,4, 85, 15, 3, -1, -1),
        new StageMst(957,0,0, 81, 15, 3, -1, -1),
        new StageMst(958,0,0, 82, 15, 3, -1, -1),
        new StageMst(959,2,3, -1, 38, -1, 2, 75),
        new StageMst(960,0,0, 83, 15, 3, -1, -1),
        new StageMst(961,0,0, 84, 15, 3, -1, -1),
        new StageMst(962,1,5, 86, 15, 3, -1, -1),
        new StageMst(963,0,0, 85, 15, 3, -1, -1),
        new StageMst(964,0,0, 86, 15, 3, -1, -1),
        new StageMst(965,0,0, 87, 15, 3, -1, -1),
        new StageMst(966,0,0, 88, 15, 3, -1, -1),
        new StageMst(967,2,0, -1, 11, -1, 2, 50),
        new StageMst(968,0,0, 89, 15, 3, -1, -1),
        new StageMst(969,0,0, 90, 15, 3, -1, -1),
        new StageMst(970,1,6, 87, 15, 3, -1, -1),
        new StageMst(971,0,0, 91, 15, 3, -1, -1),
        new StageMst(972,0,0, 92, 15, 3, -1, -1),
        new StageMst(973,1,7, 88, 15, 3, -1, -1),
        new StageMst(974,0,0, 93, 15, 3, -1, -1),
        new StageMst(975,0,0, 94, 15, 3, -1, -1),
        new StageMst(976,2,1, -1, 12, -1, 2, 50),
        new StageMst(977,0,0, 95, 15, 3, -1, -1),
        new StageMst(978,0,0, 96, 15, 3, -1, -1),
        new StageMst(979,1,1, 89, 15, 3, -1, -1),
        new StageMst(980,0,0, 97, 15, 3, -1, -1),
        new StageMst(981,0,0, 98, 15, 3, -1, -1),
        new StageMst(982,0,0, 99, 15, 3, -1, -1),
        new StageMst(983,1,2, 90, 18, 3, -1, -1),
        new StageMst(984,0,0, 71, 18, 3, -1, -1),
        new StageMst(985,0,0, 72, 18, 3, -1, -1),
        new StageMst(986,0,0, 73, 18, 3, -1, -1),
        new StageMst(987,1,3, 91, 18, 3, -1, -1),
        new StageMst(988,0,0, 74, 18, 3, -1, -1),
        new StageMst(989,0,0, 75, 18, 3, -1, -1),
        new StageMst(990,2,2, -1, 2, -1, 2, 50),
        new StageMst(991,0,0, 76, 18, 3, -1, -1),
        new StageMst(992,1,4, 92, 18, 3, -1, -1),
        new StageMst(993,0,0, 77, 18, 3, -1, -1),
        new StageMst(994,0,0, 78, 18, 3, -1, -1),
        new StageMst(995,0,0, 79, 18, 3, -1, -1),
        new StageMst(996,2,3, -1, 42, -1, 2, 80),
        new StageMst(997,0,0, 80, 18, 3, -1, -1),
        new StageMst(998,0,0, 81, 18, 3, -1, -1),
        new StageMst(999,0,0, 82, 18, 3, -1, -1)
    };
}
