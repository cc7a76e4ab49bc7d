// Stand-in for the game's leaderboard server (scores.example): a plain local program answering the three form posts
// that LBManager sends, keeping boards and scores in memory only (they are gone when it stops). Not the real service.
// Start: dotnet run --project stubs/ScoreServer -- [PORT]   (or env PORT; default 5080). First stdout line: "Listening on http://127.0.0.1:PORT/".
// Point the game at it with SCORES_SERVER=http://127.0.0.1:PORT (the WWW stand-in swaps it for https://scores.example).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace ScoreServer
{
    public static class Program
    {
        private const string PathCreate = "/php/D_Game/DG_CreateLBMobile.php";
        private const string PathAdd = "/php/D_Game/DG_AddMobile.php";
        private const string PathGet = "/php/D_Game/DG_GetMobile.php";
        private const int TopCount = 20;

        private static readonly Dictionary<string, Board> Boards = new Dictionary<string, Board>(StringComparer.Ordinal);

        public static int Main(string[] args)
        {
            string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PORT");
            int port = 5080;
            if (!string.IsNullOrEmpty(portText) && !int.TryParse(portText, out port))
            {
                Console.Error.WriteLine("Usage: ScoreServer [PORT]");
                return 2;
            }

            string prefix = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            int status = 200;
            string answer;

            if (request.HttpMethod != "POST")
            {
                status = 405;
                answer = "POST only";
            }
            else
            {
                Dictionary<string, string> form = ReadForm(request);
                if (path == PathCreate) answer = Create(form);
                else if (path == PathAdd) answer = Add(form);
                else if (path == PathGet) answer = Get(form, out status);
                else
                {
                    status = 404;
                    answer = "Not found";
                }
            }

            Console.WriteLine(request.HttpMethod + " " + path + " -> " + status + " " + answer.Replace("\n", "\\n"));
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // FLeaderB, FPass -> "0" no board name, "1" no password, "2" name taken, "3" created.
        private static string Create(Dictionary<string, string> form)
        {
            string name = Field(form, "FLeaderB");
            string pass = Field(form, "FPass");
            if (name.Length == 0) return "0";
            if (pass.Length == 0) return "1";
            if (Boards.ContainsKey(name)) return "2";
            Boards[name] = new Board { Password = pass };
            return "3";
        }

        // FVersion, FLeaderB, FPass, FGameHash, FName, FBest, FDragon, FTotal ->
        // "0" no such board, "1" wrong password, "2" no player name, "3" added or updated.
        // FGameHash is SHA-512 over the fields salted with the game's LBOptions values, which this stand-in does not
        // know (and must not copy), so the hash is not verified: the fields are stored as sent.
        private static string Add(Dictionary<string, string> form)
        {
            Board board;
            if (!Boards.TryGetValue(Field(form, "FLeaderB"), out board)) return "0";
            if (board.Password != Field(form, "FPass")) return "1";
            string player = Clean(Field(form, "FName"));
            if (player.Length == 0) return "2";

            Score score = board.Scores.FirstOrDefault(s => s.Name == player);
            if (score == null)
            {
                score = new Score { Name = player };
                board.Scores.Add(score);
            }
            score.Waves = Number(form, "FBest");
            score.Dragon = Number(form, "FDragon");
            score.Total = Number(form, "FTotal");
            score.Version = Number(form, "FVersion");
            return "3";
        }

        // FLeaderB, FPass, FSort (LeaderSortOrder: 0 Best = best waves, 1 Total = cumulative waves) ->
        // up to 20 lines "name|waves|dragon|total|version\n", spaces in names sent as '_' (LBManager turns '_' back).
        // Unknown board: HTTP 404; wrong password: HTTP 403 (LBManager reports those as a failed load).
        private static string Get(Dictionary<string, string> form, out int status)
        {
            status = 200;
            Board board;
            if (!Boards.TryGetValue(Field(form, "FLeaderB"), out board))
            {
                status = 404;
                return "No such leaderboard";
            }
            if (board.Password != Field(form, "FPass"))
            {
                status = 403;
                return "Wrong password";
            }

            IOrderedEnumerable<Score> sorted = Number(form, "FSort") == 1
                ? board.Scores.OrderByDescending(s => s.Total).ThenByDescending(s => s.Waves)
                : board.Scores.OrderByDescending(s => s.Waves).ThenByDescending(s => s.Total);
            StringBuilder text = new StringBuilder();
            foreach (Score s in sorted.ThenBy(s => s.Name, StringComparer.Ordinal).Take(TopCount))
            {
                text.Append(s.Name).Append('|').Append(s.Waves).Append('|').Append(s.Dragon).Append('|')
                    .Append(s.Total).Append('|').Append(s.Version).Append('\n');
            }
            return text.ToString();
        }

        private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            Dictionary<string, string> form = new Dictionary<string, string>(StringComparer.Ordinal);
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        private static string Field(Dictionary<string, string> form, string key)
        {
            string value;
            return form.TryGetValue(key, out value) ? value : string.Empty;
        }

        private static int Number(Dictionary<string, string> form, string key)
        {
            int value;
            int.TryParse(Field(form, key), out value);
            return value;
        }

        // A name must stay one field of one line: no '|' or line breaks, and spaces travel as '_'.
        private static string Clean(string name)
        {
            return name.Replace("|", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Trim().Replace(' ', '_');
        }

        private class Board
        {
            public string Password;
            public readonly List<Score> Scores = new List<Score>();
        }

        private class Score
        {
            public string Name;
            public int Waves;
            public int Dragon;
            public int Total;
            public int Version;
        }
    }
}
