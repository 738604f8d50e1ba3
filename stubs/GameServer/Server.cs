// Stand-in for the game's server: answers the game's form posts (POST <base>/<Section>/<action>) with the JSON it reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        public static Store Data { get; private set; } = new Store();

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };

        private readonly HttpListener listener = new HttpListener();

        /// <summary>Starts a server with fresh data on baseUrl (e.g. http://127.0.0.1:5080).</summary>
        public static Server Start(string baseUrl)
        {
            Data = new Store();
            var server = new Server();
            server.listener.Prefixes.Add(baseUrl.TrimEnd('/') + "/");
            server.listener.Start();
            Task.Run(server.Serve);
            return server;
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var fields = HttpUtility.ParseQueryString(body);
            var form = fields.AllKeys.Where(key => key != null).ToDictionary(key => key, key => fields[key]);
            string path = context.Request.Url.AbsolutePath;
            Console.WriteLine(context.Request.HttpMethod + " " + path + " " + string.Join("&", form.Select(field => field.Key + "=" + field.Value)));

            object reply;
            lock (Data)
            {
                Data.Posts.Add(new Post { Path = path, Form = form });
                reply = Answer(path, form);
            }
            context.Response.StatusCode = reply == null ? 404 : 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            byte[] bytes = Encoding.UTF8.GetBytes(reply == null ? "{}" : JsonSerializer.Serialize(reply, JsonOptions));
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }

        /// <summary>The reply for a request, or null for 404.</summary>
        private static object Answer(string path, Dictionary<string, string> form)
        {
            string[] parts = path.Trim('/').Split('/');
            if (parts.Length != 2)
            {
                return null;
            }
            string section = parts[0];
            string action = parts[1];
            string generateId = form.GetValueOrDefault("generate_id");
            User user = Data.Users.Find(u => u.generateId == generateId);
            var done = new { serverDateTime = Store.Now };

            switch (section)
            {
                case "User" when action == "Register":
                    user = new User { id = Data.Users.Count + 1, generateId = Guid.NewGuid().ToString() };
                    Data.Users.Add(user);
                    return UserReply(user);
                case "User" when action == "Login":
                    return user == null ? null : UserReply(user);
                case "UserData" when action == "Login" || action == "LoginGetSend":
                    if (user == null)
                    {
                        return null;
                    }
                    int.TryParse(form.GetValueOrDefault("diamond"), out user.diamond);
                    return UserReply(user);
                case "General":
                    return new { serverDateTime = Store.Now, generalList = Data.Settings };
                case "Present" when action.Contains("History"):
                    return PresentList(generateId, true);
                case "Present" when action.Contains("List"):
                    return PresentList(generateId, false);
                case "Present":
                    var ids = form.Where(field => field.Key.StartsWith("id")).SelectMany(field => field.Value.Split(',')).ToList();
                    foreach (Present present in Data.Presents.Where(p => p.generateId == generateId && ids.Contains(p.id.ToString())))
                    {
                        present.received = true;
                    }
                    return done;
                case "Referrer":
                case "FeedBack":
                case "GameHistory" when action.StartsWith("Insert"):
                case "TakeOverUser" when action == "InsertTakeOverUser":
                    return done;
                case "TableTennis3DUser" when action == "Send4":
                    return new { serverDateTime = Store.Now, result = 1 };
            }
            return null;
        }

        private static object UserReply(User user)
        {
            return new { serverDateTime = Store.Now, user = new { user.id, user.generateId } };
        }

        private static object PresentList(string generateId, bool received)
        {
            var list = Data.Presents.Where(p => p.generateId == generateId && p.received == received)
                .Select(p => new { p.id, p.itemId, p.count, p.description, p.start });
            return new { serverDateTime = Store.Now, presentList = list };
        }
    }
}
