// Plain stand-in of the game's backend and its Facebook sign-in, which cannot be had here: an HTTP
// server on 127.0.0.1 that serves data.json, keeps saved bets and challenges in memory and refuses a
// bet on a match that has started. Fixture dates move so that the file's "Today" is today.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CupMaster.Entities;
using Newtonsoft.Json.Linq;

namespace CupMaster.Backend
{
    /// <summary>
    /// When given port 0, the constructor finds a free loopback port and puts its URL in place of
    /// {host} in the data. It moves each dated fixture by the time between the data's Today and
    /// today. It also replaces team and fixture ids with the objects they name, so answers carry
    /// them whole. Requests are answered one at a time under a lock on the data. Only
    /// /login/facebook and /icons/ answer without the per-instance token; every other call must
    /// send it in X-ZUMO-AUTH. A bet is kept per owner and fixture, so saving again overwrites its
    /// scores.
    /// </summary>
    public sealed class Backend : IDisposable
    {
        private readonly HttpListener listener = new HttpListener ();
        private readonly JObject data;
        private readonly string token = Guid.NewGuid ().ToString ("N");

        public static void Main(string[] args)
        {
            using (var backend = new Backend (args.Length > 1 ? args [1] : null, args.Length > 0 ? int.Parse (args [0]) : 0)) {
                Console.WriteLine ("Serving on " + backend.Url + "; Enter stops.");
                Console.ReadLine ();
            }
        }

        /// <summary>Port 0 takes a free one.</summary>
        public Backend(string dataFile = null, int port = 0)
        {
            if (port == 0) {
                var probe = new TcpListener (IPAddress.Loopback, 0);
                probe.Start ();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop ();
            }
            Url = "http://127.0.0.1:" + port + "/";
            data = JObject.Parse (File.ReadAllText (dataFile ?? Path.Combine (AppContext.BaseDirectory, "data.json")).Replace ("{host}", Url));
            var shift = DateTime.Today - (DateTime)data ["Today"];
            foreach (var fixture in data ["Fixtures"]) {
                if (fixture ["Match"] != null)
                    fixture ["Match"] = (DateTime)fixture ["Match"] + shift;
                fixture ["TeamHome"] = Find ("Teams", fixture ["TeamHome"]);
                fixture ["TeamAway"] = Find ("Teams", fixture ["TeamAway"]);
            }
            foreach (var item in data ["Activities"].Concat (data ["Bets"]))
                item ["Fixture"] = Find ("Fixtures", item ["Fixture"]);
            listener.Prefixes.Add (Url);
            listener.Start ();
            Task.Run (Serve);
        }

        public string Url { get; private set; }

        public void Dispose()
        {
            listener.Close ();
        }

        private JToken Find(string list, JToken id)
        {
            return data [list].FirstOrDefault (x => (string)x ["Id"] == (string)id);
        }

        private JToken BetOf(string owner, string fixture)
        {
            return data ["Bets"].FirstOrDefault (x => (string)x ["Owner"] == owner && (string)x ["Fixture"] ["Id"] == fixture);
        }

        private async Task Serve()
        {
            while (listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = await listener.GetContextAsync ();
                } catch (Exception) {
                    return; // stopped
                }
                lock (data)
                    Answer (context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            byte[] body;
            if (path.StartsWith ("/icons/")) {
                body = File.ReadAllBytes (Path.Combine (AppContext.BaseDirectory, "icon.png"));
                context.Response.ContentType = "image/png";
            } else {
                JToken answer;
                if (path == "/login/facebook")
                    answer = new JObject { ["user"] = new JObject { ["userId"] = data ["User"] ["Id"] }, ["authenticationToken"] = token };
                else if (request.Headers ["X-ZUMO-AUTH"] != token)
                    answer = Error (context, 401, "Not signed in");
                else {
                    var input = new StreamReader (request.InputStream).ReadToEnd ();
                    answer = Api (context, request.HttpMethod + " " + path, request.QueryString, input.Length > 0 ? JToken.Parse (input) : null);
                }
                body = Encoding.UTF8.GetBytes (answer.ToString ());
                context.Response.ContentType = "application/json";
            }
            context.Response.OutputStream.Write (body, 0, body.Length);
            context.Response.Close ();
        }

        private static JToken Error(HttpListenerContext context, int status, string message)
        {
            context.Response.StatusCode = status;
            return new JObject { ["message"] = message };
        }

        private JToken Api(HttpListenerContext context, string call, NameValueCollection query, JToken input)
        {
            var user = (string)data ["User"] ["Id"];
            switch (call) {
            case "GET /api/leagues":
                return data ["Leagues"];
            case "GET /api/fixtures":
                return new JArray (data ["Fixtures"].Where (x => (string)x ["League"] == query ["league"]));
            case "GET /api/scores":
                return data ["Scores"];
            case "GET /api/activities":
                return data ["Activities"];
            case "GET /api/me":
                return new JObject { ["User"] = data ["User"], ["AppId"] = data ["AppId"], ["AccessToken"] = data ["AccessToken"] };
            case "GET /api/bet":
                return BetOf (user, query ["fixture"]) ?? JValue.CreateNull ();
            case "GET /api/challenged":
                var bet = BetOf (user, query ["fixture"]);
                return new JArray (data ["BetFriends"].Where (x => bet != null && (string)x ["Bet"] == (string)bet ["Id"])
                    .Select (x => new JObject { ["Id"] = x ["Friend"], ["BetScore"] = BetOf ((string)x ["Friend"], query ["fixture"]) }));
            case "POST /api/bet":
                var fixture = Find ("Fixtures", input ["Fixture"] ["Id"]);
                if (fixture == null || !fixture.ToObject<Fixture> ().IsNotStarted)
                    return Error (context, 400, "The match has already started: no more bets on it.");
                var saved = (JObject)BetOf (user, (string)fixture ["Id"]);
                if (saved == null)
                    ((JArray)data ["Bets"]).Add (saved = new JObject { ["Id"] = Guid.NewGuid ().ToString ("N"), ["Owner"] = user, ["Fixture"] = fixture });
                saved ["ScoreHome"] = input ["ScoreHome"];
                saved ["ScoreAway"] = input ["ScoreAway"];
                return saved;
            case "POST /api/betfriends":
                foreach (var friend in input ["Friends"])
                    ((JArray)data ["BetFriends"]).Add (new JObject { ["Id"] = Guid.NewGuid ().ToString ("N"), ["Bet"] = input ["Bet"], ["Friend"] = friend, ["FacebookRequest"] = input ["Request"] });
                return new JObject ();
            default:
                return Error (context, 404, "No such call: " + call);
            }
        }
    }
}
