/*
 * Defines a plain user record and a JSON response type that carries an integer result. Send posts
 * the local save statistics to the TableTennis3DUser "Send4" endpoint. It builds a flat name/value
 * parameter array from SaveData and hands it, with the callbacks, to a JsonController, which it
 * returns to the caller.
 */
using System;
using JALNEDOR.Json;
using UnityEngine;

namespace JALNEDOR.TableTennis3DUser
{
    public class TableTennis3DUser
    {
        public string generate_id;
        public int money;
        public string achieve_all;

        public TableTennis3DUser(string generate_id, int money, string achieve_all)
        {
            this.generate_id = generate_id;
            this.money = money;
            this.achieve_all = achieve_all;
        }
    }

    [System.Serializable]
    public class TableTennis3DUserJson : JsonBase
    {
        public int result;
        public TableTennis3DUserJson(int result)
        {
            this.result = result;
        }
    }

    public static class TableTennis3DUserManager
    {
        public static JsonController<TableTennis3DUserJson> Send(Action<TableTennis3DUserJson> success = null, Action failure = null)
        {
            // The array alternates key and value. Play time is cast to int, dropping any fraction,
            // and the debug flag is sent as 1 or 0.
            var param = new object[] {
                "generate_id", SaveData.GenerateId,
            "play_time", (int)SaveData.AllPlayTime,
            "ranking_count", SaveData.RankingPlayCount,
            "training_count", SaveData.TrainingPlayCount,
            "racket", SaveData.UseRacket,
            "login_count", SaveData.LogInCount,
            "coin", SaveData.CoinCount,
            "tutorial", SaveData.TutorialPlayNumber,
            "stage_max", SaveData.MaxClearStage,
            "medal", SaveData.MaxMedal,
            "debug", GameControllerBase.IsDebug ? 1 : 0
            };
            // The base URL falls back to the default environment when the TableTennis3DUser one is
            // empty.
            return new JsonController<TableTennis3DUserJson>(Url.TableTennis3DUser("Send4"), success, failure, param);
        }
    }
}
