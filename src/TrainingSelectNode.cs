/*
 * One card in the training carousel. Start fills its name and guide text from localization keys
 * indexed by the training number and sets the matching menu. Each frame, the text fades with the
 * frame's horizontal distance from the card in the card's local space. Selecting the card stores
 * the menu and loads the training scene directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TrainingSelectNode : MonoBehaviour
{
    //トレーニング番号
    [SerializeField]private int trainingNumber;
    //挑戦メニュー
    public TrainingGameController.TrainingMenu menu;
    //名前
    [SerializeField] private Text traininNameText;
    //挑戦説明
    [SerializeField] private Text trainingGuideText;
    //トレーニング名
    private string[] trainingName = new string[6] { "13", "15", "17", "19", "21", "23" };
    //トレーニング説明
    private string[] trainingGuide = new string[6] { "14", "16", "18", "20", "22", "24" };
    //画面枠
    [SerializeField] private GameObject canvasFrame;
    //テキストグループ
    [SerializeField] private CanvasGroup textGroup;
    
    /// <summary>
    /// スクリーンの中心座標
    /// </summary>
    private PointerEventData eventData;
    // Start is called before the first frame update
    void Start()
    {
        SetTraining(trainingNumber);
        eventData = new PointerEventData(EventSystem.current);
    }

    // Update is called once per frame
    void Update()
    {
        eventData.position = canvasFrame.transform.position;

        Vector3 inputPoint = transform.InverseTransformPoint(eventData.position);
        // Alpha drops by 1 for every 200 local units: at x = 100 it is 0.5, and at 200 it reaches
        // 0.
        textGroup.alpha = 1 - Mathf.Abs(inputPoint.x) / 200;
    }

    /// <summary>
    /// トレーニングのセット
    /// </summary>
    /// <param name="trainingNumber"></param>
    public void SetTraining(int trainingNumber)
    {
        this.trainingNumber = trainingNumber;
        // trainingNumber must be 0 to 5 to index the two six-entry key arrays.
        menu = (TrainingGameController.TrainingMenu)System.Enum.ToObject(typeof(TrainingGameController.TrainingMenu), trainingNumber);
        traininNameText.text = Localization.GetText(trainingName[trainingNumber]);
        trainingGuideText.text = Localization.GetText(trainingGuide[trainingNumber]);
    }
    /// <summary>
    /// トレーニングを選択する
    /// </summary>
    public void SelectTraining()
    {
        TrainingSelectManager.menu = menu;
        // Loads with SceneManager directly instead of SceneChange.FadeCanvasGroup, so no fade
        // plays.
        SceneManager.LoadSceneAsync(SceneName.Training.ToString());
    }
}
