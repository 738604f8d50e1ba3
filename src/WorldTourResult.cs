/*
 * Builds the match result screen. It shows either the win or the lose panel, turns on score
 * markers based on the set count, shows how many coins are needed for the next gacha, and writes
 * the opponent's name, with a rank prefix in one mode. A rewarded video adds coins, and the
 * next-level button is hidden when no further stage exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldTourResult : Result
{
	/// <summary>ウインカップで獲得した今S</summary>
	[SerializeField] GameObject[] winScors;
	/// <summary>ロスWカップで獲得した今S</summary>
	[SerializeField] GameObject[] losScors;
	/// <summary>ウインカップで勝った喝手</summary>
	[SerializeField] Text winEnemylabel;
	/// <summary>ロスWカップで負けた喝手</summary>
	[SerializeField] Text losEnemylabel;
	/// <summary>次の面に噛Wボタン</summary>
	[SerializeField] GameObject winNextLevelButton;
	/// <summary>次回からコインを貰えるボタン</summary>
	[SerializeField] GameObject videoCheckButton;
	/// <summary>ガチャまでの噛Wコイン杖を表示するテキスト</summary>
	[SerializeField] Text needCoinText;
	[SerializeField] GameObject videoEndDialog;
	protected Text label;

	[SerializeField] EnemyAI enemyAi;
	/// <summary>ウインカップ用のオブジェクト</summary>
	[SerializeField] GameObject winUI;
	/// <summary>ロスWカップ用のオブジェクト</summary>
	[SerializeField] GameObject loseUI;

	void OnEnable () 
	{
		MaxLevelCheck ();
	}
	/// <summary>ウインロ危処理</summary>
	public override void ResultStart(bool winIsPlayer, int setCount)
	{
		var scors = winScors;
		label = winEnemylabel;
		//噛Wカップ用のオブジェクトを表示する
		if (winIsPlayer) 
		{
			winUI.SetActive (true);
		} else {
			loseUI.SetActive (true);
			scors = losScors;
			label = losEnemylabel;
		}
		// setCount 1 shows both markers, setCount 2 shows only the first, and 3 or more shows
		// none.
		if (setCount < 3 && scors != null) 
		{
			scors [0].SetActive (true);
			if (setCount < 2) 
			{
				scors [1].SetActive (true);
			}
		}
		//噛Wカップでプレイヤーが勝った揚合
		if (winIsPlayer) 
		{
			//ガチャまでの豆空のコイン杖を算出する
			int needCoin = 50 - SaveData.CoinCount % 50;
			// needCoin is always 1 to 50: 47 coins gives 3, and an exact multiple of 50 gives 50, not
			// 0.
			bool video = false;
			// The video button appears only when the player is 5 or fewer coins short. For
			// example, 96 coins gives needCoin 4, so the button is shown.
			if (needCoin <= 5) 
			{
				video = true;
			}
			videoCheckButton.SetActive (video);
			if (Language.NowLanguage == Language.LANGUAGE.Japanese) 
			{
				needCoinText.text = "ガチャまでコイン" + needCoin + "枚です!";
			} 
			else 
			{
				needCoinText.text = "Can play gacha with " + needCoin + " coins!";
			}
		}
		//ベースの処理
		base.ResultStart (winIsPlayer, setCount);
		string name = enemyAi.para.nameJPN;
		bool isEnglish = false;
		if (Language.NowLanguage == Language.LANGUAGE.English) 
		{
			isEnglish = true;
		}
		if (isEnglish) 
		{
			name = enemyAi.para.nameENG;
		}
		//噛Wカップの時
		if (PlayGameController.GimmickGame == false)
		{
			//ランク名もつける
			string rank = enemyAi.para.rank;
			if (isEnglish) 
			{
				rank = enemyAi.para.rankEng;
			}
			label.text = rank + " " + name;
		}
		//ロスWカップの時
		else 
		{
			label.text = string.Empty;
		}

	}

	/// <summary>次に進む噛Wボタンの表示切み替え</summary>
	void MaxLevelCheck ()
	{
		//噛Wカップでもうラスト面まで行った側合
		if ((GameControllerBase.StageGame == false && EnemyRacket.setNumber == EnemyAI.aiPara.Count - 1) ||
			//ロスWカップでもうすべてクリアした側合
			(GameControllerBase.StageGame == true && StageMst.StageNumCheck >= StageSelectManager.stageMsts.Length))
		{
			winNextLevelButton.SetActive (false);
		}
	}

	public void VideoCheck ()
	{
		// GetReward is the callback that pays out the reward. The other two callbacks handle sound
		// and the close event.
		AdReward.Instance.RewardStart (
			GetReward, SoundMuteSet, VideoCloseAction);
	}
	protected override void GetReward ()
	{
		//噛Hチェックを見た家合、ガチャをまわせるコイン萬を増やす
		SaveData.CoinCount += 5;
		//携Uを出す
		videoEndDialog.SetActive (true);
		base.GetReward ();
	}
}
