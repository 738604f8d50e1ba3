/*
 * One level button on the level select page. The manager calls LevelButtonSet to give it a slot, a
 * label, a highlight state and medals based on the saved clear count. BattleLevel is set to one
 * less than the label. When clicked, EnemySet reports the slot back to the manager, highlights
 * this node and makes it the manager's selected slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectNode : MonoBehaviour
{
	[SerializeField]
	private Text levelText;
	private LevelSelectManager manager;
	[SerializeField]
	private Image frame;
	[SerializeField]
	private Image frame2;
	[SerializeField]
	private Image[] medalBacks;
	[SerializeField]
	private GameObject[] medals;
	private int nodeNumber, battleLevel;
	public int BattleLevel
	{
		get { return battleLevel; }
		set { battleLevel = value; }
	}
	//フレームの色
	[SerializeField]
	private Color selectFrameColor = Color.white, nonSelectFrameColor = Color.white;
	//背景の色
	[SerializeField]
	private Color selectBackColor = Color.white, nonSelectBackColor = Color.white;

	/// <summary>
	/// レベルボタンのセット
	/// </summary>
	/// <param name="manager"></param>
	/// <param name="nodeNumber"></param>
	/// <param name="level"></param>
	public void LevelButtonSet(LevelSelectManager manager, int nodeNumber, int level)
	{
		// Labels start at 1 while the manager's enemy number starts at 0, so the label minus one
		// is compared.
		if(manager.GetEnemyNumber == level - 1)
		{
			SelectOnChenge();
		}
		else
		{
			SelectOffChenge();
		}
		this.manager = manager;
		this.nodeNumber = nodeNumber;
		levelText.text = level.ToString();
		// The saved clear count sets how many medals are lit, in order. For example, a count of 2
		// with three medals shows the first two.
		int clear = SaveData.LevelSelectClearLoad(level);
		for(int i = 0; i < medals.Length; i++)
		{
			if(i < clear)
			{
				medals[i].SetActive(true);
			}
			else
			{
				medals[i].SetActive(false);
			}
		}
		BattleLevel = level - 1;
	}

	/// <summary>
	/// マネージャーにレベルを送る
	/// </summary>
	public void EnemySet()
	{
		// The manager unhighlights the previous node before this node highlights itself, so the
		// newly chosen node always ends up highlighted.
		manager.EnemySet(nodeNumber);
		SelectOnChenge();
		manager.SetNodeNumber = nodeNumber;
	}

	/// <summary>
	/// 選択中色に変更
	/// </summary>
	public void SelectOnChenge()
	{
		// A selected node is drawn 1.2 times larger in x and y; SelectOffChenge sets it back to 1.
		transform.localScale = new Vector3(1.2f, 1.2f, 1);
		frame.color = selectFrameColor;
		frame2.color = selectBackColor;
		for(int i = 0; i < medalBacks.Length; i++)
		{
			medalBacks[i].color = selectBackColor;
		}
	}

	/// <summary>
	/// 非選択中色に変更
	/// </summary>
	public void SelectOffChenge()
	{
		transform.localScale = new Vector3(1, 1, 1);
		frame.color = nonSelectFrameColor;
		frame2.color = nonSelectBackColor;
		for(int i = 0; i < medalBacks.Length; i++)
		{
			medalBacks[i].color = nonSelectBackColor;
		}
	}
}
