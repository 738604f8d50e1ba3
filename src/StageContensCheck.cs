/*
 * Stage briefing panel. ContensCheck fills the title and goals from the current stage's master
 * data, in either normal or training form, and starts a 3-second delay before the tap prompt
 * appears. EndAction stops that delay, restores time scale, closes the panel and runs the stored
 * callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StageContensCheck : MonoBehaviour
{
	[SerializeField]
	private Text title;

	[SerializeField]
	private Text scoreText;

	[SerializeField]
	private GameObject contensCheck;

	[SerializeField]
	private GameObject trainingContensCheck;

	[SerializeField]
	private Text setText;

	[SerializeField]
	private Text enemyLevelText;

	[SerializeField]
	private Text trainingTimeText;

	[SerializeField]
	private Text trainingLevelText;

	[SerializeField]
	private GameObject tapUi;

	private int stageID;

	private Action action;

	private Coroutine tapRoutine;

	public void ContensCheck(Action action = null)
	{
		// StageNumCheck is 1-based, and the index is clamped at 0. Both 0 and 1 read stageMsts[0],
		// while the title still shows the raw number.
		stageID = StageMst.StageNumCheck - 1;
		if (stageID < 0)
		{
			stageID = 0;
		}
		title.text = "Stage " + StageMst.StageNumCheck;
		StageMst stageMst = StageSelectManager.stageMsts[stageID];
		if (!StageMst.TrainingStageCheck)
		{
			contensCheck.SetActive(true);
			trainingContensCheck.SetActive(false);
			scoreText.text = stageMst.score.ToString() + Localization.GetText("118");
			setText.text = stageMst.set.ToString() + Localization.GetText("119");
			// The enemy number indexes EnemyAI.aiPara to get the level shown.
			enemyLevelText.text = Localization.GetText("120") + " : " + EnemyAI.aiPara[stageMst.enemyNumber].level;
		}
		else
		{
			contensCheck.SetActive(false);
			trainingContensCheck.SetActive(true);
			if (Language.NowLanguage == Language.LANGUAGE.Japanese)
			{
				scoreText.text = stageMst.score.ToString() + "回こなせ";
				trainingTimeText.text = stageMst.trainingTime.ToString() + "秒以内にクリア";
			}
			else
			{
				scoreText.text = "Take it " + stageMst.score.ToString() + " times";
				trainingTimeText.text = "Clear within " + stageMst.trainingTime.ToString() + " second";
			}
			// trainingLevel is shown plus one, so a stored 0 displays as 1.
			trainingLevelText.text = Localization.GetText("121") + " : " + (stageMst.trainingLevel + 1);
		}
		this.action = action;
		// Keeping the coroutine handle lets EndAction stop a pending prompt if the player ends
		// before 3 seconds.
		tapRoutine = StartCoroutine(TapUIActive());
	}

	private IEnumerator TapUIActive()
	{
		yield return new WaitForSeconds(3f);
		tapUi.SetActive(true);
	}

	/// <summary>
	/// Must follow ContensCheck, since tapRoutine comes from it; resets timeScale to 1 before running the
	/// callback.
	/// </summary>
	public void EndAction()
	{
		StopCoroutine(tapRoutine);
		Time.timeScale = 1f;
		base.gameObject.SetActive(false);
		if (action != null)
		{
			action();
		}
		// The tap prompt is hidden after the callback, so the next briefing shows it only after
		// its own delay.
		tapUi.SetActive(false);
	}
}
