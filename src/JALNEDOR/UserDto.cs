namespace JALNEDOR
{
    /// <summary>
    /// A user row of the server.
    /// </summary>
    [System.Serializable]
    public class UserDto
    {
        public int id;
        public string generateId;
    }
}
