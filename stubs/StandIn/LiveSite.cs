// Part of the stand-in (see StandInServer.cs): the live site, the wiki, the feed, the error report.
// It answers in exactly the markup the programs' regular expressions read, computed from the world
// file (World.cs) and from what was posted since the stand-in started.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace StandIn
{
    sealed class LiveSite
    {
        /// <summary>
        /// How long a comment request from number n on waits for something new before it answers
        /// with no comments.
        /// </summary>
        const int HoldMilliseconds = 5000;

        static readonly string[] LiveHosts = { "livetube.cc", "h.livetube.cc", "tes01.livetube.cc", "large03.livetube.cc", "large04.livetube.cc", "large05.livetube.cc" };
        const string WikiHost = "www30.atwiki.jp";
        const string WikiListPath = "/livetube/pages/11.html";
        const string ErrorReportHost = "errorreport.example";
        const string ErrorReportPath = "/ls_errors/lserr.php";
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        readonly object Sync = new object();
        readonly string WorldPath;
        DateTime WorldWritten;
        World State = new World();
        /// <summary>
        /// Session cookie value to user ID.
        /// </summary>
        readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
        readonly List<string> ErrorReports = new List<string>();

        public LiveSite(string worldPath)
        {
            WorldPath = worldPath;
            lock (Sync)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Answers the request when its host is one this part serves; false otherwise.
        /// </summary>
        public bool Handle(HttpListenerContext context)
        {
            var host = context.Request.Url.Host.ToLowerInvariant();
            var path = context.Request.Url.AbsolutePath;
            lock (Sync)
            {
                Refresh();
            }
            Match m;
            if (path == "/ltagg/ltapi.xml")
            {
                Feed(context);
            }
            else if ((m = Regex.Match(path, @"^/ltagg/thumb/([a-z0-9]{13})\.png$")).Success)
            {
                Thumbnail(context, m.Groups[1].Value);
            }
            else if (LiveHosts.Contains(host))
            {
                LivePart(context, path);
            }
            else if (host == WikiHost)
            {
                Wiki(context, path);
            }
            else if (host == ErrorReportHost && path == ErrorReportPath)
            {
                ErrorReport(context);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Re-reads the world file when its last-write time changed, keeping the comments and bans
        /// of the lives that remain. Called with Sync held.
        /// </summary>
        void Refresh()
        {
            var written = File.GetLastWriteTimeUtc(WorldPath);
            if (written == WorldWritten) return;
            World next;
            try
            {
                next = World.Read(WorldPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine("world file not read: " + ex.Message);
                return;
            }
            foreach (var live in next.Lives)
            {
                var old = State.FindLive(live.StreamId);
                if (old != null)
                {
                    live.Comments = old.Comments;
                    live.Banned = old.Banned;
                    live.BanVersion = old.BanVersion;
                }
            }
            State = next;
            WorldWritten = written;
            Monitor.PulseAll(Sync);
            Console.WriteLine("world read: {0} lives ({1} open), {2} users", next.Lives.Count, next.Lives.Count(l => !l.IsEnded), next.Users.Count);
        }

        void LivePart(HttpListenerContext context, string path)
        {
            var post = context.Request.HttpMethod == "POST";
            Match m;
            if (path == "/login" && post)
            {
                Login(context);
            }
            else if ((m = Regex.Match(path, @"^/stream/([a-z0-9]{13})\.comments(?:\.(\d+))?$")).Success)
            {
                if (post)
                {
                    PostComment(context, m.Groups[1].Value);
                }
                else
                {
                    Comments(context, m.Groups[1].Value, m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0, m.Groups[2].Success);
                }
            }
            else if ((m = Regex.Match(path, @"^/stream/([a-z0-9]{13})\.moder\.(\d+)\.(-1|1)$")).Success)
            {
                Moderate(context, m.Groups[1].Value, int.Parse(m.Groups[2].Value), m.Groups[3].Value == "-1");
            }
            else if ((m = Regex.Match(path, @"^/stream/([a-z0-9]{13})\.traceaddr\.(\d+)$")).Success)
            {
                TraceAddress(context, m.Groups[1].Value, int.Parse(m.Groups[2].Value));
            }
            else
            {
                // The live page: /{author}/{title}, each part URL-encoded, and its stream page
                // /stream/{id} (what the comment viewer loads for a live opened by its stream ID).
                var parts = path.Split('/').Select(Uri.UnescapeDataString).ToArray();
                string page = null;
                lock (Sync)
                {
                    var live = parts.Length == 3 ? State.Lives.FirstOrDefault(l => l.Author == parts[1] && l.Title == parts[2]) ?? (parts[1] == "stream" ? State.FindLive(parts[2]) : null) : null;
                    if (live != null) page = LivePage(live);
                }
                if (page == null)
                {
                    NotFound(context);
                }
                else
                {
                    StandInServer.Send(context, 200, "text/html", page);
                }
            }
        }

        static string LivePage(Live live)
        {
            var b = new StringBuilder();
            b.Append("<html>\n<head>\n<title>Livetube : " + Html(live.Title) + " : " + Html(live.Author) + "</title>\n</head>\n<body>\n");
            b.Append("<h2>" + Html(live.Title) + "</h2>\n");
            if (live.IsEnded)
            {
                b.Append("<p>この配信は終了しました。 <a href=\"http://livetube.cc/stream/" + live.StreamId + ".flv\">フラッシュ動画ファイル(FLV9)</a></p>\n");
            }
            else
            {
                b.Append("<p><a href=\"http://livetube.cc/stream/" + live.StreamId + "\">配信を見る</a></p>\n");
            }
            b.Append("<p>タグ : ");
            foreach (var tag in live.Tags)
            {
                b.Append("<a href=\"/tag." + Uri.EscapeDataString(tag) + "\">" + Html(tag) + "</a> ");
            }
            b.Append("</p>\n");
            b.Append("今見ている人の数 : <span id=\"viewing\">" + live.Viewers + "</span><br />\n");
            b.Append("見た人の数 : <span id=\"view\">" + live.Visitors + "</span><br />\n");
            b.Append("コメント : <span id=\"comments_num\">" + live.Comments.Count + "</span><br />\n");
            b.Append("<span style=\"display: block; text-align: right; font-size: smaller;\">リリース: " + live.Released.ToString("M/d yyyy, H:mm", Invariant) + "</span>\n");
            b.Append("</body>\n</html>\n");
            return b.ToString();
        }

        /// <summary>
        /// GET /stream/{id}.comments[.n]: the comments numbered n and on (numbers start at 0), and
        /// the banned numbers in the X-JSON header. With n given and nothing new, the request waits
        /// up to HoldMilliseconds for a new comment or a ban change.
        /// </summary>
        void Comments(HttpListenerContext context, string streamId, int from, bool hold)
        {
            var b = new StringBuilder();
            string banned;
            lock (Sync)
            {
                var live = State.FindLive(streamId);
                var deadline = DateTime.UtcNow.AddMilliseconds(HoldMilliseconds);
                var version = live == null ? 0 : live.BanVersion;
                while (hold && live != null && live.Comments.Count <= from && live.BanVersion == version)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) break;
                    Monitor.Wait(Sync, left);
                    live = State.FindLive(streamId);
                }
                if (live == null)
                {
                    NotFound(context);
                    return;
                }
                foreach (var comment in live.Comments.Skip(from))
                {
                    b.Append(CommentMarkup(comment));
                }
                banned = "{\"cc\":[" + string.Join(",", live.Banned) + "]}";
            }
            context.Response.Headers.Add("X-JSON", banned);
            StandInServer.Send(context, 200, "text/html", b.ToString());
        }

        static string CommentMarkup(Comment c)
        {
            var id = c.PosterId.Length == 0 ? "" : "<span style=\"float:right;font-size:60%;font-style:italic;\">" + c.PosterId + "</span>";
            var name = c.IsBroadcaster
                ? "<a href=\"/" + Uri.EscapeDataString(c.Name) + "\"><span style=\"font-size:1em;color:green; font-weight:bolder;\">" + Html(c.Name) + "</span></a>"
                : Html(c.Name);
            var text = Html(c.Text).Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<br/>");
            text = Regex.Replace(text, @"https?://[^\s<]+", "<a href=\"$0\" target=\"_blank\">$0</a>");
            return "<div style=\"background-color: #eee;\">\n"
                + "<div style=\"margin-top: 6px;\">" + id + "\n"
                + "\n"
                + c.Number + " : " + name + " <span style=\"\">" + c.Posted.ToString("M/d H:mm:ss", Invariant) + "</span><br />\n"
                + "<span style=\"font-weight:bold;margin-bottom:0px; padding-bottom:0px;\">" + text + "</span><br clear=\"left\" />\n"
                + "</div>\n"
                + "</div>\n";
        }

        /// <summary>
        /// POST /stream/{id}.comments (name, c): stores the comment and answers its markup, or the
        /// refusal when this poster has a banned comment in the live.
        /// </summary>
        void PostComment(HttpListenerContext context, string streamId)
        {
            var form = StandInServer.ReadForm(context.Request);
            var text = form["c"] ?? "";
            var address = context.Request.RemoteEndPoint.Address.ToString();
            int status = 200;
            string type = "text/html", body;
            lock (Sync)
            {
                var live = State.FindLive(streamId);
                var user = SessionUser(context.Request);
                var poster = user != null ? "user:" + user.Id : "address:" + address;
                if (live == null)
                {
                    status = 404;
                    body = "<html><body>Not Found</body></html>";
                }
                else if (live.IsEnded || text.Trim().Length == 0)
                {
                    status = 403;
                    body = "<html><body>Forbidden</body></html>";
                }
                else if (live.Comments.Any(c => c.Poster == poster && live.Banned.Contains(c.Number)))
                {
                    type = "text/javascript";
                    body = "alert( '現在コメントを書き込むことができません。');";
                }
                else
                {
                    var name = user != null ? user.Id : (form["name"] ?? "").Trim();
                    var comment = new Comment
                    {
                        Number = live.Comments.Count,
                        Name = name,
                        PosterId = name.Length == 0 ? AnonymousId(streamId, address) : "",
                        IsBroadcaster = user != null && user.IsBroadcaster,
                        Text = text,
                        Posted = DateTime.Now,
                        Address = address,
                        Poster = poster
                    };
                    live.Comments.Add(comment);
                    Monitor.PulseAll(Sync);
                    body = CommentMarkup(comment);
                }
            }
            StandInServer.Send(context, status, type, body);
        }

        /// <summary>
        /// An anonymous poster's ID: the same for one address within one live.
        /// </summary>
        static string AnonymousId(string streamId, string address)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(streamId + "|" + address));
                return Convert.ToBase64String(hash).Substring(0, 8).Replace('+', '.').Replace('/', '_');
            }
        }

        /// <summary>
        /// POST /login (user, password): one of three pages; success sets the session cookie.
        /// </summary>
        void Login(HttpListenerContext context)
        {
            var form = StandInServer.ReadForm(context.Request);
            var id = form["user"] ?? "";
            var password = form["password"] ?? "";
            string message;
            lock (Sync)
            {
                var user = State.FindUser(id);
                if (user == null)
                {
                    message = "<p>ユーザが見つかりません。</p>";
                }
                else if (user.Password != password)
                {
                    message = "<p>パスワードが違うようです。再度の入力をお願いします</p>";
                }
                else
                {
                    var session = Guid.NewGuid().ToString("N");
                    Sessions[session] = user.Id;
                    context.Response.Headers.Add("Set-Cookie", "sid=" + session + "; path=/");
                    message = "<h5><span id=\"u\">" + user.Id + "</span></h5>";
                }
            }
            StandInServer.Send(context, 200, "text/html", "<html>\n<head>\n<title>Livetube : ログイン</title>\n</head>\n<body>\n" + message + "\n</body>\n</html>\n");
        }

        /// <summary>
        /// The logged-in user of the request's sid cookie, or null. Called with Sync held.
        /// </summary>
        User SessionUser(HttpListenerRequest request)
        {
            var cookies = request.Headers["Cookie"] ?? "";
            foreach (var pair in cookies.Split(';').Select(s => s.Trim()))
            {
                string id;
                if (pair.StartsWith("sid=") && Sessions.TryGetValue(pair.Substring(4), out id))
                {
                    return State.FindUser(id);
                }
            }
            return null;
        }

        /// <summary>
        /// /stream/{id}.moder.{n}.-1 bans comment n, .moder.{n}.1 lifts the ban; only the live's
        /// broadcaster, logged in, may.
        /// </summary>
        void Moderate(HttpListenerContext context, string streamId, int number, bool ban)
        {
            string body;
            lock (Sync)
            {
                var live = State.FindLive(streamId);
                var user = SessionUser(context.Request);
                if (live == null)
                {
                    NotFound(context);
                    return;
                }
                if (user == null || !user.IsBroadcaster || user.Id != live.Author)
                {
                    body = "alert( '配信者としてログインしていません。');";
                }
                else if (number >= live.Comments.Count)
                {
                    body = "alert( 'コメントがありません。');";
                }
                else
                {
                    if (ban)
                    {
                        live.Banned.Add(number);
                    }
                    else
                    {
                        live.Banned.Remove(number);
                    }
                    live.BanVersion++;
                    Monitor.PulseAll(Sync);
                    body = ban ? "alert( 'マークしました(3)');" : "alert( 'マークしました(0)');";
                }
            }
            StandInServer.Send(context, 200, "text/javascript", body);
        }

        /// <summary>
        /// /stream/{id}.traceaddr.{n}: the address recorded for comment n. Addresses are shown only
        /// for a live tagged traceip; otherwise, and for an unknown number, "not recorded".
        /// The "\r\n" in the answer is the four characters of a script string's escapes.
        /// </summary>
        void TraceAddress(HttpListenerContext context, string streamId, int number)
        {
            string body;
            lock (Sync)
            {
                var live = State.FindLive(streamId);
                if (live == null)
                {
                    NotFound(context);
                    return;
                }
                if (number < live.Comments.Count && live.Tags.Contains("traceip"))
                {
                    var address = live.Comments[number].Address;
                    var host = IPAddress.IsLoopback(IPAddress.Parse(address)) ? "localhost" : address;
                    body = "alert( '" + number + ":\\r\\nIPアドレス : " + host + "(" + address + ")');";
                }
                else
                {
                    body = "alert( '" + number + ":\\r\\n記録されていません(not recorded)');";
                }
            }
            StandInServer.Send(context, 200, "text/javascript", body);
        }

        /// <summary>
        /// The wiki's broadcaster list (page 11) links every broadcaster user and every live's
        /// author; page 100 + i is the i-th of them.
        /// </summary>
        void Wiki(HttpListenerContext context, string path)
        {
            List<string> names;
            lock (Sync)
            {
                names = State.Users.Where(u => u.IsBroadcaster).Select(u => u.Id).Concat(State.Lives.Select(l => l.Author)).Distinct().ToList();
            }
            var m = Regex.Match(path, @"^/livetube/pages/(\d+)\.html$");
            int index = m.Success ? int.Parse(m.Groups[1].Value) - 100 : -1;
            if (path == WikiListPath)
            {
                var b = new StringBuilder("<html>\n<head>\n<title>配信者一覧 - Livetube wiki</title>\n</head>\n<body>\n<ul>\n");
                for (int i = 0; i < names.Count; i++)
                {
                    b.Append("<li><a href=\"http://" + WikiHost + "/livetube/pages/" + (100 + i) + ".html\"    title=\"" + names[i] + " (配信者)\">" + Html(names[i]) + "</a></li>\n");
                }
                b.Append("</ul>\n</body>\n</html>\n");
                StandInServer.Send(context, 200, "text/html", b.ToString());
            }
            else if (index >= 0 && index < names.Count)
            {
                StandInServer.Send(context, 200, "text/html", "<html>\n<head>\n<title>" + Html(names[index]) + " - Livetube wiki</title>\n</head>\n<body>\n<h2>" + Html(names[index]) + "</h2>\n</body>\n</html>\n");
            }
            else
            {
                NotFound(context);
            }
        }

        /// <summary>
        /// /ltagg/ltapi.xml on any host: the open lives, thumbnails on the host the feed was asked from.
        /// </summary>
        void Feed(HttpListenerContext context)
        {
            var authority = context.Request.Url.Authority;
            XElement root;
            lock (Sync)
            {
                root = new XElement("LiveList", State.Lives.Where(l => !l.IsEnded).Select(l => new XElement("Live",
                    new XElement("Title", Html(l.Title)),
                    new XElement("Author", Html(l.Author)),
                    new XElement("Url", "http://livetube.cc/" + Uri.EscapeDataString(l.Author) + "/" + Uri.EscapeDataString(l.Title)),
                    new XElement("ThumbnailUrl", "http://" + authority + "/ltagg/thumb/" + l.StreamId + ".png"),
                    new XElement("Tags", l.Tags.Select(t => new XElement("Tag", t))),
                    new XElement("Listeners", l.Viewers),
                    new XElement("Visitors", l.Visitors),
                    new XElement("Comments", l.Comments.Count),
                    new XElement("Start", l.Started.ToString("yyyy-MM-ddTHH:mm:ss", Invariant)))));
            }
            StandInServer.Send(context, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + root + "\n");
        }

        /// <summary>
        /// A small PNG for the live: its colour from the stream ID, a white bar as long as its viewers
        /// (up to 56).
        /// </summary>
        void Thumbnail(HttpListenerContext context, string streamId)
        {
            int viewers;
            lock (Sync)
            {
                var live = State.FindLive(streamId);
                if (live == null)
                {
                    NotFound(context);
                    return;
                }
                viewers = live.Viewers;
            }
            var hash = streamId.Aggregate(17, (h, c) => unchecked(h * 31 + c));
            byte[] png;
            using (var bitmap = new Bitmap(64, 48))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.FromArgb((hash >> 16) & 0xff, (hash >> 8) & 0xff, hash & 0xff));
                    g.FillRectangle(Brushes.White, 4, 40, Math.Max(1, Math.Min(56, viewers)), 4);
                }
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    png = stream.ToArray();
                }
            }
            context.Response.StatusCode = 200;
            context.Response.ContentType = "image/png";
            context.Response.ContentLength64 = png.Length;
            context.Response.OutputStream.Write(png, 0, png.Length);
        }

        /// <summary>
        /// POST stores what is posted (and prints it); GET lists the reports stored so far.
        /// </summary>
        void ErrorReport(HttpListenerContext context)
        {
            string body;
            lock (Sync)
            {
                if (context.Request.HttpMethod == "POST")
                {
                    var form = StandInServer.ReadForm(context.Request);
                    var report = string.Join("\n", form.AllKeys.Select(k => k + "=" + form[k]));
                    ErrorReports.Add(report);
                    Console.WriteLine("error report " + ErrorReports.Count + ":\n" + report);
                    body = "OK";
                }
                else
                {
                    body = string.Join("", ErrorReports.Select((r, i) => "--- report " + (i + 1) + " ---\n" + r + "\n"));
                }
            }
            StandInServer.Send(context, 200, "text/plain", body);
        }

        static void NotFound(HttpListenerContext context)
        {
            StandInServer.Send(context, 404, "text/html", "<html><body>Not Found</body></html>");
        }

        /// <summary>
        /// Escapes only &amp;, &lt;, &gt; and the double quote (Mono's HtmlEncode also escapes every
        /// Japanese character).
        /// </summary>
        static string Html(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }
    }
}
