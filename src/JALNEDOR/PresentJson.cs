/*
 * Serializable JsonBase subclass that Present's two list loads return, holding PresentDto records
 * in presentList.
 */
using System.Collections.Generic;
using JALNEDOR.Json;

namespace JALNEDOR
{
    [System.Serializable]
    public class PresentJson : JsonBase
    {
        public List<PresentDto> presentList;
    }
}
