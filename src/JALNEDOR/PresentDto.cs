using System;
using System.Globalization;

namespace JALNEDOR
{
    /// <summary>
    /// A present: count of item itemId (1 coins, 2 points), open from start.
    /// </summary>
    [Serializable]
    public class PresentDto
    {
        public int id;
        public int itemId;
        public int count;
        public string description;
        public string start;

        public DateTime Start
        {
            get
            {
                DateTime value;
                DateTime.TryParse(start, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
                return value;
            }
        }
    }
}
