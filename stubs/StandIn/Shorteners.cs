// Part of the stand-in (see StandInServer.cs): the eight URL shorteners' APIs.
using System.Collections.Generic;
using System.Net;
using System.Xml.Linq;

namespace StandIn
{
    sealed class Shorteners
    {
        // The host each API answers on -> the host of the short URLs it issues.
        static readonly Dictionary<string, string> ShortHosts = new Dictionary<string, string>
        {
            { "api.bit.ly", "bit.ly" }, { "api.j.mp", "j.mp" }, { "ux.nu", "ux.nu" }, { "is.gd", "is.gd" },
            { "tinyurl.com", "tinyurl.com" }, { "tweetburner.com", "twurl.nl" }, { "goo.gl", "goo.gl" }, { "p.tl", "p.tl" },
        };

        sealed class Link
        {
            public string LongURL;
            public int Visits;
        }

        // "host/code" -> the link it stands for.
        readonly Dictionary<string, Link> Links = new Dictionary<string, Link>();

        /// <summary>
        /// Answers the request when its host is a shortener's; false otherwise.
        /// </summary>
        public bool Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string host = request.Url.Host, path = request.Url.AbsolutePath;
            var query = request.QueryString;

            if ((host == "api.bit.ly" || host == "api.j.mp") && path == "/shorten")
            {
                var longURL = query["longUrl"];
                var error = string.IsNullOrEmpty(query["login"]) || string.IsNullOrEmpty(query["apiKey"]) ? "You must be authenticated to access shorten"
                    : string.IsNullOrEmpty(longURL) ? "longUrl is missing" : "";
                var results = new XElement("results");
                if (error == "")
                {
                    results.Add(new XElement("nodeKeyVal", new XElement("nodeKey", longURL), new XElement("shortUrl", Shorten(host, longURL))));
                }
                var answer = new XElement("bitly", new XElement("errorCode", error == "" ? "0" : "203"), new XElement("errorMessage", error),
                    results, new XElement("statusCode", error == "" ? "OK" : "ERROR"));
                StandInServer.Send(context, 200, "text/xml", answer.ToString());
            }
            else if (host == "ux.nu" && path == "/api/short")
            {
                SendShortened(context, host, query["url"]);
            }
            else if (host == "ux.nu" && path == "/hugeurl")
            {
                var link = Find(query["url"]);
                StandInServer.Send(context, link == null ? 404 : 200, "text/plain", link == null ? "not found" : link.LongURL);
            }
            else if (host == "is.gd" && path == "/api.php")
            {
                SendShortened(context, host, query["longurl"]);
            }
            else if (host == "tinyurl.com" && path == "/api-create.php")
            {
                SendShortened(context, host, query["url"]);
            }
            else if (host == "tweetburner.com" && path == "/links" && request.HttpMethod == "POST")
            {
                SendShortened(context, host, StandInServer.ReadForm(request)["link[url]"]);
            }
            else if (host == "goo.gl" && path == "/api/url" && request.HttpMethod == "POST")
            {
                var longURL = StandInServer.ReadForm(request)["url"];
                StandInServer.Send(context, 200, "application/json", string.IsNullOrEmpty(longURL) ? "{\"error_message\":\"url is missing\"}"
                    : "{\"short_url\":\"" + Shorten(host, longURL) + "\",\"added_to_history\":false}");
            }
            else if (host == "p.tl" && path == "/api/api_simple.php" && request.HttpMethod == "POST")
            {
                var longURL = StandInServer.ReadForm(request)["url"] ?? query["url"];
                if (string.IsNullOrEmpty(longURL))
                {
                    StandInServer.Send(context, 200, "application/json", "{\"status\":\"error\",\"message\":\"url is missing\"}");
                    return true;
                }
                var shortURL = Shorten(host, longURL);
                StandInServer.Send(context, 200, "application/json", string.Format("{{\"status\":\"ok\",\"long_url\":\"{0}\",\"short_url\":\"{1}\",\"counter\":{2}}}",
                    longURL.Replace("/", "\\/"), shortURL.Replace("/", "\\/"), Find(shortURL).Visits));
            }
            else if (ShortHosts.ContainsValue(host))
            {
                // A short URL: "/code" redirects to the long URL; on bit.ly and j.mp "/code+" is its info page.
                var info = (host == "bit.ly" || host == "j.mp") && path.EndsWith("+");
                var shortURL = "http://" + host + (info ? path.TrimEnd('+') : path);
                var link = Find(shortURL);
                if (link == null)
                {
                    StandInServer.Send(context, 404, "text/html", "<html><body>no such short URL: " + WebUtility.HtmlEncode(shortURL) + "</body></html>");
                }
                else if (info)
                {
                    StandInServer.Send(context, 200, "text/html", string.Format("<html><body><dl><dt>Long URL</dt><dd><a href=\"{0}\" onclick=\"javascript:document.location.href='{1}';\">{2}</a></dd>" +
                        "<dt>Clicks</dt><dd>{3}</dd></dl></body></html>", link.LongURL, shortURL, WebUtility.HtmlEncode(link.LongURL), link.Visits));
                }
                else
                {
                    lock (Links) link.Visits++;
                    context.Response.RedirectLocation = new System.Uri(link.LongURL).AbsoluteUri;
                    StandInServer.Send(context, 302, "text/html", "<html><body>moved to " + WebUtility.HtmlEncode(link.LongURL) + "</body></html>");
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Answers the new short URL as plain text, or 400 when no long URL was given. is.gd and
        /// tinyurl.com refuse a link of a URL shortener with an error text (status 200).
        /// </summary>
        void SendShortened(HttpListenerContext context, string apiHost, string longURL)
        {
            System.Uri longUri;
            if (string.IsNullOrEmpty(longURL))
            {
                StandInServer.Send(context, 400, "text/plain", "Error: no URL given");
            }
            else if ((apiHost == "is.gd" || apiHost == "tinyurl.com") && System.Uri.TryCreate(longURL, System.UriKind.Absolute, out longUri) && ShortHosts.ContainsValue(longUri.Host))
            {
                StandInServer.Send(context, 200, "text/plain", apiHost == "is.gd" ? "Error: Sorry, the URL you entered is on our internal blacklist. It may link to another URL redirection service." : "Error");
            }
            else
            {
                StandInServer.Send(context, 200, "text/plain", Shorten(apiHost, longURL));
            }
        }

        /// <summary>
        /// Returns the short URL of longURL on the API host's short host, issuing a new code the first time.
        /// </summary>
        string Shorten(string apiHost, string longURL)
        {
            var prefix = ShortHosts[apiHost] + "/";
            lock (Links)
            {
                foreach (var pair in Links)
                {
                    if (pair.Key.StartsWith(prefix) && pair.Value.LongURL == longURL) return "http://" + pair.Key;
                }
                var key = prefix + ToBase36(Links.Count + 1);
                Links.Add(key, new Link { LongURL = longURL });
                return "http://" + key;
            }
        }

        Link Find(string shortURL)
        {
            Link link;
            lock (Links)
            {
                return shortURL != null && Links.TryGetValue(shortURL.Replace("http://", "").TrimEnd('/'), out link) ? link : null;
            }
        }

        static string ToBase36(int n)
        {
            var code = "";
            for (; n > 0; n /= 36) code = "0123456789abcdefghijklmnopqrstuvwxyz"[n % 36] + code;
            return code;
        }
    }
}
