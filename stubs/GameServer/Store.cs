// Stand-in for the game server's database: everything kept in memory so tests can read and change it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
    public class User
    {
        public int id;
        public string generateId;
        public int diamond;
    }

    /// <summary>A row of /General/: what each field means is read by the game's GeneralController.</summary>
    public class GeneralRow
    {
        public int id;
        public int int1;
        public int int2;
        public int int3;
        public int int4;
        public string string1 = "";
        public string string2 = "";
        public string string3 = "";
        public string string4 = "";
    }

    public class Present
    {
        public int id;
        public string generateId;
        public int itemId;
        public int count;
        public string description;
        public string start;
        public bool received;
    }

    public class Post
    {
        public string Path;
        public Dictionary<string, string> Form;
    }

    public class Store
    {
        public List<User> Users = new List<User>();

        /// <summary>Rows 1..11 with the values the game uses before the server has sent any (ServerSave defaults).</summary>
        public List<GeneralRow> Settings = new List<GeneralRow>
        {
            new GeneralRow { id = 1 },
            new GeneralRow { id = 2, int2 = 3 },
            new GeneralRow { id = 3 },
            new GeneralRow { id = 4 },
            new GeneralRow { id = 5, int1 = 3, int2 = 1 },
            new GeneralRow { id = 6, int1 = 5, int2 = 1200 },
            new GeneralRow { id = 7, int1 = 50, int2 = 50 },
            new GeneralRow { id = 8, string1 = "ステージ", string2 = "Stage", string3 = "ワールドツアー", string4 = "WorldTour" },
            new GeneralRow { id = 9, int2 = 50, int3 = 20 },
            new GeneralRow { id = 10, int1 = 50, int2 = 20 },
            new GeneralRow { id = 11, int1 = 20, int2 = 1, int3 = 20 },
        };

        public List<Present> Presents = new List<Present>();

        /// <summary>Every request received, in order (histories, feedback, referrers, ...).</summary>
        public List<Post> Posts = new List<Post>();

        public GeneralRow Setting(int id) => Settings.Find(row => row.id == id);

        public Present AddPresent(string generateId, int itemId, int count, string description)
        {
            var present = new Present { id = Presents.Count + 1, generateId = generateId, itemId = itemId, count = count, description = description, start = Now };
            Presents.Add(present);
            return present;
        }

        public static string Now => DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
