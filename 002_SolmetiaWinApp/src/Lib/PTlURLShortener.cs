/*
 * Shortens URLs through p.tl's simple API and expands p.tl short URLs by following the redirect.
 * The blocking methods return the result directly, while the Begin methods start a WebClient
 * operation and report the outcome through ShortenURLFinished or ExpandURLFinished. Each call
 * disposes the client held in the shorten or expand field and stores a new one, so the End methods
 * can only cancel the most recent operation of that kind. Shortening pulls short_url out of the
 * JSON reply with a regular expression, and expanding reads the final response URI through
 * reflection.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Solmetia.WinApp.Lib
{
    /// <summary>
    /// P.tlでURLを短縮する機能を提供するクラスです。
    /// </summary>
    public sealed class PTlURLShortener : IURLShorten, IDisposable
    {
        /// <summary>
        /// Stays null until the first shorten call, and each later call replaces it after disposing
        /// the previous client.
        /// </summary>
        private WebClient ShortenServiceConnector = null;
        private WebClient ExpandServiceConnector = null;
        /// <summary>
        /// Sent as the "key" parameter with every shorten request, stored exactly as passed to the
        /// constructor.
        /// </summary>
        private string ApiKey;



        public event ShortenURLFinishedEventHandler ShortenURLFinished;
        public event ExpandURLFinishedEventHandler ExpandURLFinished;



        /// <summary>
        /// <see cref="PTlURLShortener"/>のインスタンスを初期化します。
        /// </summary>
        public PTlURLShortener(string apiKey)
        {
            ApiKey = apiKey;
        }



        /// <summary>
        /// <see cref="ShortenURLFinished"/>イベントを呼び出します。
        /// </summary>
        /// <param name="e"><see cref="ShortenURLFinishedEventArgs"/>オブジェクト</param>
        private void OnShortenURLFinished(ShortenURLFinishedEventArgs e)
        {
            if (ShortenURLFinished != null)
                ShortenURLFinished(this, e);
        }

        /// <summary>
        /// <see cref="ExpandURLFinished"/>イベントを呼び出します。
        /// </summary>
        /// <param name="e"><see cref="ExpandURLFinishedEventArgs"/>オブジェクト</param>
        private void OnExpandURLFinished(ExpandURLFinishedEventArgs e)
        {
            if (ExpandURLFinished != null)
                ExpandURLFinished(this, e);
        }



        /// <summary>
        /// URLをP.tlで短縮します。
        /// </summary>
        /// <param name="url">P.tlで短縮するURL</param>
        /// <returns>短縮結果であるP.tlのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/></exception>
        public Uri ShortenURL(Uri url)
        {
            if (url == null) throw new ArgumentNullException("url");

            ShortenServiceConnector?.Dispose();
            ShortenServiceConnector = new WebClient { Encoding = Encoding.UTF8 };
            string Url = "http://p.tl/api/api_simple.php";
            NameValueCollection Parameter = new NameValueCollection();
            Parameter.Add("url", url.ToString());
            // The same collection is used as both the query string and the form body, so url and
            // key go out twice.
            Parameter.Add("key", ApiKey);
            ShortenServiceConnector.QueryString = Parameter;

            // UploadValues sends a POST with the form-encoded parameters and blocks until the
            // reply bytes arrive, which are decoded as UTF-8.
            string JSONResponse = Encoding.UTF8.GetString(this.ShortenServiceConnector.UploadValues(Url, Parameter));
            // The fields must come in exactly this order (status, long_url, short_url, counter)
            // with no whitespace between them, or the match fails and null is returned.
            Regex TargetRegex = new Regex("{\"status\":\"(.*?)\",\"long_url\":\"(.*?)\",\"short_url\":\"(.*?)\",\"counter\":(.*?)}");
            Match MatchResult = TargetRegex.Match(JSONResponse);

            return MatchResult.Success ? new Uri(string.Concat(MatchResult.Groups[3].Value.Where(c => c != '\\').ToArray())) : null;
        }

        /// <summary>
        /// P.tlで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        /// <exception cref="ArgumentException">P.tlによって短縮されたURLではない。</exception>
        public Uri ExpandURL(Uri url)
        {
            if (url == null) throw new ArgumentNullException("url");
            if (url.Host != "p.tl") throw new ArgumentException("p.tlによって短縮されたURLではありません。", "url");

            ExpandServiceConnector?.Dispose();
            ExpandServiceConnector = new WebClient { Encoding = Encoding.UTF8 };
            // The body is discarded; the download only serves to follow the redirect from the
            // short URL.
            this.ExpandServiceConnector.DownloadString(url);
            // This reads a non-public WebClient field, so it depends on the framework's internal
            // layout: m_WebResponse on .NET Framework, _webResponse on Mono.
            FieldInfo MemberInfo = typeof(WebClient).GetField("m_WebResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField) ?? typeof(WebClient).GetField("_webResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
            HttpWebResponse Response = MemberInfo.GetValue(this.ExpandServiceConnector) as HttpWebResponse;

            // ResponseUri is the address of the last response after redirects, which is the
            // expanded URL.
            return Response.ResponseUri;
        }



        /// <summary>
        /// URLをP.tlで短縮します。
        /// </summary>
        /// <param name="url">P.tlで短縮するURL</param>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public void BeginShortenURL(Uri url)
        {
            if (url == null) throw new ArgumentNullException("url");

            ShortenServiceConnector?.Dispose();
            ShortenServiceConnector = new WebClient { Encoding = Encoding.UTF8 };
            string Url = "http://p.tl/api/api_simple.php";
            NameValueCollection Parameter = new NameValueCollection();
            Parameter.Add("url", url.ToString());
            Parameter.Add("key", ApiKey);

            // The handler goes on a client created just above, so it fires only for this request,
            // and the captured url is echoed back in the event args.
            this.ShortenServiceConnector.UploadValuesCompleted += (sender, e) =>
            {
                if (e.Error != null)
                    this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, e.Error));
                else
                {
                    string JSONResponse = Encoding.UTF8.GetString(e.Result);
                    Regex TargetRegex = new Regex("{\"status\":\"(.*?)\",\"long_url\":\"(.*?)\",\"short_url\":\"(.*?)\",\"counter\":(.*?)}");
                    Match MatchResult = TargetRegex.Match(JSONResponse);

                    // No match yields an event with both the result and the error null, which
                    // tells it apart from a failed request.
                    if (MatchResult.Success)
                        this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, new Uri(string.Concat(MatchResult.Groups[3].Value.Where(c => c != '\\').ToArray())), null));
                    else
                        this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, null));
                }
            };

            // Set before the upload starts, matching the query string that ShortenURL sends.
            ShortenServiceConnector.QueryString = Parameter;
            this.ShortenServiceConnector.UploadValuesAsync(new Uri(Url), Parameter);
        }

        /// <summary>
        /// <see cref="BeginShortenURL"/>メソッドによって開始されらURLの短縮を中止します。
        /// </summary>
        public void EndShortenURL()
        {
            // Reaches only the client from the latest shorten call; an earlier client was already
            // disposed when that call replaced it.
            this.ShortenServiceConnector.CancelAsync();
        }



        /// <summary>
        /// P.tlで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <exception cref="ArgumentException">P.tlによって短縮されたURLではない。</exception>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public void BeginExpandURL(Uri url)
        {
            if (url == null) throw new ArgumentNullException("url");
            if (url.Host != "p.tl") throw new ArgumentException("p.tlによって短縮されたURLではありません。", "url");

            ExpandServiceConnector?.Dispose();
            ExpandServiceConnector = new WebClient { Encoding = Encoding.UTF8 };
            // As in ExpandURL, the result is the final response URI.
            string Url = url.ToString();

            this.ExpandServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                if (e.Error != null)
                    this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, e.Error));
                else
                {
                    // sender is the client that finished, so the response is read from that
                    // instance even if the field has since been replaced.
                    FieldInfo MemberInfo = typeof(WebClient).GetField("m_WebResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField) ?? typeof(WebClient).GetField("_webResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
                    HttpWebResponse Response = MemberInfo.GetValue(sender) as HttpWebResponse;
                    this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, Response.ResponseUri, null));
                }
            };

            this.ExpandServiceConnector.DownloadStringAsync(new Uri(Url));
        }

        /// <summary>
        /// <see cref="BeginExpandURL"/>メソッドによって開始されらURLの展開を中止します。
        /// </summary>
        public void EndExpandURL()
        {
            this.ExpandServiceConnector.CancelAsync();
        }



        /// <summary>
        /// Only the clients from the most recent calls are left to dispose; each call disposed the
        /// one before.
        /// </summary>
        public void Dispose()
        {
            // Each call already disposed the client before it, so only the clients from the latest
            // calls remain here.
            if (this.ShortenServiceConnector != null) this.ShortenServiceConnector.Dispose();
            if (this.ExpandServiceConnector != null) this.ExpandServiceConnector.Dispose();
        }
    }
}
