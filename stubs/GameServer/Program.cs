// Stand-in for the game's server, run on its own: listens on the _default address of src/Resources/Url.json until stopped.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : "src/Resources/Url.json";
            JsonElement android = JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("_default").GetProperty("_android");
            string url = android.GetProperty(android.GetProperty("_testMode").GetBoolean() ? "_testing" : "_production").GetString();
            using (Server.Start(url))
            {
                Console.WriteLine("Game server stand-in on " + url + " (Ctrl+C stops it)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
