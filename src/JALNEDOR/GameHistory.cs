/*
 * Static helpers that post game and spending events to the server's history endpoints. Each method
 * builds a JsonController for Url.GameHistory with its own method name, passes the optional
 * success and failure callbacks, and sends a flat array of alternating field names and values.
 * Every request carries generate_id from SaveData, a debug value of 1 or 0 from
 * GameControllerBase.IsDebug, the free sub_int and sub_string slots and Application.version.
 * Callers supply only the event-specific values. The controller instance is not stored, so callers
 * learn the outcome only through the callbacks.
 */
namespace JALNEDOR {

  /// <summary>
  /// ゲームの履歴テーブルを管理するするクラス
  /// </summary>
  public class GameHistory {

    /// <summary>
    /// 通常対戦結果保存
    /// </summary>
    public static void InsertGameNormal(int enemy_id, int player_id, string set_point, int result, int play_time, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // The object array must stay in name/value pairs, because one missing or extra item shifts
      // every later pair. sub_int and sub_string come before success and failure, so a caller who
      // only wants callbacks has to use named arguments.
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertGameNormal"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,
          "enemy_id", enemy_id,
          "player_id", player_id,
          "set_point", set_point,
          "result", result, 
          "play_time", play_time, 
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }


    /// <summary>
    /// チャレンジ対戦結果保存
    /// </summary>
    public static void InsertGameChallenge(int gimmick_number, int gimmick_level, int player_id, string set_point, int result, int play_time, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // A challenge record is identified by gimmick_number and gimmick_level instead of an
      // enemy_id. Otherwise it carries the same score fields as a normal match.
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertGameChallenge"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,
          "gimmick_number", gimmick_number,
          "gimmick_level", gimmick_level,
          "player_id", player_id,
          "set_point", set_point,
          "result", result, 
          "play_time", play_time,
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }


    /// <summary>
    /// ミニトレーニング結果保存
    /// </summary>
    public static void InsertGameTraining(int training_id, int player_id, int score, int result, int play_time, int power, int spin, int control, int stamina, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // Training sends a numeric score instead of a set_point string, plus the four stat values
      // power, spin, control and stamina in that key order.
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertGameTraining"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,
          "training_id", training_id,
          "player_id", player_id,
          "score", score,
          "result", result,
          "play_time", play_time,
          "power", power,
          "spin", spin,
          "control", control,
          "stamina", stamina,
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }


    /// <summary>
    /// ステージ対戦結果保存
    /// </summary>
    public static void InsertGameStage(int stage_number, int continue_count, int player_id, string set_point, int result, int play_time, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // Identical to the normal match record except for stage_number and continue_count, which
      // take the place of enemy_id.
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertGameStage"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,
          "stage_number", stage_number,
          "continue_count", continue_count,
          "player_id", player_id,
          "set_point", set_point,
          "result", result, 
          "play_time", play_time,
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }


    /// <summary>
    /// フリー対戦結果保存
    /// </summary>
    public static void InsertGameFree(int enemy_id, int player_id, string set_point, int result, int play_time, int difficult, int set_num, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // Adds the difficulty and the number of sets to the normal match fields. Note the server key
      // is "difficult".
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertGameFree"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,         
          "enemy_id", enemy_id,
          "player_id", player_id,
          "set_point", set_point,
          "result", result,
          "play_time", play_time,
          "difficult", difficult,
          "set_num", set_num,
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }


    /// <summary>
    /// オフライン対戦結果保存
    /// </summary>
    public static void InsertGameOffLine(int player1, int player2, string set_point, int result, int play_time, int battle_count, int set_num, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // The parameters player1 and player2 are sent under the keys "player_1" and "player_2".
      // Renaming a parameter does not change the key, but editing a key string does.
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertGameOffLine"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,         
          "player_1", player1, 
          "player_2", player2, 
          "set_point", set_point,
          "result", result, 
          "play_time", play_time, 
          "battle_count", battle_count, 
          "set_num", set_num, 
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }


    /// <summary>
    /// コイン使用時履歴保存
    /// </summary>
    public static void InsertDiamondUse(string type_name, int type_id, int use_num, int rest_num, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // Records a spend: use_num is the amount spent and rest_num the balance left. type_name and
      // type_id say what it was spent on.
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertDiamondUse"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,          
          "type_name", type_name, 
          "type_id", type_id,
          "use_num", use_num, 
          "rest_num", rest_num,
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }


    /// <summary>
    /// ガチャ使用時履歴保存
    /// </summary>
    public static void InsertGacha(int racket_id, int racket_level, int gacha_count, int rest_num, string scene_name, string language, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // Besides the result of the draw, the gacha record carries the scene name and language
      // supplied by the caller.
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertGacha"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,          
          "racket_id", racket_id, 
          "racket_level", racket_level,
          "gacha_count", gacha_count, 
          "rest_num", rest_num,
          "scene_name", scene_name,
          "language", language,
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }

    /// <summary>
    /// 動画視聴履歴保存
    /// </summary>
    public static void InsertVideo(string type_name, int type_id, int get_type, int get_num, int play_level = 0, int play_count = 0, int sub_int = 0, string sub_string = "", System.Action<JALNEDOR.Json.JsonBase> success = null, System.Action failure = null) {
      // play_level and play_count default to 0, so callers outside a play session can leave them
      // out.
      new JALNEDOR.Json.JsonController<JALNEDOR.Json.JsonBase>(JALNEDOR.Url.GameHistory("InsertVideo"), 
        success, failure,
        new object[] {
          "generate_id", SaveData.GenerateId,          
          "type_name", type_name, 
          "type_id", type_id, 
          "get_type", get_type, 
          "get_num", get_num, 
          "play_level", play_level, 
          "play_count", play_count, 
          "debug", GameControllerBase.IsDebug ? 1 : 0,
          "sub_int", sub_int,
          "sub_string", sub_string,
          "app_ver", UnityEngine.Application.version
          });
    }

    /// <summary>
    /// These five titles run in the same order as VideoType. The enum starts at 1 and the array at
    /// 0, so looking up a title by value needs value - 1. For example, LifeRepair (3) maps to index
    /// 2.
    /// </summary>
    public static string[] VideoTitleArray = {
      "コイン出現",
      "ログインボーナス再度",
      "ライフ回復",
      "リザルトボーナス",
      "コンティニューボーナス"
    };

    /// <summary>
    /// The explicit values start at 1, which keeps 0 out of the valid video types.
    /// </summary>
    public enum VideoType {
      CoinAppear = 1,
      LoginBonusAgain = 2,
      LifeRepair = 3,
      ResultBonusCoin = 4,
      ContinueBonus = 5
    }

  }
}
