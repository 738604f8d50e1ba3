/*
 * Lets the player pick a gimmick and a level, shows both on two labels, and on start hands them to
 * the game scene through static fields before fading to it. The picks are held in static fields,
 * so they survive leaving this screen and coming back.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The challenge screen: the player picks a gimmick table and a level and plays the CPU on it.
/// </summary>
public class ChallengeSelectManager : MonoBehaviour
{
    // GimickManagerのギミックの並び（0はギミックなし）
    public enum GimmickType
    {
        Normal,
        NetRotate,
        FallOut,
        SlideTable,
        MoveTable,
        Slope,
        EdgeWide,
        NetWide
    }

    [SerializeField] private Text gimmickText;
    [SerializeField] private Text levelText;
    [SerializeField] private int[] levelEnemyNumbers = new int[] { 10, 30, 50, 70, 90 };   // レベル（Easy～Master）毎の相手

    private static int gimmickNumber = 1;
    private static int gimmickLevel = 0;

    void Start()
    {
        OldMainManager.NewSceneBackAction(TitleButton);
        SoundManager.PlayBgm(SoundName.Bgm.BGM_Title.ToString());
        TextWrite();
    }

    public void GimmickSelect(int number)
    {
        // Clamped to 1..7, so Normal (0) can never be picked here; for example, 9 becomes NetWide.
        gimmickNumber = Mathf.Clamp(number, 1, (int)GimmickType.NetWide);
        TextWrite();
    }

    public void LevelSelect(int level)
    {
        // The clamp keeps BattleStartButton's array lookup in range: with the five default
        // entries, a level of 7 becomes 4 and shows as "Lv.5".
        gimmickLevel = Mathf.Clamp(level, 0, levelEnemyNumbers.Length - 1);
        TextWrite();
    }

    public void BattleStartButton()
    {
        GameControllerBase.StageGame = false;
        GameControllerBase.LevelSelectGame = false;
        StageMst.TrainingStageCheck = false;
        PlayGameController.GimmickGame = true;
        PlayGameController.GimmickNumber = gimmickNumber;
        PlayGameController.GimmickLevel = gimmickLevel;
        // This is an opponent number, not a level: with the defaults, Lv.3 gives 50.
        EnemyRacket.setNumber = levelEnemyNumbers[gimmickLevel];
        EnemyRacket.aiNumberSet = true;
        SaveData.GimmickBattleCountRecord++;
        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
    }

    public void TitleButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    void TextWrite()
    {
        gimmickText.text = ((GimmickType)gimmickNumber).ToString();
        levelText.text = "Lv." + (gimmickLevel + 1);
    }
}
