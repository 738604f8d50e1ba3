using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// The player's account on the game's server.
    /// </summary>
    public class User
    {
        /// <summary>
        /// The server's id for this device, kept under the same key as SaveData.GenerateId.
        /// </summary>
        public string GenerateId
        {
            get { return SaveData.GenerateId; }
            set { SaveData.GenerateId = value; }
        }

        /// <summary>
        /// The server's user number, known after Register or Login has answered.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Asks the server for a new id and keeps it.
        /// </summary>
        public void Register(Action<UserJson> success, Action failure)
        {
            new JsonController<UserJson>(Url.User("Register"), json =>
            {
                if (json.user != null && !string.IsNullOrEmpty(json.user.generateId))
                {
                    GenerateId = json.user.generateId;
                    Id = json.user.id;
                }
                if (success != null)
                {
                    success(json);
                }
            }, failure, new object[0]);
        }

        public void Login(Action<UserJson> success, Action failure)
        {
            new JsonController<UserJson>(Url.User("Login"), json =>
            {
                if (json.user != null)
                {
                    Id = json.user.id;
                }
                if (success != null)
                {
                    success(json);
                }
            }, failure, new object[] { "generate_id", GenerateId });
        }
    }
}
