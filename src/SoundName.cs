using UnityEngine;

/// <summary>
/// Enum names must match clip asset names exactly, since playback looks clips up by ToString().
/// </summary>
public class SoundName
{
	public enum Bgm
	{
		/// <summary>
		/// BGM entries count up from 0, so adding one in the middle changes the numbers of the ones
		/// after it.
		/// </summary>
		BGM_Title = 0,		// タイトル
		BGM_GameNormal,		// ゲーム
		BGM_GameTraining,	// 練習試合
	}

	public enum Se
	{
		SE_ButtonNormal,	// ボタン決定
        SE_ButtonCancel,    // ボタンキャンセル
		SE_Bound,			// レシーブが壁と衝突
		SE_RacketHit,		// ラケットヒット
		SE_RacketHitSmash,	// ラケットヒットスマッシュ
		SE_PlayerPoint,		// ポイント係
		SE_EnemyPoint,		// ポイント失敗

		SE_Break,			// ブレイク
		SE_AreaBound,		// アリアボール

        SE_BestScore,       // ハイスコア

        SE_StatusUP,        // ステータスアップ

        SE_RacketSet,       // ラケットセット

        SE_CoinGet,         // コイン獲得

        SE_Gacha_1,
        SE_Gacha_2,
        SE_Gacha_3,

        //ME
        ME_ResultClear,     // ゲームクリア
        ME_ResultGameOver,  // ゲームオーバー

		ME_BattleStart,		// バトルスタート
		ME_TrainingStart,	// 練習バトルスタート
	}
}
