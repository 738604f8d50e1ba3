/*
 * Posts the saved generated id, system language, app version and device model to the TakeOverUser
 * "InsertTakeOverUser" endpoint.
 */
using System;
using JALNEDOR.Json;
using UnityEngine;

namespace JALNEDOR
{
    public class TakeOverUser
    {
        public TakeOverUser()
        {
        }

        public static void InsertTakeOverUser(Action<JsonBase> success = null, Action failure = null)
        {
            // Eight slots hold four key/value pairs; the language is stored as its enum value.
            var param = new object[8] {
                "generate_id", SaveData.GenerateId,
            "language", Application.systemLanguage,
            "appVer", Application.version,
            "model",SystemInfo.deviceModel
            };

            new JsonController<JsonBase>(Url.TakeOverUser("InsertTakeOverUser"), success, failure, param);
        }
    }
}
