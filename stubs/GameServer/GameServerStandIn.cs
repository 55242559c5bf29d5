// Stand-in for the game's web servers (player API, app config, price list, more-games feed, mailer, profile pictures), on loopback.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace GameServer
{
    public class Boost
    {
        public int game_gems, consume_gems, game_play_counter, stripes, packages, colorful_bomb, extra_moves, extra_times, hand, random_color, bomb;
    }

    public class Level
    {
        public int number, star, score;
    }

    /// <summary>A stored player, in the shape the login answer's "data" has (ELVOVEXDataServerModel).</summary>
    public class Player
    {
        public int id;
        public string facebook_id, name, email;
        public Boost boost = new Boost();
        public List<Level> levels = new List<Level>();
    }

    public class GameServerStandIn : IDisposable
    {
        private const string API = "/gameserver/api/private/v1/player/";
        private static readonly Regex _scoreBoard = new Regex("^" + API + "([^/]+)/level/(\\d+)/score-board$");
        private static readonly Regex _playerCall = new Regex("^" + API + "([^/]+)/(update|friends-highest-level)$");
        private static readonly Regex _moregameImage = new Regex("^/moregame/img/(\\d+)\\.png$");

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();
        private readonly object _lock = new object();

        public int Port { get; private set; }
        /// <summary>Mails the mailer accepted: mailTo, subject, content, header.</summary>
        public List<Dictionary<string, string>> Mails { get; } = new List<Dictionary<string, string>>();

        /// <summary>Port 0 picks a free loopback port. The data is kept in memory.</summary>
        public GameServerStandIn(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "GameServerStandIn" }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest req = context.Request;
            HttpListenerResponse res = context.Response;
            try
            {
                string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
                int status = 200;
                string type = "application/json";
                byte[] output = Route(req.HttpMethod, req.Url, body, ref status, ref type);
                res.StatusCode = status;
                res.ContentType = type;
                res.ContentLength64 = output.Length;
                res.OutputStream.Write(output, 0, output.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("GameServer: " + req.Url.AbsolutePath + " failed: " + e.Message);
                res.StatusCode = 500;
            }
            res.Close();
        }

        private byte[] Route(string method, Uri url, string body, ref int status, ref string type)
        {
            string path = url.AbsolutePath;
            bool post = method == "POST";
            Match m;
            if (post && path == API + "login")
            {
                return Json(new { code = 200, data = Login(HttpUtility.ParseQueryString(body)) });
            }
            if (post && (m = _playerCall.Match(path)).Success && m.Groups[2].Value == "update")
            {
                return Json(new { code = 200, data = Update(m.Groups[1].Value, JsonConvert.DeserializeObject<Player>(body)) });
            }
            if (post && (m = _playerCall.Match(path)).Success)
            {
                return Json(new { code = 200, data = FriendsHighestLevel(m.Groups[1].Value, HttpUtility.ParseQueryString(body)) });
            }
            if (post && (m = _scoreBoard.Match(path)).Success)
            {
                return Json(new { code = 200, data = ScoreBoard(m.Groups[1].Value, int.Parse(m.Groups[2].Value), HttpUtility.ParseQueryString(body)) });
            }
            if (method != "GET")
            {
                status = 404;
                return new byte[0];
            }
            if (path == "/ads/adsconfig.json")
            {
                return Json(new
                {
                    isBannerEnabled = false,
                    isEnabledInterstitialHomeScreen = true,
                    isEnabledInterstitialMapScreen = true,
                    isEnabledInterstitialGameOver = true,
                    numArriveHomeBeforeDisplayInterstitial = 3,
                    numArriveMapBeforeDisplayInterstitial = 3,
                    numArriveGameOverBeforeDialplayInterstitial = 3,
                    defaultGem = 15
                });
            }
            if (path == "/payments/price_list.php")
            {
                return Json(new object[]
                {
                    new { name = "com.fenvivan.matchfruit.gempack1", price_us = 0.99, type = "consumable" },
                    new { name = "com.fenvivan.matchfruit.gempack2", price_us = 4.99, type = "consumable" },
                    new { name = "com.fenvivan.matchfruit.gempack3", price_us = 9.99, type = "consumable" },
                    new { name = "com.fenvivan.matchfruit.gempack4", price_us = 19.99, type = "consumable" },
                    new { name = "com.fenvivan.matchfruit.removeads", price_us = 2.99, type = "non_consumable" }
                });
            }
            if (path == "/moregame/moregame.json")
            {
                // Image addresses point back at this server, under whatever host the request used.
                string img = "http://" + url.Authority + "/moregame/img/";
                return Json(new object[]
                {
                    new { image_url = img + "1.png", image_url_fr = img + "2.png", text_eng = "Jewel Garden", text_fr = "Jardin de bijoux", store_url = "market://details?id=com.fenvivan.jewelgarden" },
                    new { image_url = img + "3.png", image_url_fr = img + "4.png", text_eng = "Candy Farm", text_fr = "Ferme des bonbons", store_url = "market://details?id=com.fenvivan.candyfarm" }
                });
            }
            if ((m = _moregameImage.Match(path)).Success)
            {
                type = "image/png";
                int n = int.Parse(m.Groups[1].Value);
                return Png(16, 16, (byte)(60 * n), 160, (byte)(255 - 60 * n));
            }
            if (path == "/wp-content/uploads/ads/game/sendmail.php")
            {
                NameValueCollection q = HttpUtility.ParseQueryString(url.Query);
                Dictionary<string, string> mail = new Dictionary<string, string>
                {
                    { "mailTo", q["mailTo"] }, { "subject", q["subject"] }, { "content", q["content"] }, { "header", q["header"] }
                };
                lock (_lock)
                {
                    Mails.Add(mail);
                }
                Console.WriteLine("GameServer: mail to " + mail["mailTo"] + ": " + mail["subject"]);
                type = "text/plain";
                return Encoding.UTF8.GetBytes("OK");
            }
            if (path.EndsWith("/picture"))
            {
                type = "image/png";
                return Png(8, 8, 90, 120, 200);
            }
            status = 404;
            return new byte[0];
        }

        private Player Login(NameValueCollection form)
        {
            string socialId = form["social_id"];
            lock (_lock)
            {
                Player p = Get(socialId);
                if (!string.IsNullOrEmpty(form["name"])) p.name = form["name"];
                if (!string.IsNullOrEmpty(form["email"])) p.email = form["email"];
                return p;
            }
        }

        /// <summary>Takes the pushed name, boost and levels (ELVOVEXModelPushToServer); levels merge by number.</summary>
        private Player Update(string socialId, Player push)
        {
            lock (_lock)
            {
                Player p = Get(socialId);
                if (!string.IsNullOrEmpty(push.name)) p.name = push.name;
                if (!string.IsNullOrEmpty(push.email)) p.email = push.email;
                if (push.boost != null) p.boost = push.boost;
                foreach (Level level in push.levels)
                {
                    p.levels.RemoveAll(l => l.number == level.number);
                    p.levels.Add(level);
                }
                p.levels.Sort((a, b) => a.number.CompareTo(b.number));
                return p;
            }
        }

        /// <summary>The listed friends' scores on one level, best first (the caller adds its own row).</summary>
        private object ScoreBoard(string socialId, int number, NameValueCollection form)
        {
            lock (_lock)
            {
                return Friends(socialId, form)
                    .SelectMany(p => p.levels.Where(l => l.number == number)
                        .Select(l => new { id = p.id, name = p.name, social_id = p.facebook_id, score = l.score, star = l.star }))
                    .OrderByDescending(r => r.score).ToList();
            }
        }

        /// <summary>Each listed friend's highest played level, highest first.</summary>
        private object FriendsHighestLevel(string socialId, NameValueCollection form)
        {
            lock (_lock)
            {
                return Friends(socialId, form).Where(p => p.levels.Count > 0)
                    .Select(p => new { p, top = p.levels.OrderByDescending(l => l.number).First() })
                    .Select(x => new { id = x.p.id, number = x.top.number, star = x.top.star, score = x.top.score, social_id = x.p.facebook_id })
                    .OrderByDescending(r => r.number).ToList();
            }
        }

        /// <summary>Stored players named by the form's friends[i] fields, without the asking player.</summary>
        private List<Player> Friends(string socialId, NameValueCollection form)
        {
            return form.AllKeys.Where(k => k != null && k.StartsWith("friends[")).Select(k => form[k]).Distinct()
                .Where(id => id != socialId && _players.ContainsKey(id)).Select(id => _players[id]).ToList();
        }

        private Player Get(string socialId)
        {
            Player p;
            if (!_players.TryGetValue(socialId, out p))
            {
                p = new Player { id = _players.Count + 1, facebook_id = socialId };
                _players[socialId] = p;
            }
            return p;
        }

        private static byte[] Json(object o)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o));
        }

        /// <summary>A w x h PNG of one colour (8-bit RGB).</summary>
        private static byte[] Png(int w, int h, byte r, byte g, byte b)
        {
            byte[] raw = new byte[h * (1 + w * 3)];
            for (int i = 0; i < raw.Length; i++)
            {
                int x = i % (1 + w * 3);
                raw[i] = x == 0 ? (byte)0 : (x % 3 == 1 ? r : x % 3 == 2 ? g : b);
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
            {
                zs.Write(raw, 0, raw.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            BigEndian(ihdr, 0, w);
            BigEndian(ihdr, 4, h);
            ihdr[8] = 8;
            ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream s, string name, byte[] data)
        {
            byte[] chunk = new byte[12 + data.Length];
            BigEndian(chunk, 0, data.Length);
            Encoding.ASCII.GetBytes(name, 0, 4, chunk, 4);
            Array.Copy(data, 0, chunk, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(chunk, 8 + data.Length, (int)~crc);
            s.Write(chunk, 0, chunk.Length);
        }

        private static void BigEndian(byte[] a, int at, int v)
        {
            a[at] = (byte)(v >> 24); a[at + 1] = (byte)(v >> 16); a[at + 2] = (byte)(v >> 8); a[at + 3] = (byte)v;
        }
    }
}
