/*
 * Persists the game's player state in Unity's PlayerPrefs through static members of one class. The
 * state covers racket unlocks and levels, stage and level clears, medals, currencies, lives, best
 * scores, settings, tutorial progress, play and win tallies, shot statistics, rating prompts and
 * login-bonus counters. Every member is a thin read or write of a single key. Getters return a
 * fixed default when the key has never been written, and setters overwrite without checks or
 * clamping. Indexed records build their key by appending an int to a base string, so each index
 * gets its own entry. No member keeps state in memory and none calls PlayerPrefs.Save, so when
 * writes reach disk is left to callers or to Unity.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so callers use SaveData.X directly and need no instance or scene object
/// to read or write data, even though the class derives from MonoBehaviour.
/// </summary>
public class SaveData : MonoBehaviour {

	// セーブデータが消えないようにするのに必要な文字
	private const string GenerateIdKeySave = "CF.User.GenerateId.Key";

	// プレイヤーランク
	private const string PlayerRankingNumberSave = "PlayerRankingNumberSave";

	// ラケット
	private const string RacketMoveOnSave = "RacketMoveOnSave";
	/// <summary>
	/// The stored key is "RacketOpenCheckSave", not the constant's name, and each racket ID is
	/// appended to it. Changing this text leaves every saved unlock unreachable, and RacketOpenLoad
	/// then falls back to 0.
	/// </summary>
	private const string RacketOpenSave = "RacketOpenCheckSave";
	private const string RacketLevelSave = "RacketLevelSave";
	private const string PlayerSelectRacketSave = "PlayerSelectRacketSave";
	/// <summary>
	/// Holds one JSON string for the player's RacketData. PlayerRacketParameterRecord writes it and
	/// PlayerRacketParameterDestroy removes it.
	/// </summary>
	private const string PlayerRacketParameterSave = "PlayerRacketParameterSave";

	// ステージ
	private const string MaxClearStageSave = "MaxClearStageSave";
	/// <summary>
	/// Base key for per-stage records; StageClearRecord appends the stage number, so stage 4 is
	/// stored under "StageClearSave4".
	/// </summary>
	private const string StageClearSave = "StageClearSave";

	// レベルセレクト
	private const string LevelSelectClearSave = "LevelSelectClearSave";

	// メダル
	private const string MedalCountSave = "MedalCountSave";

	// 対戦一時記録
	private const string CPUBattleSelectDifficultySave = "CPUBattleSelectDifficultySave";
	/// <summary>
	/// Saved values are found by this exact text, so it must stay as written even if the
	/// CPUBattleSelectPoins property is renamed.
	/// </summary>
	private const string CPUBattleSelectPoinsSave = "CPUBattleSelectPoinsSave";
	private const string LastCPUBattleEnemySave = "LastCPUBattleEnemySave";

	// お金
	private const string CoinCountSave = "CoinCountSave";

	// ポイント
	private const string PointCountSave = "PointCountSave";
	/// <summary>
	/// A total kept under its own key. Nothing here links it to CoinCountSave or PointCountSave, so
	/// updating one never changes the others.
	/// </summary>
	private const string CoinsFromPointsSave = "CoinsFromPointsSave";

	// ライフ
	private const string LifeCountSave = "LifeCountSave";
	/// <summary>
	/// The counter is stored as a float, so it has to be read with GetFloat, as LifeCounter does.
	/// </summary>
	private const string LifeCounterSave = "LifeCounterSave";
	/// <summary>
	/// The stored key is "LifeUseTimeSave" although the constant says "Move". Saved data follows
	/// the string, so the text must stay as is.
	/// </summary>
	private const string LifeMoveTimeSave = "LifeUseTimeSave";

	// Break記録
	private const string BreakBestScoreSave = "BreakBestScoreSave";
	/// <summary>
	/// Normal and Hard scores each have their own key alongside the all-difficulty key above.
	/// </summary>
	private const string BreakBestScoreNormalSave = "BreakBestScoreNormalSave";
	private const string BreakBestScoreHardSave = "BreakBestScoreHardSave";

	// Spin記録
	private const string SpinBestScoreSave = "SpinBestScoreSave";
	private const string SpinBestScoreNormalSave = "SpinBestScoreNormalSave";
	private const string SpinBestScoreHardSave = "SpinBestScoreHardSave";

	// Stamina記録
	private const string StaminaBestScoreSave = "StaminaBestScoreSave";
	private const string StaminaBestScoreNormalSave = "StaminaBestScoreNormalSave";
	private const string StaminaBestScoreHardSave = "StaminaBestScoreHardSave";

	// Control記録
	private const string ControlBestScoreSave = "ControlBestScoreSave";
	/// <summary>
	/// Saved Normal scores live under exactly this text, which ControlBestScorNormale reads and
	/// writes, so it must not change even if the names do.
	/// </summary>
	private const string ControlBestScorNormaleSave = "ControlBestScorNormaleSave";
	private const string ControlBestScoreHardSave = "ControlBestScoreHardSave";

	// 設定
	private const string ConfigBGMSave = "ConfigBGMSave";
	private const string ConfigSESave = "ConfigSESave";
	/// <summary>
	/// LanguageKey reads this with a default of -1 rather than 0, so an unset value can be told
	/// apart from a stored 0.
	/// </summary>
	private const string LanguageKeySave = "LanguageKeySave";
	private const string Notification1Save = "Notification1Save";
	private const string Notification2Save = "Notification2Save";
	/// <summary>
	/// Public, and it holds a store link rather than a PlayerPrefs key.
	/// </summary>
	public const string MarketURL = "market://details?id=com.obveza.tabletennis3d";

	// アプリ成果報酬
	private const string AllPlayTimeSave = "AllPlayTimeSave";

	// 初プレイ
	private const string FirstWorldTourSave = "FirstWorldTourSave";
	private const string FirstTrainingSave = "FirstTrainingSave";
	private const string FirstStageSelectSave = "FirstStageSelectSave";
	private const string FirstFreeBattleSave = "FirstFreeBattleSave";

	// プレイ回数
	private const string RankingPlayCountSave = "RankingPlayCountSave";
	private const string TrainingPlayCountSave = "TrainingPlayCountSave";
	private const string ChallengePlayCountSave = "ChallengePlayCountSave";
	private const string StagePlayCountSave = "StagePlayCountSave";
	private const string OffLineBattleCountSave = "OffLineBattleCountSave";
	private const string LogInCountSave = "LogInCountSave";
	private const string GachaPlayCountSave = "GachaPlayCountSave";

	// ビデオ広告視聴回数
	private const string VideoLifeCountSave = "VideoLifeCountSave";

	// チュートリアル関連
	private const string TutorialPlaySave = "TutorialPlaySave";
	/// <summary>
	/// TutorialPlayNumber reads this with a default of -2, so an unset value is distinct from a
	/// stored 0 or -1.
	/// </summary>
	private const string TutorialPlayNumberSave = "TutorialPlayNumberSave";
	private const string WorldTourMoveSave = "WorldTourMoveSave";
	private const string UseRacketSave = "UseRacketSave";

	// 国
	private const string CountrySelectSave = "CountrySelectSave";
	private const string CountrySelectCheckSave = "CountrySelectCheckSave";
	/// <summary>
	/// UserName falls back to "Player" only while this key is absent.
	/// </summary>
	private const string UserNameSave = "UserNameSave";

	// ラケットグリップ位置
	private const string RacketGripPosXSave = "RacketGripPosXSave";
	/// <summary>
	/// RacketGripPosX defaults to 0 and RacketGripPosY to 0.09 when unset. Both are stored as
	/// floats.
	/// </summary>
	private const string RacketGripPosYSave = "RacketGripPosYSave";
	private const string UserDataSetSave = "UserDataSetSave";

	// プレイ回数記録用
	private const string WorldTourBattleCountRecordSave = "WorldTourBattleCountRecordSave";
	/// <summary>
	/// These battle-count keys are separate from the play-count keys above, such as
	/// StagePlayCountSave, and the two sets are stored and updated independently.
	/// </summary>
	private const string StageBattleCountRecordSave = "StageBattleCountRecordSave";
	private const string GimmickBattleCountRecordSave = "GimmickBattleCountRecordSave";
	private const string TrainingBattleCountRecordSave = "TrainingBattleCountRecordSave";
	private const string FreeBattleCountRecordSave = "FreeBattleCountRecordSave";

	// 勝利数記録用
	private const string WorldTourWinCountRecordSave = "WorldTourWinCountRecordSave";
	/// <summary>
	/// Win counts sit under their own keys. Nothing here keeps a win count at or below the matching
	/// battle count.
	/// </summary>
	private const string StageWinCountRecordSave = "StageWinCountRecordSave";
	private const string GimmickWinCountRecordSave = "GimmickWinCountRecordSave";
	private const string TrainingWinCountRecordSave = "TrainingWinCountRecordSave";
	private const string FreeWinCountRecordSave = "FreeWinCountRecordSave";

	// スピン記録
	private const string SpinDriveCountSave = "SpinDriveCountSave";
	/// <summary>
	/// Each spin kind has its own int key; there is no combined total.
	/// </summary>
	private const string SpinCutCountSave = "SpinCutCountSave";
	private const string SpinCurveRightCountSave = "SpinCurveRightCountSave";
	private const string SpinCurveLeftCountSave = "SpinCurveLeftCountSave";

	// 打球記録
	private const string OutHitCountSave = "OutHitCountSave";
	/// <summary>
	/// Out and cross hits are kept as two independent counters.
	/// </summary>
	private const string CrossHitCountSave = "CrossHitCountSave";

	// サーブ記録
	private const string ServeCountSave = "ServeCountSave";
	/// <summary>
	/// Serve and return counts have separate keys for attempts and aces.
	/// </summary>
	private const string ServiceAceCountSave = "ServiceAceCountSave";
	private const string ServeReturnCountSave = "ServeReturnCountSave";
	private const string ServeReturnAceCountSave = "ServeReturnAceCountSave";

	// ラリー
	private const string RallyAverageNumberSave = "RallyAverageNumberSave";
	/// <summary>
	/// Base key for indexed float averages. RallyAverageRecord appends saveNumber, so 2 gives
	/// "RallyAverageSave2".
	/// </summary>
	private const string RallyAverageSave = "RallyAverageSave";

	// アプリレート
	public const string AppRateFlgSave = "AppRateFlgSave";
	/// <summary>
	/// These app-rate keys are public, so other code can reach the same entries by key as well as
	/// through the properties below. Changing their text affects both routes.
	/// </summary>
	public const string AppRateCountSave = "AppRateCountSave";
	public const string FirstAppRateFlgSave = "FirstAppRateFlgSave";
	public const string SecondAppRateFlgSave = "SecondAppRateFlgSave";
	public const string SecondAppRateCountSave = "SecondAppRateCountSave";
	public const string TitleAppRateCountSave = "TitleAppRateCountSave";

	// ログインボーナス
	private const string LoginBonusGetCheckSave = "LoginBonusGetCheckSave";
	/// <summary>
	/// The date is kept as free-form text. This class does no parsing or format check on it.
	/// </summary>
	private const string LoginBonusGetDateSave = "LoginBonusGetDateSave";
	private const string ContinuousLoginSave = "ContinuousLoginSave";
	private const string TotalLoginSave = "TotalLoginSave";
	private const string FirstLoginActionSave = "FirstLoginActionSave";
	/// <summary>
	/// Each login-bonus key is read with GetInt or GetString without an explicit default.
	/// </summary>
	private const string ContinuousLoginSubSave = "ContinuousLoginSubSave";

	/// <summary>
	/// プレイヤーを区別するジェネレートID
	/// </summary>
	public static string GenerateId {
		// The getter passes no default, so until a value is set it returns PlayerPrefs' own
		// default string.
		get {
			// 取得
			return PlayerPrefs.GetString (SaveData.GenerateIdKeySave);
		} set {
			// 保存
			PlayerPrefs.SetString (SaveData.GenerateIdKeySave, value);
		}
	}


	//===============================================================
	// プレイヤーランク回数
	//===============================================================
	public static int PlayerRankingNumber {
		// Plain int with default 0. The setter writes any value unchecked.
		get {
			// 取得
			return PlayerPrefs.GetInt (PlayerRankingNumberSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (PlayerRankingNumberSave, value);
		}
	}


	//===============================================================
	// ラケット関連
	//===============================================================
	// サーブのやり方(ドラッグかスワイプか)
	public static int RacketMoveOn {
		// Stored as an int with default 0. The setter does not limit it to the two styles the
		// comment names.
		get {
			// 取得
			return PlayerPrefs.GetInt (RacketMoveOnSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (RacketMoveOnSave, value);
		}
	}

	// ラケットを取得した(開放した)かどうか
	public static void RacketOpenRecord (int racketID, int value) {
		// Keys are per racket, so ID 3 writes "RacketOpenCheckSave3". The value is stored as
		// given, so callers decide which numbers mean open.
		PlayerPrefs.SetInt (RacketOpenSave + racketID, value);
	}

	/// <summary>
	/// Returns 0 for any racket whose key has never been written, so an unrecorded racket reads the
	/// same as one saved with 0.
	/// </summary>
	public static int RacketOpenLoad (int racketID) {
		return PlayerPrefs.GetInt (RacketOpenSave + racketID, 0);
	}

	// ラケットのレベル情報
	public static void RacketLevelRecord (int id, int level) {
		// Keyed per racket, so id 2 with level 5 stores 5 under "RacketLevelSave2". The level is
		// not range-checked.
		PlayerPrefs.SetInt (RacketLevelSave + id, level);
	}

	/// <summary>
	/// Returns 0 when no level was recorded for the id.
	/// </summary>
	public static int RacketLevelLoad (int id) {
		return PlayerPrefs.GetInt (RacketLevelSave + id, 0);
	}

	// プレイヤーのラケット
	public static int PlayerSelectRacket {
		// The selected racket index defaults to 0 on a fresh save.
		get {
			// 取得
			return PlayerPrefs.GetInt (PlayerSelectRacketSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (PlayerSelectRacketSave, value);
		}
	}

	/// <summary>
	/// Serialises with JsonUtility, so only fields JsonUtility can serialise reach storage. The
	/// resulting string overwrites any earlier racket data under the single key.
	/// </summary>
	public static void PlayerRacketParameterRecord (RacketData racketData) {
		string dataToString = JsonUtility.ToJson (racketData);
		PlayerRacketParameterRecordPrefs (dataToString);
	}

	/// <summary>
	/// Stores raw text. Because it is public, callers can write strings that
	/// PlayerRacketParameterLoad must later parse as RacketData JSON.
	/// </summary>
	public static void PlayerRacketParameterRecordPrefs (string value) {
		PlayerPrefs.SetString (PlayerRacketParameterSave, value);
	}

	/// <summary>
	/// Reverses PlayerRacketParameterRecord by reading the raw string and deserialising it with
	/// JsonUtility.
	/// </summary>
	public static RacketData PlayerRacketParameterLoad () {
		string loadString = PlayerRacketParameterLoadPrefs ();

		// The raw getter defaults to string.Empty, so this branch covers both a never-written key
		// and one removed by PlayerRacketParameterDestroy. Either case yields null instead of a
		// parse.
		if (string.IsNullOrEmpty (loadString)) {
			return null;
		}
		else {
			// Builds a new RacketData on each call. Changes to it are not stored until it is
			// passed back to PlayerRacketParameterRecord.
			return JsonUtility.FromJson<RacketData> (loadString);
		}
	}

	/// <summary>
	/// Returns string.Empty when the key is absent, which the null check in
	/// PlayerRacketParameterLoad depends on.
	/// </summary>
	public static string PlayerRacketParameterLoadPrefs () {
		return PlayerPrefs.GetString (PlayerRacketParameterSave, string.Empty);
	}

	/// <summary>
	/// After this, PlayerRacketParameterLoad returns null until new data is recorded.
	/// </summary>
	public static void PlayerRacketParameterDestroy () {
		PlayerPrefs.DeleteKey (PlayerRacketParameterSave);
	}

	//===============================================================
	// ステージ関連
	//===============================================================
	// クリアしたステージ(クリアした一番強い相手までのステージ数)
	public static int MaxClearStage {
		// A single stored number, kept apart from the per-stage StageClear records. Nothing here
		// keeps the two in step.
		get {
			// 取得
			return PlayerPrefs.GetInt (MaxClearStageSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (MaxClearStageSave, value);
		}
	}

	// ステージクリア記録(勝った回数)
	public static void StageClearRecord (int stageNumber, int value) {
		// Overwrites the value for one stage. Counting up is the caller's job: load, add, then
		// record.
		PlayerPrefs.SetInt (StageClearSave + stageNumber, value);
	}

	/// <summary>
	/// Returns 0 for a stage with no record.
	/// </summary>
	public static int StageClearLoad (int stageNumber) {
		return PlayerPrefs.GetInt (StageClearSave + stageNumber, 0);
	}


	//===============================================================
	// レベルセレクト関連
	//===============================================================
	// レベル毎のクリア記録
	public static void LevelSelectClearRecord (int level, int value) {
		// Per-level keys, so level 2 is stored under "LevelSelectClearSave2".
		PlayerPrefs.SetInt (LevelSelectClearSave + level, value);
	}

	/// <summary>
	/// Returns 0 for a level with no record.
	/// </summary>
	public static int LevelSelectClearLoad (int level) {
		return PlayerPrefs.GetInt (LevelSelectClearSave + level, 0);
	}


	//===============================================================
	// メダル関連
	//===============================================================
	// それぞれの色のメダルの枚数
	public static void MedalCountSaveRecord (int medalColor, int value) {
		// Key is MedalCountSave plus the colour index, so colour 1 is stored under
		// "MedalCountSave1".
		PlayerPrefs.SetInt (MedalCountSave + medalColor, value);
	}

	// それぞれの色のメダルの枚数
	public static int MedalCountSaveLoad (int medalColor) {
		// Returns 0 when no count was saved for the colour.
		return PlayerPrefs.GetInt (MedalCountSave + medalColor, 0);
	}

	// 色別のメダル枚数の一覧
	public static string MaxMedal {
		// Builds an underscore-separated string of the counts for medal colours 0, 1 and 2, in
		// that order.
		get {
			string csvString = string.Empty;
			// Only indices 0 to 2 are read. Counts saved under any other colour index are not
			// included.
			for (int loop = 0; loop < 3; loop++) {
				csvString += MedalCountSaveLoad (loop).ToString ();
				// The separator goes only between fields, so there is no trailing underscore:
				// counts 2, 0 and 5 give "2_0_5".
				if (loop < 3 - 1) {
					csvString += "_";
				}
			}

			// With no medals saved this is "0_0_0", since each unset count loads as 0.
			return csvString;
		}
	}


	//===============================================================
	// 対戦一時記録
	//===============================================================
	// 難易度
	public static int CPUBattleSelectDifficulty {
		// Although grouped as temporary battle records, these values are written to PlayerPrefs
		// and survive restarts until overwritten.
		get {
			// 取得
			return PlayerPrefs.GetInt (CPUBattleSelectDifficultySave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (CPUBattleSelectDifficultySave, value);
		}
	}

	// ポイント
	public static int CPUBattleSelectPoins {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (CPUBattleSelectPoinsSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (CPUBattleSelectPoinsSave, value);
		}
	}

	// 最終CP戦での敵
	public static int LastCPUBattleEnemy {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (LastCPUBattleEnemySave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (LastCPUBattleEnemySave, value);
		}
	}


	//===============================================================
	// お金関連
	//===============================================================
	// 所有パワージェムの数
	public static int CoinCount {
		// Stored as a plain int. The setter does not reject negative values, so any spending
		// checks belong to callers.
		get {
			// 取得
			return PlayerPrefs.GetInt (CoinCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (CoinCountSave, value);
		}
	}


	//===============================================================
	// ポイント関連
	//===============================================================
	// 所有ポイント数
	public static int PointCount {
		// Default 0. This balance is kept apart from CoinCount.
		get {
			// 取得
			return PlayerPrefs.GetInt (PointCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (PointCountSave, value);
		}
	}

	// ポイントから得られたコイン数
	public static int CoinsFromPoints {
		// Default 0. It is updated only through this setter, not by changes to PointCount.
		get {
			// 取得
			return PlayerPrefs.GetInt (CoinsFromPointsSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (CoinsFromPointsSave, value);
		}
	}

	//===============================================================
	// ライフ関連
	//===============================================================
	// ライフの数
	public static int LifeCount {
		// Defaults to 5 when unset, so a new save starts with five lives. The setter does not cap
		// the value.
		get {
			// 取得
			return PlayerPrefs.GetInt (LifeCountSave, 5);
		} set {
			// 保存
			PlayerPrefs.SetInt (LifeCountSave, value);
		}
	}

	// ライフ回復までのカウンタ
	public static float LifeCounter {
		// Float with default 0. It is stored and read as-is, with no timing logic here.
		get {
			// 取得
			return PlayerPrefs.GetFloat (LifeCounterSave, 0f);
		} set {
			// 保存
			PlayerPrefs.SetFloat (LifeCounterSave, value);
		}
	}

	// ライフ減少開始時間記録
	public static string LifeMoveTime {
		// Stored as a string with an empty default. Whatever format the writer uses must be parsed
		// by the reader.
		get {
			// 取得
			return PlayerPrefs.GetString (LifeMoveTimeSave, string.Empty);
		} set {
			// 保存
			PlayerPrefs.SetString (LifeMoveTimeSave, value);
		}
	}


	//===============================================================
	// Break記録
	//===============================================================
	// 全難易度合計
	public static int BreakBestScore {
		// The total is stored separately and is not derived from the Normal and Hard values.
		// Callers must keep them consistent.
		get {
			// 取得
			return PlayerPrefs.GetInt (BreakBestScoreSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (BreakBestScoreSave, value);
		}
	}

	// 難易度Normalのみ
	public static int BreakBestScoreNormal {
		// Nothing here compares a new score with the stored one, so any setter call, including a
		// lower score, replaces the best.
		get {
			// 取得
			return PlayerPrefs.GetInt (BreakBestScoreNormalSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (BreakBestScoreNormalSave, value);
		}
	}

	// 難易度Hardのみ
	public static int BreakBestScoreHard {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (BreakBestScoreHardSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (BreakBestScoreHardSave, value);
		}
	}


	//===============================================================
	// Spin記録
	//===============================================================
	// 全難易度合計
	public static int SpinBestScore {
		// Same layout as the Break scores: a stored total plus Normal and Hard values, each read
		// with default 0.
		get {
			// 取得
			return PlayerPrefs.GetInt (SpinBestScoreSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SpinBestScoreSave, value);
		}
	}

	// 難易度Normalのみ
	public static int SpinBestScoreNormal {
		// Overwritten unconditionally by the setter.
		get {
			// 取得
			return PlayerPrefs.GetInt (SpinBestScoreNormalSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SpinBestScoreNormalSave, value);
		}
	}

	// 難易度Hardのみ
	public static int SpinBestScoreHard {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (SpinBestScoreHardSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SpinBestScoreHardSave, value);
		}
	}


	//===============================================================
	// Stamina記録
	//===============================================================
	// 全難易度合計
	public static int StaminaBestScore {
		// Same layout as the other score groups; the total is not computed from its parts.
		get {
			// 取得
			return PlayerPrefs.GetInt (StaminaBestScoreSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (StaminaBestScoreSave, value);
		}
	}

	// 難易度Normalのみ
	public static int StaminaBestScoreNormal {
		// Overwritten unconditionally by the setter.
		get {
			// 取得
			return PlayerPrefs.GetInt (StaminaBestScoreNormalSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (StaminaBestScoreNormalSave, value);
		}
	}

	// 難易度Hardのみ
	public static int StaminaBestScoreHard {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (StaminaBestScoreHardSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (StaminaBestScoreHardSave, value);
		}
	}


	//===============================================================
	// Control記録
	//===============================================================
	// 全難易度合計
	public static int ControlBestScore {
		// Stored total, independent of the Normal and Hard entries below.
		get {
			// 取得
			return PlayerPrefs.GetInt (ControlBestScoreSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (ControlBestScoreSave, value);
		}
	}

	// 難易度Normalのみ
	public static int ControlBestScorNormale {
		// Reads and writes ControlBestScorNormaleSave, so its key text must match that constant.
		get {
			// 取得
			return PlayerPrefs.GetInt (ControlBestScorNormaleSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (ControlBestScorNormaleSave, value);
		}
	}

	// 難易度Hardのみ
	public static int ControlBestScoreHard {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (ControlBestScoreHardSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (ControlBestScoreHardSave, value);
		}
	}



	//===============================================================
	// 設定
	//===============================================================
	// BGMの音量
	public static int ConfigBGM {
		// Defaults to 1 when unset. The value is an int, so the setting has only whole-number
		// steps.
		get {
			// 取得
			return PlayerPrefs.GetInt (ConfigBGMSave, 1);
		} set {
			// 保存
			PlayerPrefs.SetInt (ConfigBGMSave, value);
		}
	}

	// SEの音量
	public static int ConfigSE {
		// Defaults to 1 when unset, like ConfigBGM.
		get {
			// 取得
			return PlayerPrefs.GetInt (ConfigSESave, 1);
		} set {
			// 保存
			PlayerPrefs.SetInt (ConfigSESave, value);
		}
	}

	// 言語の設定
	public static int LanguageKey {
		// Returns -1 until a language has been stored.
		get {
			// 取得
			return PlayerPrefs.GetInt (LanguageKeySave, -1);
		} set {
			// 保存
			PlayerPrefs.SetInt (LanguageKeySave, value);
		}
	}

	// 通知1のおやくそく
	public static int Notification1 {
		// Both notification settings default to 1 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (Notification1Save, 1);
		} set {
			// 保存
			PlayerPrefs.SetInt (Notification1Save, value);
		}
	}

	// 通知2のおやくそく
	public static int Notification2 {
		// Default 1 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (Notification2Save, 1);
		} set {
			// 保存
			PlayerPrefs.SetInt (Notification2Save, value);
		}
	}


	//===============================================================
	// アプリ成果報酬
	//===============================================================
	// プレイ時間
	public static float AllPlayTime {
		// Float with default 0. Adding elapsed time is the caller's job: read, add, then assign.
		get {
			// 取得
			return PlayerPrefs.GetFloat (AllPlayTimeSave, 0f);
		} set {
			// 保存
			PlayerPrefs.SetFloat (AllPlayTimeSave, value);
		}
	}


	//===============================================================
	// 初プレイ記録
	//===============================================================
	// ワールドツアー
	public static int FirstWorldTour {
		// Each first-play flag reads 0 until set, and the setter takes any int.
		get {
			// 取得
			return PlayerPrefs.GetInt (FirstWorldTourSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (FirstWorldTourSave, value);
		}
	}

	// 特訓
	public static int FirstTraining {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (FirstTrainingSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (FirstTrainingSave, value);
		}
	}

	// ステージ選択
	public static int FirstStageSelect {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (FirstStageSelectSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (FirstStageSelectSave, value);
		}
	}

	// フリー対戦
	public static int FirstFreeBattle {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (FirstFreeBattleSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (FirstFreeBattleSave, value);
		}
	}



	//===============================================================
	// プレイ回数記録用
	//===============================================================
	// ランキング
	public static int RankingPlayCount {
		// Play counters default to 0. Incrementing means reading, adding one and assigning back.
		get {
			// 取得
			return PlayerPrefs.GetInt (RankingPlayCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (RankingPlayCountSave, value);
		}
	}

	// 特訓
	public static int TrainingPlayCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (TrainingPlayCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (TrainingPlayCountSave, value);
		}
	}

	// チャレンジ
	public static int ChallengePlayCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (ChallengePlayCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (ChallengePlayCountSave, value);
		}
	}

	// ステージ選択
	public static int StagePlayCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (StagePlayCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (StagePlayCountSave, value);
		}
	}

	// オフライン対戦
	public static int OffLineBattleCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (OffLineBattleCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (OffLineBattleCountSave, value);
		}
	}

	// ログイン回数
	public static int LogInCount {
		// Default 0 when unset. This value is kept apart from TotalLogin.
		get {
			// 取得
			return PlayerPrefs.GetInt (LogInCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (LogInCountSave, value);
		}
	}

	// ガチャ回数
	public static int GachaPlayCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (GachaPlayCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (GachaPlayCountSave, value);
		}
	}

	// ライフ加算用ビデオ広告の視聴回数
	public static int VideoLifeCount {
		// Unlike the other counters, this one reads 1 rather than 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (VideoLifeCountSave, 1);
		} set {
			// 保存
			PlayerPrefs.SetInt (VideoLifeCountSave, value);
		}
	}


	//===============================================================
	// チュートリアル関連
	//===============================================================
	// チュートリアルをプレイしたか
	public static int TutorialPlay {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (TutorialPlaySave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (TutorialPlaySave, value);
		}
	}

	// チュートリアルを何番までプレイしたのか
	public static int TutorialPlayNumber {
		// Reads -2 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (TutorialPlayNumberSave, -2);
		} set {
			// 保存
			PlayerPrefs.SetInt (TutorialPlayNumberSave, value);
		}
	}

	// ワールドツアーで動けるかどうか
	public static int WorldTourMove {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (WorldTourMoveSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (WorldTourMoveSave, value);
		}
	}

	// チュートリアルで使用をお願いするラケット
	public static int UseRacket {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (UseRacketSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (UseRacketSave, value);
		}
	}


	// 国選択
	public static int CountrySelect {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (CountrySelectSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (CountrySelectSave, value);
		}
	}

	// プレイヤー名　のために作った国確認記録
	public static int CountrySelectCheck {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (CountrySelectCheckSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (CountrySelectCheckSave, value);
		}
	}

	// ユーザー名
	public static string UserName {
		// The "Player" default applies only while the key is absent. Saving an empty string stores
		// it, and the getter then returns that instead of "Player".
		get {
			// 取得
			return PlayerPrefs.GetString (UserNameSave, "Player");
		} set {
			// 保存
			PlayerPrefs.SetString (UserNameSave, value);
		}
	}

	/// <summary>
	/// Default 0 when unset.
	/// </summary>
	public static float RacketGripPosX {
		// Float accessors. Deleting the key returns the getter to its default.
		get {
			// 取得
			return PlayerPrefs.GetFloat (RacketGripPosXSave, 0f);
		} set {
			// 保存
			PlayerPrefs.SetFloat (RacketGripPosXSave, value);
		}
	}

	/// <summary>
	/// Defaults to 0.09 rather than 0 when unset.
	/// </summary>
	public static float RacketGripPosY {
		get {
			// 取得
			return PlayerPrefs.GetFloat (RacketGripPosYSave, 0.09f);
		} set {
			// 保存
			PlayerPrefs.SetFloat (RacketGripPosYSave, value);
		}
	}

	// キー・ネット上のユーザーデータをロードが成功したか
	public static int UserDataSet {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (UserDataSetSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (UserDataSetSave, value);
		}
	}



	//===============================================================
	// 対戦した記録の集計
	//===============================================================
	// 難易度Normal以上で真剣に対戦したもののみ記録
	// ワールドツアー
	public static int WorldTourBattleCountRecord {
		// The "Normal or above" rule in the comment above is not checked here. The setter stores
		// whatever count it is given.
		get {
			// 取得
			return PlayerPrefs.GetInt (WorldTourBattleCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (WorldTourBattleCountRecordSave, value);
		}
	}

	// ステージ選択
	public static int StageBattleCountRecord {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (StageBattleCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (StageBattleCountRecordSave, value);
		}
	}

	// チャレンジ
	public static int GimmickBattleCountRecord {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (GimmickBattleCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (GimmickBattleCountRecordSave, value);
		}
	}

	// 特訓
	public static int TrainingBattleCountRecord {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (TrainingBattleCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (TrainingBattleCountRecordSave, value);
		}
	}

	// フリー対戦
	public static int FreeBattleCountRecord {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (FreeBattleCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (FreeBattleCountRecordSave, value);
		}
	}



	//===============================================================
	// 対戦の勝った回数の集計
	//===============================================================
	// 難易度Normal以上で真剣に対戦したもののみ記録
	// ワールドツアー
	public static int WorldTourWinCountRecord {
		// Win counts are stored apart from the battle counts. Nothing here keeps a win count at or
		// below its battle count.
		get {
			// 取得
			return PlayerPrefs.GetInt (WorldTourWinCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (WorldTourWinCountRecordSave, value);
		}
	}

	// ステージ選択
	public static int StageWinCountRecord {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (StageWinCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (StageWinCountRecordSave, value);
		}
	}

	// チャレンジ
	public static int GimmickWinCountRecord {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (GimmickWinCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (GimmickWinCountRecordSave, value);
		}
	}

	// 特訓
	public static int TrainingWinCountRecord {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (TrainingWinCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (TrainingWinCountRecordSave, value);
		}
	}

	// フリー対戦
	public static int FreeWinCountRecord {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (FreeWinCountRecordSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (FreeWinCountRecordSave, value);
		}
	}


	//===============================================================
	// スピン記録
	//===============================================================
	// ドライブ
	public static int SpinDriveCount {
		// Each spin kind reads 0 until first written.
		get {
			// 取得
			return PlayerPrefs.GetInt (SpinDriveCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SpinDriveCountSave, value);
		}
	}

	// カット
	public static int SpinCutCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (SpinCutCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SpinCutCountSave, value);
		}
	}

	// 右サイドスピン
	public static int SpinCurveRightCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (SpinCurveRightCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SpinCurveRightCountSave, value);
		}
	}

	// 左サイドスピン
	public static int SpinCurveLeftCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (SpinCurveLeftCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SpinCurveLeftCountSave, value);
		}
	}
	//===============================================================
	// 打球記録
	//===============================================================
	// アウト打球
	public static int OutHitCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (OutHitCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (OutHitCountSave, value);
		}
	}

	// クロス打球
	public static int CrossHitCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (CrossHitCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (CrossHitCountSave, value);
		}
	}

	//===============================================================
	// サーブ記録
	//===============================================================
	// サーブ回数
	public static int ServeCount {
		// Starts at 0, so a ratio such as aces per serve would divide by zero on a fresh save.
		get {
			// 取得
			return PlayerPrefs.GetInt (ServeCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (ServeCountSave, value);
		}
	}

	// サービスエース回数
	public static int ServiceAceCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (ServiceAceCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (ServiceAceCountSave, value);
		}
	}

	// サーブリターン回数
	public static int ServeReturnCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (ServeReturnCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (ServeReturnCountSave, value);
		}
	}

	// サーブリターンエース回数
	public static int ServeReturnAceCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (ServeReturnAceCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (ServeReturnAceCountSave, value);
		}
	}

	//===============================================================
	// ラリー記録
	//===============================================================
	// ラリー連続達成数の回数
	public static int RallyAverageNumber {
		// Int count with default 0, stored apart from the indexed float averages below.
		get {
			// 取得
			return PlayerPrefs.GetInt (RallyAverageNumberSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (RallyAverageNumberSave, value);
		}
	}

	// 平均ラリー回数
	public static void RallyAverageRecord (int saveNumber, float value) {
		// A float per index, so saveNumber 0 with 12.5 stores 12.5 under "RallyAverageSave0".
		PlayerPrefs.SetFloat (RallyAverageSave + saveNumber, value);
	}

	/// <summary>
	/// Returns 0 for an index with no record.
	/// </summary>
	public static float RallyAverageLoad (int saveNumber) {
		return PlayerPrefs.GetFloat (RallyAverageSave + saveNumber, 0f);
	}


	//===============================================================
	// アプリレート関連
	//===============================================================
	//===============================================================
	//  アプリレート
	//===============================================================
	public static int AppRateFlg {
		get {
			// GetInt without a default returns 0 when unset, the same as the explicit 0 defaults
			// elsewhere.
			return PlayerPrefs.GetInt (SaveData.AppRateFlgSave);
		} set {
			PlayerPrefs.SetInt (SaveData.AppRateFlgSave, value);
		}
	}
	
	
	// アプリレートの表示回数
	public static int AppRateCount {
		// No default is passed, so an unset count reads 0.
		get {
			// 取得
			return PlayerPrefs.GetInt (AppRateCountSave);
		} set {
			// 保存
			PlayerPrefs.SetInt (AppRateCountSave, value);
		}
	}
	
	
	// 初回アプリレート記録
	public static int FirstAppRateFlg {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (FirstAppRateFlgSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (FirstAppRateFlgSave, value);
		}
	}
	

	// 再アプリレート記録
	public static int SecondAppRateFlg {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (SecondAppRateFlgSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SecondAppRateFlgSave, value);
		}
	}
	
	
	// 再アプリレートの表示回数
	public static int SecondAppRateCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (SecondAppRateCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (SecondAppRateCountSave, value);
		}
	}
	
	
	// タイトルアプリレートの表示回数
	public static int TitleAppRateCount {
		// Default 0 when unset.
		get {
			// 取得
			return PlayerPrefs.GetInt (TitleAppRateCountSave, 0);
		} set {
			// 保存
			PlayerPrefs.SetInt (TitleAppRateCountSave, value);
		}
	}


	//===============================================================
	// ログインボーナス
	//===============================================================
	// デイリーボーナスをもらったか
	public static int LoginBonusGetCheck {
		get {
			// Default 0 when unset.
			return PlayerPrefs.GetInt (LoginBonusGetCheckSave, 0);
		} set {
			PlayerPrefs.SetInt (LoginBonusGetCheckSave, value);
		}
	}
	
	// 最後に日付が変わったログインをした時の年月日
	public static string LoginBonusGetDate {
		get {
			// No default is passed, so an unset key returns PlayerPrefs' default string. The
			// stored text is not parsed here.
			return PlayerPrefs.GetString (LoginBonusGetDateSave);
		} set {
			PlayerPrefs.SetString (LoginBonusGetDateSave, value);
		}
	}
	
	// 連続記録
	public static int ContinuousLogin {
		// No default is passed, so an unset key reads 0.
		get {
			// 取得
			return PlayerPrefs.GetInt (ContinuousLoginSave);
		} set {
			// 保存
			PlayerPrefs.SetInt (ContinuousLoginSave, value);
		}
	}
	
	// 合計記録
	public static int TotalLogin {
		get {
			// Stored separately from ContinuousLogin. Neither setter updates the other.
			return PlayerPrefs.GetInt (TotalLoginSave);
		} set {
			PlayerPrefs.SetInt (TotalLoginSave, value);
		}
	}
	
	// 最初に動かしただけでログインになっていないか
	public static int FirstLoginAction {
		get {
			// No default is passed, so an unset key reads 0.
			return PlayerPrefs.GetInt (FirstLoginActionSave);
		} set {
			PlayerPrefs.SetInt (FirstLoginActionSave, value);
		}
	}
	
	// ログインはしているがリワードが与えられる時間になっていないか
	public static int ContinuousLoginSub {
		get {
			// No default is passed, so an unset key reads 0.
			return PlayerPrefs.GetInt (ContinuousLoginSubSave);
		} set {
			PlayerPrefs.SetInt (ContinuousLoginSubSave, value);
		}
	}
}
