namespace JALNEDOR.Json
{
    /// <summary>
    /// What every server reply carries.
    /// </summary>
    [System.Serializable]
    public class JsonBase
    {
        /// <summary>
        /// The server's time, "yyyy/MM/dd HH:mm:ss".
        /// </summary>
        public string serverDateTime;
    }
}
