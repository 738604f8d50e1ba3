/*
 * Runs the level select screen for CPU battles. Start registers the back action, plays the title
 * BGM and hides the debug UI outside debug mode. Initialize then restores the saved difficulty,
 * points setting and last enemy, and makes 25 copies of a template node that form one page of
 * levels. Clicking a node goes through EnemySet, which stores the chosen level in enemyNumber.
 * BattleStart writes the chosen enemy and match rules into static fields and fades to the Game
 * scene. Difficulty and PointsSetNumber are static and can be read through the static getters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectManager : MonoBehaviour
{
	/// <summary>
	/// 難易度の番号
	/// </summary>
	private static int Difficulty = 0;

	/// <summary>
	/// 選択されているマッチの番号を返す
	/// </summary>
	public int GetEnemyNumber { get { return enemyNumber; } }
	/// <summary>
	/// 選択されたノードの番号を受け取る
	/// </summary>
	public int SetNodeNumber { set { selectNodeNumber = value; } }
	/// <summary>
	/// 難易度設定を返す
	/// </summary>
	public static int GetDifficulty { get { return Difficulty; } }
	/// <summary>
	/// ポイント設定の番号を返す
	/// </summary>
	public static int GetPointsSetNumber { get { return PointsSetNumber; } }

	//選択されているレベル
	[SerializeField]
	private LevelSelectNode enemySelectOriginal;
	/// <summary>
	/// Holds the 25 clones. A node's index is its slot on the current page, not its level.
	/// </summary>
	private List<LevelSelectNode> enemySelectNodes = new List<LevelSelectNode>();
	//選択中の値
	private int enemyNumber = 0, selectNodeNumber = 0;

	[SerializeField]
	private GameObject[] tagsWhiteFilter;
	[SerializeField]
	private Dropdown difficultySetDropdown;
	//選択中のポイント設定
	[SerializeField]
	private Dropdown pointsSetDropdown;
	//ポイントの設定
	private int[,] stagePointNumber = new int[,]{
		{3,1},{5,1},{8,1},{11,1},
		{3,3},{5,3},{8,3},{11,3},
	};
	//0:３点勝負 1:１セット制
	//1:５点勝負 1:１セット制
	//2:８点勝負 1:１セット制
	//3:１１点勝負 1:１セット制
	//4:３点勝負 3:３セット制
	//5:５点勝負 3:３セット制
	//6:８点勝負 3:３セット制
	//7:１１点勝負 3:３セット制
	private static int PointsSetNumber = 0;	
	[SerializeField]
	private GameObject tutorialDialog;
	[SerializeField]
	private GameObject DebugUIs;

	void Start()
	{
		OldMainManager.NewSceneBackAction(TitleButton);
		SoundManager.Volume.Bgm = 1;
		SoundManager.PlayBgm(SoundName.Bgm.BGM_Title.ToString());
		if(GameControllerBase.IsDebug == false)
		{
			DebugUIs.SetActive(false);
		}
		Initialize();
	}

	/// <summary>
	/// 各設定の初期化
	/// </summary>
	private void Initialize()
	{
		// This runs only on the first visit. The tutorial opens only if no free battle has been
		// recorded yet.
		if(SaveData.FirstFreeBattle == 0)
		{
			SaveData.FirstFreeBattle = 1;
			if(SaveData.FreeBattleCountRecord == 0)
			{
				//チュートリアル開始
				TutorialDialogOn();
			}
		}
		Difficulty = SaveData.CPUBattleSelectDifficulty;
		PointsSetNumber = SaveData.CPUBattleSelectPoins;
		//アイテム生成
		enemySelectOriginal.gameObject.SetActive(false);
		// 25 is the page size. The modulo and division below use the same number.
		for(int i = 0; i < 25; i++)
		{
			var itemIcon = Instantiate(enemySelectOriginal);
			enemySelectNodes.Add(itemIcon);
			itemIcon.transform.SetParent(enemySelectOriginal.transform.parent);
		}
		//前回のレベルを再現
		int setLevel = SaveData.LastCPUBattleEnemy;
		// Example: a saved enemy of 57 gives slot 57 % 25 = 7 on tab 57 / 25 = 2. That node is
		// labelled 2 * 25 + 8 = 58 with BattleLevel 57, so it matches enemyNumber and is
		// highlighted. enemyNumber has to be set before the tab is built for this match to work.
		enemyNumber = setLevel;
		selectNodeNumber = setLevel % 25;
		EnemySelectButtonChenge(setLevel / 25);
		for(int i = 0; i < enemySelectNodes.Count; i++)
		{
			enemySelectNodes[i].gameObject.SetActive(true);
		}
		difficultySetDropdown.value = Difficulty;
		// The caption is set again from the option text for the restored index.
		difficultySetDropdown.captionText.text = difficultySetDropdown.options[Difficulty].text;
		// Each row of stagePointNumber adds one option reading points, localized text "156", set
		// count, localized text "119". For example, row 5 ({5,3}) reads "5 … 3 …".
		for(int i = 0; i < stagePointNumber.GetLength(0); i++)
		{
			pointsSetDropdown.options.Add(new Dropdown.OptionData() { text = stagePointNumber[i, 0] + " " + Localization.GetText("156") + " " + stagePointNumber[i, 1] + " " + Localization.GetText("119") });
		}
		// The saved index selects both the dropdown entry and the stagePointNumber row, so it has
		// to stay between 0 and 7.
		pointsSetDropdown.value = PointsSetNumber;
		pointsSetDropdown.captionText.text = pointsSetDropdown.options[PointsSetNumber].text;
	}

	/// <summary>
	/// 各レベルの更新
	/// </summary>
	/// <param name="tagNumber"></param>
	public void EnemySelectButtonChenge(int tagNumber)
	{
		// Only the filter for the shown tab is hidden; every other tab stays covered.
		for(int i = 0; i < tagsWhiteFilter.Length; i++)
		{
			if(tagNumber == i)
			{
				tagsWhiteFilter[i].SetActive(false);
			}
			else
			{
				tagsWhiteFilter[i].SetActive(true);
			}
		}
		for(int i = 0; i < enemySelectNodes.Count; i++)
		{
			// Labels run from 1 within each page. For example, tab 1, slot 0 is labelled 26 and
			// gets BattleLevel 25.
			enemySelectNodes[i].LevelButtonSet(this, i, tagNumber * enemySelectNodes.Count + (i + 1));
		}
	}

	/// <summary>
	/// 選択されたレベルの取得
	/// </summary>
	/// <param name="nodeNumber"></param>
	public void EnemySet(int nodeNumber)
	{
		// The level is read from the clicked node, and then the previously selected node is
		// unhighlighted. LevelSelectNode.EnemySet then highlights the clicked node and stores its
		// index, so clicking the current node again leaves it selected.
		enemyNumber = enemySelectNodes[nodeNumber].BattleLevel;
		enemySelectNodes[selectNodeNumber].SelectOffChenge();
	}

	/// <summary>
	/// 難易度の設定
	/// </summary>
	/// <param name="dropdown"></param>
	public void DifficultySelectSet(Dropdown dropdown)
	{
		// Saved right away, so the next visit starts from this value.
		Difficulty = dropdown.value;
		SaveData.CPUBattleSelectDifficulty = Difficulty;
	}

	/// <summary>
	/// ポイント設定の変更
	/// </summary>
	/// <param name="dropdown"></param>
	public void PointsSet(Dropdown dropdown)
	{
		// Saved right away, so Initialize restores it next time.
		PointsSetNumber = dropdown.value;
		SaveData.CPUBattleSelectPoins = PointsSetNumber;
	}

	/// <summary>
	/// ゲームスタートボタン
	/// </summary>
	public void BattleStart()
	{
		//ゲームに使うデータの設定
		EnemyRacket.setNumber = enemyNumber;
		// Static settings that the game scene reads. Example: a points setting of 5 gives
		// WinSetPoint 5 and SetCount 3.
		EnemyRacket.aiNumberSet = true;
		GameControllerBase.LevelSelectGame = true;
		PlayGameController.WinSetPoint = stagePointNumber[PointsSetNumber, 0];
		PlayGameController.SetCount = stagePointNumber[PointsSetNumber, 1];
		// The count goes up before the scene change. Once it is nonzero, the tutorial no longer
		// opens by itself.
		SaveData.FreeBattleCountRecord++;
		SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
	}

	/// <summary>
	/// ラケットセレクトボタン
	/// </summary>
	public void RacketSelectButton()
	{
		RacketSelectManager.BackSceneSet(SceneName.LevelSelect);
		SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
	}

	/// <summary>
	/// タイトルに戻る
	/// </summary>
	public void TitleButton()
	{
		SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
	}

	/// <summary>
	/// チュートリアルを見るボタン
	/// </summary>
	public void TutorialDialogOn()
	{
		DialogActive(true, tutorialDialog);
	}

	public void TutorialDialogOff()
	{
		DialogActive(false, tutorialDialog);
	}

	//引数がオンの時オブジェクトを停止しオフの時オブジェクトをactive falseで非表示
	void DialogActive(bool on, GameObject dialogObje)
	{
		OldMainManager.DialogActive(on, dialogObje);
	}

	public void ClearReset()
	{
		// Resets the clear records for levels 1 to 100 and the medal counts at indices 0 to 2.
		for(int i = 0; i < 100; i++)
		{
			SaveData.LevelSelectClearRecord(i + 1, 0);
		}
		for(int i = 0; i < 3; i++)
		{
			SaveData.MedalCountSaveRecord(i, 0);
		}
	}
}
