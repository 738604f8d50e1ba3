/*
 * Runs the training select screen. The page shown by PageController is the menu index, and three
 * toggles set the difficulty. The screen shows the point cost from a menu-by-level table and greys
 * out the start button when SaveData points are too few. Starting stores the menu, level, cost and
 * a combined ID in static fields of TrainingGameController, counts the play and fades to the
 * training scene. On the first visit a tutorial dialog opens once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingSelectManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen menu stays set when the scene changes.
    /// </summary>
    public static TrainingGameController.TrainingMenu menu = TrainingGameController.TrainingMenu.Tutorial;
    //チュートリアルかどうかの判定に使うダイアログ
    [SerializeField] private GameObject trainingTutorialDialog;
    //現在のページコントローラ
    [SerializeField] private PageController pageController;
    //選択メニュー番号
    public int selectNumber;
    private int selectLevel;
    /// <summary>
    /// The point total seen last; Update checks affordability again only when points rise above it.
    /// </summary>
    private int nowPoint;

    /// <summary>
    /// 難易度のイージートグル
    /// </summary>
    [SerializeField] private Toggle easyToggle;

    /// <summary>
    /// 難易度のノーマルトグル
    /// </summary>
    [SerializeField] private Toggle normalToggle;

    /// <summary>
    /// 難易度のハードトグル
    /// </summary>
    [SerializeField] private Toggle hardToggle;

    /// <summary>
    /// 使うポイント
    /// </summary>
    [SerializeField] private Text usePointText;

    /// <summary>
    /// スタートボタンの見た目
    /// </summary>
    [SerializeField] private Image startButtonImage;

    /// <summary>
    /// ポイント不足時表示
    /// </summary>
    [SerializeField] private GameObject notPointEnough;

    /// <summary>
    /// トレインングの消費ポイント
    /// </summary>
    private int[][] TrainingCost = new int[][]
    {
        new int[]{10,20,50},
        new int[]{10,20,50},
        new int[]{10,20,50},
        new int[]{10,20,50}
    };

    void Start()
    {
        // Both counters have to be zero. FirstTraining is set only when the dialog exists, so
        // without a dialog the check runs again on the next visit.
        if (SaveData.TrainingPlayCount == 0 && SaveData.FirstTraining == 0)
        {
            if (trainingTutorialDialog != null)
            {
                trainingTutorialDialog.SetActive(true);
                SaveData.FirstTraining = 1;
            }
        }
        nowPoint = SaveData.PointCount;
    }

    void Update()
    {
        // Only a rise in points refreshes the cost display, and nowPoint is updated only on that
        // path.
        if (SaveData.PointCount > nowPoint)
        {
            PlayCheck();
            nowPoint = SaveData.PointCount;
        }
        // selectNumber follows the visible page every frame and indexes both TrainingCost and the
        // menu enum.
        selectNumber = pageController.GetPage;
    }
    /// <summary>
    /// レベル選択ボタン
    /// </summary>
    public void LevelCheckButton()
    {
        // Opening level selection always resets it to easy.
        selectLevel = 0;
        easyToggle.isOn = true;
        normalToggle.isOn = false;
        hardToggle.isOn = false;
    }
    /// <summary>
    /// イージーチェック
    /// </summary>
    public void LevelEasy()
    {
        // Toggle handlers run when a toggle turns off as well as on. Only turning on changes the
        // level, but the cost display refreshes either way.
        if (easyToggle.isOn)
        {
            selectLevel = 0;
            Debug.Log("easyChenge");
        }
        PlayCheck();
    }
    /// <summary>
    /// ノーマルチェック
    /// </summary>
    public void LevelNormal()
    {
        if (normalToggle.isOn)
        {
            selectLevel = 1;
            Debug.Log("normalChenge");
        }
        PlayCheck();
    }
    /// <summary>
    /// ハードチェック
    /// </summary>
    public void LevelHard()
    {
        if (hardToggle.isOn)
        {
            selectLevel = 2;
            Debug.Log("hardChenge");
        }
        PlayCheck();
    }

    private void PlayCheck()
    {
        // selectNumber must be 0 to 3 and selectLevel 0 to 2 to stay inside TrainingCost.
        usePointText.text = TrainingCost[selectNumber][selectLevel].ToString();
        if (SaveData.PointCount < TrainingCost[selectNumber][selectLevel])
        {
            startButtonImage.color = new Color(0.7f, 0.7f, 0.7f, 1);
            notPointEnough.SetActive(true);
        }
        else
        {
            startButtonImage.color = Color.white;
            notPointEnough.SetActive(false);
        }
    }
    /// <summary>
    /// レベル選択ボタンを押したときの処理
    /// </summary>
    public void LevelSelectButton()
    {
        //使うポイントを決める
        int trainingCost = 0;
        trainingCost = TrainingCost[selectNumber][selectLevel];
        // The page index is cast directly to the menu. The send ID gives each menu three IDs,
        // counting from 1, so menu 2 on hard gives 2*3+2+1 = 9.
        menu = (TrainingGameController.TrainingMenu)selectNumber;
        //難易度
        TrainingGameController.trainingLevel = selectLevel;
        //トレーニングコスト
        TrainingGameController.trainingCost = trainingCost;
        //送信用のトレーニングID
        TrainingGameController.sendTrainingID = (selectNumber) * 3 + selectLevel + 1;
        //プレイカウントを増やす
        SaveData.TrainingPlayCount++;
        // The cost is only handed to TrainingGameController; points are not deducted here.
        SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
    }
    /// <summary>
    /// タイトルボタン
    /// </summary>
    public void TitleButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }
    /// <summary>
    /// ラケットセレクトボタン
    /// </summary>
    public void RacketSelectButton()
    {
        // Records this scene as the one the racket screen returns to.
        RacketSelectManager.BackSceneSet(SceneName.TrainingSelect);
        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }
}
