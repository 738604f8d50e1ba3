using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// The settings rows the server tunes the game with.
    /// </summary>
    public class General
    {
        public void GetGeneralList(Action<GeneralJson> success, Action failure)
        {
            new JsonController<GeneralJson>(Url.General("GetGeneralList"), success, failure, new object[0]);
        }
    }
}
