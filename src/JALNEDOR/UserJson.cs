/*
 * Serializable JsonBase subclass carrying one UserDto in its user field.
 */
using JALNEDOR.Json;

namespace JALNEDOR
{
    [System.Serializable]
    public class UserJson : JsonBase
    {
        public UserDto user;
    }
}
