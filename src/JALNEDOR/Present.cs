/*
 * Sends present requests to the server: each method constructs a JsonController for one
 * Url.Present endpoint, passing the callbacks and a flat array that alternates parameter names and
 * values, and keeps no reference to it.
 */
using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// The player's presents on the server.
    /// </summary>
    public class Present
    {
        public void LoadPresentList(string generateId, Action<PresentJson> success, Action failure = null)
        {
            new JsonController<PresentJson>(Url.Present("GetPresentList"), success, failure, new object[] { "generate_id", generateId });
        }

        public void LoadPresentHistoryList(string generateId, Action<PresentJson> success, Action failure = null)
        {
            new JsonController<PresentJson>(Url.Present("GetPresentHistoryList"), success, failure, new object[] { "generate_id", generateId });
        }

        /// <summary>
        /// Marks the presents as received.
        /// </summary>
        public void GetPresent(string generateId, int[] ids, Action<JsonBase> success, Action failure)
        {
            // The ids go as one comma-joined string, so {3, 7} is sent as "3,7"; a null array
            // throws in string.Join before any request is built.
            new JsonController<JsonBase>(Url.Present("GetPresent"), success, failure, new object[] { "generate_id", generateId, "ids", string.Join(",", ids) });
        }
    }
}
