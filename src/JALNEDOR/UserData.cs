/*
 * Declares a user row DTO and the login response type. Two login methods send the saved generated
 * id and coin count to the UserData "Login" or "LoginGetSend" endpoint. Both build the same
 * parameters and differ only in the action name. Neither returns its JsonController.
 */
using System;
using UnityEngine;
using JALNEDOR.Json;

namespace JALNEDOR
{
    [System.Serializable]
    public class UserDataDto
    {
        public UserDataDto() { }
        public int id { get; set; }
        public string generate_id { get; set; }
        public DateTime insert_datetime { get; set; }
        public DateTime insert_date { get; set; }
        public DateTime update_datetime { get; set; }
        public DateTime update_date { get; set; }
        public DateTime login_bonus_get_time { get; set; }
    }

    [System.Serializable]
    public class UserDataJson : JsonBase
    {
        /// <summary>
        /// Holds a UserDto, not the UserDataDto defined above.
        /// </summary>
        public UserDto user;

        /// <summary>
        /// Overwrites the user's id with 0, so any id passed in is lost. A null user throws a
        /// NullReferenceException here.
        /// </summary>
        public UserDataJson(UserDto user)
        {
            this.user = user;
            this.user.id = 0;
        }
    }

    public class UserDataManager
    {
        public UserDataManager() { }

        public static void Login(Action<UserDataJson> success = null, Action failure = null)
        {
            // The coin count is sent under the key "diamond".
            var param = new object[4] {
                "generate_id", SaveData.GenerateId,
                "diamond", SaveData.CoinCount
            };
            new JsonController<UserDataJson>(Url.UserData("Login"), success, failure, param);
        }

        public static void LoginGetSend(Action<UserDataJson> success = null, Action failure = null)
        {
            var param = new object[4] {
                "generate_id", SaveData.GenerateId,
                "diamond", SaveData.CoinCount
            };
            new JsonController<UserDataJson>(Url.UserData("LoginGetSend"), success, failure, param);
        }
    }
}
