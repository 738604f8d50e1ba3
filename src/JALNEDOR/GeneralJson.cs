/*
 * Serializable JsonBase subclass whose generalList field holds a list of GeneralDto records.
 */
using System.Collections.Generic;
using JALNEDOR.Json;

namespace JALNEDOR
{
    [System.Serializable]
    public class GeneralJson : JsonBase
    {
        public List<GeneralDto> generalList;
    }
}
