// Stand-in for the microblog API server, which can't be had here. It serves the OAuth 1.0a PIN flow and
// status update that twetter.Auth uses, on http://127.0.0.1:<port>/ (point Auth at it with TWETTER_API_BASE).
// Every signed request's HMAC-SHA1 signature is checked (consumer secret YOUR_CONSUMER_SECRET); a bad one gets 401.
// The passcode is printed here and shown by the authorize page; each access-token exchange with the right passcode
// issues a new random access token and secret for <screenname>, and only those may post (others get 401).
// Posted statuses are appended, one a line, to <statusfile>.
// Run: dotnet run --project stubs/MicroblogStub -f net10.0 -- <port> <statusfile> <screenname>. Tests host Server in process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace MicroblogStub
{
    public class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string statusFile, screenName;
        readonly Dictionary<string, string[]> requests = new Dictionary<string, string[]>(); // token -> secret, passcode
        readonly Dictionary<string, string> tokens = new Dictionary<string, string>(); // access token -> secret

        static void Main(string[] a)
        {
            using (new Server(int.Parse(a[0]), a[1], a[2])) Thread.Sleep(Timeout.Infinite);
        }

        public Server(int port, string statusFile, string screenName)
        {
            this.statusFile = statusFile;
            this.screenName = screenName;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose() { listener.Close(); }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch { return; }
                string reply;
                try { reply = Handle(c.Request); }
                catch (Exception e) { c.Response.StatusCode = 401; reply = e.Message; }
                var b = Encoding.UTF8.GetBytes(reply);
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }

        string Handle(HttpListenerRequest q)
        {
            var path = q.Url.AbsolutePath;
            if (path == "/oauth/authorize") return "passcode: " + requests[q.QueryString["oauth_token"]][1] + "\n";

            var body = Form(new StreamReader(q.InputStream).ReadToEnd());
            var oauth = Regex.Matches(q.Headers["Authorization"] ?? "", "(\\w+)=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => Uri.UnescapeDataString(m.Groups[2].Value));
            string token;
            oauth.TryGetValue("oauth_token", out token);
            var secret = token == null ? "" : tokens.ContainsKey(token) ? tokens[token] : requests[token][0];

            var ps = oauth.Where(p => p.Key != "oauth_signature" && p.Key != "realm").Concat(body)
                .Concat(q.QueryString.AllKeys.Select(k => new KeyValuePair<string, string>(k, q.QueryString[k])))
                .Select(p => new[] { Enc(p.Key), Enc(p.Value) }).OrderBy(p => p[0], StringComparer.Ordinal)
                .ThenBy(p => p[1], StringComparer.Ordinal).Select(p => p[0] + "=" + p[1]);
            var baseString = q.HttpMethod + "&" + Enc(q.Url.GetLeftPart(UriPartial.Path)) + "&" + Enc(string.Join("&", ps));
            using (var h = new HMACSHA1(Encoding.ASCII.GetBytes(Enc("YOUR_CONSUMER_SECRET") + "&" + Enc(secret))))
                if (Convert.ToBase64String(h.ComputeHash(Encoding.ASCII.GetBytes(baseString))) != oauth["oauth_signature"])
                    throw new Exception("bad signature");

            if (path == "/oauth/request_token" && token == null)
            {
                var t = Guid.NewGuid().ToString("N");
                var pin = new Random().Next(1000000, 9999999).ToString();
                requests[t] = new[] { Guid.NewGuid().ToString("N"), pin };
                Console.WriteLine("passcode: " + pin);
                return "oauth_token=" + t + "&oauth_token_secret=" + requests[t][0] + "&oauth_callback_confirmed=true";
            }
            if (path == "/oauth/access_token" && requests[token][1] == oauth["oauth_verifier"] && requests.Remove(token))
            {
                var t = Guid.NewGuid().ToString("N");
                tokens[t] = Guid.NewGuid().ToString("N");
                return "oauth_token=" + t + "&oauth_token_secret=" + tokens[t] + "&user_id=1&screen_name=" + Enc(screenName);
            }
            if (path == "/1.1/statuses/update.json" && tokens.ContainsKey(token))
            {
                File.AppendAllText(statusFile, body.Single(p => p.Key == "status").Value + "\n");
                return "{}";
            }
            throw new Exception("refused");
        }

        static List<KeyValuePair<string, string>> Form(string s)
        {
            return s.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='))
                .Select(p => new KeyValuePair<string, string>(Dec(p[0]), Dec(p.Length > 1 ? p[1] : ""))).ToList();
        }

        static string Dec(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

        static string Enc(string s)
        {
            return string.Concat(Encoding.UTF8.GetBytes(s).Select(b => b < 128 && (char.IsLetterOrDigit((char)b) || "-._~".IndexOf((char)b) >= 0)
                ? ((char)b).ToString() : "%" + b.ToString("X2")));
        }
    }
}
