using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// Tells the server where a user came from.
    /// </summary>
    public class Referrer
    {
        public void SendReferrerTypeUser(string generateId)
        {
            new JsonController<JsonBase>(Url.Referrer("SendReferrerTypeUser"), null, null, new object[] { "generate_id", generateId });
        }
    }
}
