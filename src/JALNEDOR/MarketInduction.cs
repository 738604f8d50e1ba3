/*
 * Keeps one link button's settings in static properties that only DataSet can write; each call
 * replaces all five values together, and before the first call the strings are null and the ints
 * zero.
 */
namespace JALNEDOR
{
    /// <summary>
    /// The server's button that leads to an outside site (settings row 1).
    /// </summary>
    public static class MarketInduction
    {
        public static string TitleJP { get; private set; }
        public static string LinkUrl { get; private set; }
        public static string TitleEN { get; private set; }
        public static int Use { get; private set; }
        public static int Number { get; private set; }

        public static void DataSet(string titleJP, string linkUrl, string titleEN, int use, int number)
        {
            TitleJP = titleJP;
            LinkUrl = linkUrl;
            TitleEN = titleEN;
            Use = use;
            Number = number;
        }
    }
}
