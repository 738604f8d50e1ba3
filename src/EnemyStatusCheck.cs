/*
 * Fills an opponent-info panel before a match, picking its texts by game mode, and shows a tap
 * prompt after three seconds. StatusWrite stores a callback and starts the prompt coroutine.
 * EndAction needs StatusWrite to have run first because it stops that coroutine; it then restores
 * the time scale, hides the panel, runs the callback and hides the prompt again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnemyStatusCheck : MonoBehaviour {

    [SerializeField] Text title = null;
    [SerializeField] Text nameText = null;
    [SerializeField] Text rankTitle = null;
    [SerializeField] Text rankText = null;
    [SerializeField] Text levelText = null;
    System.Action action = null;
    [SerializeField] GameObject tapUi = null;

    Coroutine tapRoutine = null;

	/// <summary>
	/// Labels indexed by the level-select difficulty or the gimmick level, so those values must be
	/// within 0..4.
	/// </summary>
	private string[] difficulty = new string[]{
				"Easy",
				"Normal",
				"Hard",
				"Expert",
				"Master"
			};

    public void StatusWrite(int aiNumber, System.Action action, bool movie = false)
    {
        // Gimmick and stage games hide the rank row; the branches below still fill the other
        // fields.
        if(PlayGameController.GimmickGame || GameControllerBase.StageGame)
        {
            rankTitle.gameObject.SetActive(false);
            rankText.gameObject.SetActive(false);
        }

		if(GameControllerBase.LevelSelectGame)
		{
			title.text = Localization.GetText("154");
			// Enemy IDs are shown 1-based as the level.
			int level = EnemyAI.aiPara[aiNumber].EnemyId + 1;
			nameText.text = "Lv.   " + level.ToString();
			rankText.text = " :  " + difficulty[LevelSelectManager.GetDifficulty];
			levelText.text = PlayGameController.WinSetPoint + " " + Localization.GetText("156") + " " + PlayGameController.SetCount + " " + Localization.GetText("119");
		}
		else if (!PlayGameController.GimmickGame)
        {
            AIParameter aIParameter = EnemyAI.aiPara[aiNumber];
            bool isEnglish = false;
            if (Language.NowLanguage == Language.LANGUAGE.English) isEnglish = true;

            if (!isEnglish)
            {
                nameText.text = " : " + aIParameter.nameJPN;
            }
            else
            {
                nameText.text = " : " + aIParameter.nameENG;
            }

            string rank_text = string.Empty;
            //自分以上はレーティングの先の１つ上
            if (aiNumber < SaveData.PlayerRankingNumber)
            {
                if(aiNumber == 0)
                {
                    rank_text = "101位";
                    if (isEnglish)
                    {
                        rank_text = "101st";
                    }
                }
                else
                {
                    rank_text = EnemyAI.aiPara[aiNumber - 1].rank;
                    if (isEnglish)
                    {
                        rank_text = EnemyAI.aiPara[aiNumber - 1].rankEng;
                    }
                }
            }
            else
            {
                rank_text = aIParameter.rank;
                if (isEnglish)
                {
                    rank_text = aIParameter.rankEng;
                }
            }

            rankText.text = " : " + rank_text ;
            levelText.text = " : " + aIParameter.level.ToString();
        }
		else
		{
			title.text = "Challenge Mode";
			// Casting the gimmick number to the enum makes the string show the member name.
			nameText.text = " : " + (ChallengeSelectManager.GimmickType) PlayGameController.GimmickNumber;
			levelText.text = " : " + difficulty[PlayGameController.GimmickLevel];
		}
		this.action = action;
        // The handle is kept so EndAction can stop the prompt if the panel closes before three
        // seconds.
        tapRoutine = StartCoroutine(TapUIActive());
    }

    private IEnumerator TapUIActive()
    {
        yield return new WaitForSeconds(3f);
        tapUi.SetActive(true);
    }

    public void EndAction()
    {
        StopCoroutine(tapRoutine);
        // Restores normal game speed when the panel closes.
        Time.timeScale = 1;

        this.gameObject.SetActive(false);

        if(action != null)
        {
            action();
        }
        // Hidden after the callback so the prompt starts hidden on the next StatusWrite.
        tapUi.SetActive(false);
    }
}
