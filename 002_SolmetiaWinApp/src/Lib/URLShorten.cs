/*
 * Shortens and expands URLs through the bit.ly and ux.nu web services, each class implementing
 * IURLShorten and IDisposable. Both classes offer a blocking call and a Begin/End pair. Begin
 * starts DownloadStringAsync and reports through ShortenURLFinished or ExpandURLFinished, using
 * the event-args types that carry the input URL, the result and any error. Each instance holds one
 * WebClient for shortening and one for expanding, shared by the blocking and Begin calls of that
 * kind. The bit.ly class needs a user name and API key for its XML API and expands by reading an
 * HTML page, while ux.nu answers in plain text.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Web;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace Solmetia.WinApp.Lib 
{
    /// <summary>
    /// ShortenURLFinished イベントのデータを提供します。
    /// </summary>
    public class ShortenURLFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// この値は、短縮する前のURLを取得します。
        /// </summary>
        public Uri URLBeforeShortening { get; private set; }

        /// <summary>
        /// この値は、短縮した後のURLを取得します。
        /// </summary>
        public Uri URLAfterShortening { get; private set; }

        /// <summary>
        /// この値は、短縮するときに実行された操作に関連するエラーを取得します。
        /// </summary>
        public Exception Error { get; private set; }


        /// <summary>
        /// ShortenURLFinishedEventArgs のインスタンスを初期化します。
        /// </summary>
        /// <param name="urlBeforeShortening">短縮する前のURL</param>
        /// <param name="urlAfterShortening">短縮した後のURL</param>
        /// <param name="error">エラー</param>
        public ShortenURLFinishedEventArgs(Uri urlBeforeShortening, Uri urlAfterShortening, Exception error)
        {
            // The values are set only here, and the private setters keep them fixed once handlers
            // receive them. The shown callers pass either a shortened URL with a null Error, or a
            // null URL with an Error.
            this.URLBeforeShortening = urlBeforeShortening;
            this.URLAfterShortening = urlAfterShortening;
            this.Error = error;
        }
    }

    /// <summary>
    /// ExpandURLFinished イベントのデータを提供します。
    /// </summary>
    public class ExpandURLFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// この値は、展開する前のURLを取得します。
        /// </summary>
        public Uri URLBeforeExpanding { get; private set; }

        /// <summary>
        /// この値は、展開した後のURLを取得します。
        /// </summary>
        public Uri URLAfterExpanding { get; private set; }

        /// <summary>
        /// この値は、展開するときに実行された操作に関連するエラーを取得します。
        /// </summary>
        public Exception Error { get; private set; }


        /// <summary>
        /// ExpandURLFinishedEventArgs のインスタンスを初期化します。
        /// </summary>
        /// <param name="urlBeforeExpanding">展開する前のURL</param>
        /// <param name="urlAfterExpanding">展開した後のURL</param>
        /// <param name="error">エラー</param>
        public ExpandURLFinishedEventArgs(Uri urlBeforeExpanding, Uri urlAfterExpanding, Exception error)
        {
            // Besides the result-only and error-only cases, BitLyURLShortener passes both
            // URLAfterExpanding and Error as null when its page has no matching link. Handlers
            // must therefore check the URL as well as Error.
            this.URLBeforeExpanding = urlBeforeExpanding;
            this.URLAfterExpanding = urlAfterExpanding;
            this.Error = error;
        }
    }

    /// <summary>
    /// bit.ly (http://bit.ly) を使ってURLを短縮/展開する機能を実装します。
    /// </summary>
    public sealed class BitLyURLShortener : IURLShorten, IDisposable
    {
        /// <summary>
        /// Each field holds the latest client of its kind and is replaced by every call. It stays
        /// null until the first call of that kind.
        /// </summary>
        WebClient ShortenServiceConnector = null;
        WebClient ExpandServiceConnector = null;
        /// <summary>
        /// The constructor guarantees these are non-null and non-empty, and both are placed into
        /// every shorten request's query string.
        /// </summary>
        string User = null;
        string ApiKey = null;


        /// <summary>
        /// BitLyURLShortener クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="user">ユーザー名</param>
        /// <param name="apiKey">APIキー</param>
        /// <exception cref="System.ArgumentNullException">userがnullです。または、apiKeyがnullです。</exception>
        /// <exception cref="System.ArgumentException">userが空です。または、apiKeyが空です。</exception>
        public BitLyURLShortener(string user, string apiKey)
        {
            // Null is tested before empty, so each case gets its own exception type. An empty
            // string passes the null check and is caught by the next pair.
            if (user == null) {
                throw (new ArgumentNullException("user"));
            }

            if (apiKey == null) {
                throw (new ArgumentNullException("apiKey"));
            }

            if (user == string.Empty) {
                throw (new ArgumentException("ユーザー名を空にすることは出来ません。", "user"));
            }

            if (apiKey == string.Empty) {
                throw (new ArgumentException("APIキーを空にすることは出来ません。", "apiKey"));
            }

            this.User = user;
            this.ApiKey = apiKey;
        }


        /// <summary>
        /// URLを短縮する操作が完了した時に発生します。
        /// </summary>
        public event ShortenURLFinishedEventHandler ShortenURLFinished;

        /// <summary>
        /// URLを展開する操作が完了した時に発生します。
        /// </summary>
        public event ExpandURLFinishedEventHandler ExpandURLFinished;


        /// <summary>
        /// ShortenURLFinished イベントを発生させます。
        /// </summary>
        /// <param name="e">イベントのデータ</param>
        void OnShortenURLFinished(ShortenURLFinishedEventArgs e)
        {
            // With no subscribers the result is dropped. For Begin calls this runs inside
            // DownloadStringCompleted, which WebClient raises on the synchronization context
            // captured when the request started. A WinForms caller on the UI thread therefore gets
            // its handler on that thread.
            if (this.ShortenURLFinished != null) {
                this.ShortenURLFinished(this, e);
            }
        }

        /// <summary>
        /// ExpandURLFinished イベントを発生させます。
        /// </summary>
        /// <param name="e">イベントのデータ</param>
        void OnExpandURLFinished(ExpandURLFinishedEventArgs e)
        {
            if (this.ExpandURLFinished != null) {
                this.ExpandURLFinished(this, e);
            }
        }


        /// <summary>
        /// URLを短縮します。
        /// </summary>
        /// <param name="url">短縮するURL</param>
        /// <returns>短縮された後のURL</returns>
        /// <exception cref="System.ArgumentNullException">urlがnullです。</exception>
        /// <exception cref="System.Net.WebException">bit.ly API サーバーへの接続でエラーが発生しました。</exception>
        public Uri ShortenURL(Uri url)
        {
            if (url == null) {
                throw (new ArgumentNullException("url"));
            }

            // A new client is made on each call and stored in the field, after the previous one is
            // disposed. EndShortenURL reaches only the most recent one.
            this.ShortenServiceConnector?.Dispose();
            // UTF-8 is set so the response bytes are decoded as UTF-8 text before XML parsing.
            this.ShortenServiceConnector = new WebClient() { Encoding = Encoding.UTF8 };

            // The long URL is escaped as one data value so its own query does not split the bit.ly
            // query. For example, a URL ending in ?a=1&b=2 is sent ending in %3Fa%3D1%26b%3D2.
            var requestURL = string.Format("http://api.bit.ly/shorten?version=2.0.1&format=xml&login={0}&apiKey={1}&longUrl={2}", this.User, this.ApiKey, Uri.EscapeDataString(url.ToString()));
            // Blocks until the response arrives. A network or HTTP failure surfaces as a
            // WebException from this call.
            var responseXML = this.ShortenServiceConnector.DownloadString(requestURL);
            var resultXML = XDocument.Parse(responseXML);

            // Single throws InvalidOperationException if errorCode or errorMessage is missing, or
            // if it appears more than once anywhere in the document.
            var statusCode = resultXML.Descendants("errorCode").Single().Value;
            var statusText = resultXML.Descendants("errorMessage").Single().Value;

            // Any code other than "0" is an error, also when the message is empty.
            if (statusCode != "0") {
                throw (new WebException(string.Format("bit.ly APIがエラーを返しました。エラーコード : {0} エラーメッセージ : {1}", statusCode, statusText)));
            }

            // Reached only when the code is "0". shortUrl must likewise appear exactly once.
            var shortenedURL = resultXML.Descendants("shortUrl").Single().Value;

            // Throws UriFormatException if the returned text is not an absolute URL.
            return new Uri(shortenedURL);
        }

        /// <summary>
        /// 短縮されたURLを展開します。
        /// </summary>
        /// <param name="url">展開するURL</param>
        /// <returns>展開された後のURL</returns>
        /// <exception cref="System.ArgumentNullException">urlがnullです。</exception>
        /// <exception cref="System.ArgumentException">urlはbit.lyで短縮されたURLではありません。</exception>
        /// <exception cref="System.Net.WebException">bit.ly API サーバーへの接続でエラーが発生しました。</exception>
        public Uri ExpandURL(Uri url)
        {
            if (url == null) {
                throw (new ArgumentNullException("url"));
            }

            if (url.Host != "bit.ly") {
                throw (new ArgumentException("bit.lyによって短縮されたURLではありません。", "url"));
            }

            this.ExpandServiceConnector?.Dispose();
            this.ExpandServiceConnector = new WebClient() { Encoding = Encoding.UTF8 };

            // The page fetched is the short URL with "+" appended; for example, a path /abc
            // becomes /abc+. The pattern below searches that page's HTML, not an API response.
            var requestURL = string.Format("{0}+", url);
            var responseHTML = this.ExpandServiceConnector.DownloadString(requestURL);

            // The lazy group captures the href text up to the next quote, from a dd anchor whose
            // onclick points back to this same short URL. The URL is placed into the pattern as
            // its ToString text.
            var reg = new Regex(string.Format("<dd><a href=\"(.*?)\" onclick=\"javascript:document.location.href='{0}';\">", url));
            var match = reg.Match(responseHTML);

            // When there is no match this returns null rather than throwing, so callers must check
            // the result.
            return match.Success ? new Uri(match.Groups[1].Value) : null;
        }

        /// <summary>
        /// URLを非同期で短縮します。
        /// </summary>
        /// <param name="url">短縮するURL</param>
        /// <exception cref="System.ArgumentNullException">urlがnullです。</exception>
        public void BeginShortenURL(Uri url)
        {
            if (url == null) {
                throw (new ArgumentNullException("url"));
            }

            this.ShortenServiceConnector?.Dispose();
            this.ShortenServiceConnector = new WebClient() { Encoding = Encoding.UTF8 };

            var requestURL = string.Format("http://api.bit.ly/shorten?version=2.0.1&format=xml&login={0}&apiKey={1}&longUrl={2}", this.User, this.ApiKey, Uri.EscapeDataString(url.ToString()));

            // The handler is attached to the client created just above, so it fires once, for this
            // request only. It closes over url for the event data.
            this.ShortenServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                // When Error is set, reading e.Result would throw, so this branch reports only the
                // error, with no URL.
                if (e.Error != null) {
                    this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, e.Error));
                }

                else {
                    // A parse or Single failure here is passed as Error, as ShortenURL throws it; the
                    // event is raised outside the try, so a handler's own exception is not caught.
                    ShortenURLFinishedEventArgs result;
                    try {
                        var resultXML = XDocument.Parse(e.Result);

                        var statusCode = resultXML.Descendants("errorCode").Single().Value;
                        var statusText = resultXML.Descendants("errorMessage").Single().Value;

                        if (statusCode != "0") {
                            Exception error = new WebException(string.Format("bit.ly APIがエラーを返しました。エラーコード : {0} エラーメッセージ : {1}", statusCode, statusText));
                            result = new ShortenURLFinishedEventArgs(url, null, error);
                        }

                        else {
                            var shortenedURL = resultXML.Descendants("shortUrl").Single().Value;
                            result = new ShortenURLFinishedEventArgs(url, new Uri(shortenedURL), null);
                        }
                    }
                    catch (Exception ex) {
                        result = new ShortenURLFinishedEventArgs(url, null, ex);
                    }
                    this.OnShortenURLFinished(result);
                }
            };

            // Returns at once. The outcome arrives only through the handler above.
            this.ShortenServiceConnector.DownloadStringAsync(new Uri(requestURL));
        }

        /// <summary>
        /// 短縮URLの非同期処理を中止します。
        /// </summary>
        public void EndShortenURL()
        {
            // Cancels the pending request on the current client. WebClient still raises
            // DownloadStringCompleted for the cancelled request.
            this.ShortenServiceConnector.CancelAsync();
        }

        /// <summary>
        /// 短縮されたURLを非同期で展開します。
        /// </summary>
        /// <param name="url">展開するURL</param>
        /// <exception cref="System.ArgumentNullException">urlがnullです。</exception>
        /// <exception cref="System.ArgumentException">urlはbit.lyで短縮されたURLではありません。</exception>
        public void BeginExpandURL(Uri url)
        {
            if (url == null) {
                throw (new ArgumentNullException("url"));
            }

            if (url.Host != "bit.ly") {
                throw (new ArgumentException("bit.lyによって短縮されたURLではありません。", "url"));
            }

            this.ExpandServiceConnector?.Dispose();
            this.ExpandServiceConnector = new WebClient() { Encoding = Encoding.UTF8 };

            // Fetches the same "+" page as ExpandURL.
            var requestURL = string.Format("{0}+", url);

            this.ExpandServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                if (e.Error != null) {
                    this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, e.Error));
                }

                else {
                    // The pattern is built per completion from the captured url and matches the
                    // same dd anchor as ExpandURL.
                    var reg = new Regex(string.Format("<dd><a href=\"(.*?)\" onclick=\"javascript:document.location.href='{0}';\">", url));
                    var match = reg.Match(e.Result);

                    if (match.Success) {
                        this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, new Uri(match.Groups[1].Value), null));
                    }

                    else {
                        // When no link matches, both the URL and Error are null, which corresponds
                        // to ExpandURL returning null.
                        this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, null));
                    }
                }
            };

            this.ExpandServiceConnector.DownloadStringAsync(new Uri(requestURL));
        }

        /// <summary>
        /// 短縮URLの非同期処理を中止します。
        /// </summary>
        public void EndExpandURL()
        {
            // Acts only on the client created by the latest expand call.
            this.ExpandServiceConnector.CancelAsync();
        }

        /// <summary>
        /// 現在のインスタンスが use しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Only the latest client of each kind is held; each call disposed the one it replaced.
            if (this.ShortenServiceConnector != null) {
                // Each client is disposed only if some call created it; both fields start null.
                this.ShortenServiceConnector.Dispose();
            }

            if (this.ExpandServiceConnector != null) {
                this.ExpandServiceConnector.Dispose();
            }
        }
    }

    /// <summary>
    /// ux.nu (http://ux.nu) を使ってURLを短縮/展開する機能を実装します。
    /// </summary>
    public sealed class UxNuURLShortener : IURLShorten, IDisposable
    {
        /// <summary>
        /// Uses the same one-client-per-direction scheme as the bit.ly class, but needs no
        /// credentials.
        /// </summary>
        WebClient ShortenServiceConnector = null;
        WebClient ExpandServiceConnector = null;


        /// <summary>
        /// UxNuURLShortener クラスのインスタンスを初期化します。
        /// </summary>
        public UxNuURLShortener()
        {
        }


        /// <summary>
        /// URLを短縮する操作が完了した時に発生します。
        /// </summary>
        public event ShortenURLFinishedEventHandler ShortenURLFinished;

        /// <summary>
        /// URLを展開する操作が完了した時に発生します。
        /// </summary>
        public event ExpandURLFinishedEventHandler ExpandURLFinished;


        /// <summary>
        /// ShortenURLFinished イベントを発生させます。
        /// </summary>
        /// <param name="e">イベントのデータ</param>
        void OnShortenURLFinished(ShortenURLFinishedEventArgs e)
        {
            // Same delivery rule as in BitLyURLShortener: with no subscribers the result is
            // dropped.
            if (this.ShortenURLFinished != null) {
                this.ShortenURLFinished(this, e);
            }
        }

        /// <summary>
        /// ExpandURLFinished イベントを発生させます。
        /// </summary>
        /// <param name="e">イベントのデータ</param>
        void OnExpandURLFinished(ExpandURLFinishedEventArgs e)
        {
            if (this.ExpandURLFinished != null) {
                this.ExpandURLFinished(this, e);
            }
        }


        /// <summary>
        /// URLを短縮します。
        /// </summary>
        /// <param name="url">短縮するURL</param>
        /// <returns>短縮された後のURL</returns>
        /// <exception cref="System.ArgumentNullException">urlがnullです。</exception>
        /// <exception cref="System.Net.WebException">ux.nu API サーバーへの接続でエラーが発生しました。</exception>
        public Uri ShortenURL(Uri url)
        {
            if (url == null) {
                throw (new ArgumentNullException("url"));
            }

            this.ShortenServiceConnector?.Dispose();
            this.ShortenServiceConnector = new WebClient() { Encoding = Encoding.UTF8 };

            // format=plain asks for the short URL as the whole response body, so the body goes
            // straight to Uri with no parsing. The long URL is escaped as in the bit.ly request.
            var requestURL = string.Format("http://ux.nu/api/short?url={0}&format=plain", Uri.EscapeDataString(url.ToString()));
            var responseText = this.ShortenServiceConnector.DownloadString(requestURL);

            // Any body that is not an absolute URL, such as an error text, throws
            // UriFormatException here.
            return new Uri(responseText);
        }

        /// <summary>
        /// 短縮されたURLを展開します。
        /// </summary>
        /// <param name="url">展開するURL</param>
        /// <returns>展開された後のURL</returns>
        /// <exception cref="System.ArgumentNullException">urlがnullです。</exception>
        /// <exception cref="System.ArgumentException">urlはux.nuで短縮されたURLではありません。</exception>
        /// <exception cref="System.Net.WebException">ux.nu API サーバーへの接続でエラーが発生しました。</exception>
        public Uri ExpandURL(Uri url)
        {
            if (url == null) {
                throw (new ArgumentNullException("url"));
            }

            // Host is compared as an exact string, as in the bit.ly class.
            if (url.Host != "ux.nu") {
                throw (new ArgumentException("ux.nuによって短縮されたURLではありません。", "url"));
            }

            this.ExpandServiceConnector?.Dispose();
            this.ExpandServiceConnector = new WebClient() { Encoding = Encoding.UTF8 };

            // The short URL goes into the query as its ToString text, and the response body is
            // taken to be the full original URL.
            var requestURL = string.Format("http://ux.nu/hugeurl?url={0}", url);
            var responseText = this.ExpandServiceConnector.DownloadString(requestURL);

            return new Uri(responseText);
        }

        /// <summary>
        /// URLを非同期で短縮します。
        /// </summary>
        /// <param name="url">短縮するURL</param>
        /// <exception cref="System.ArgumentNullException">urlがnullです。</exception>
        public void BeginShortenURL(Uri url)
        {
            if (url == null) {
                throw (new ArgumentNullException("url"));
            }

            this.ShortenServiceConnector?.Dispose();
            this.ShortenServiceConnector = new WebClient() { Encoding = Encoding.UTF8 };

            var requestURL = string.Format("http://ux.nu/api/short?url={0}&format=plain", Uri.EscapeDataString(url.ToString()));

            // The handler belongs to this request's newly created client and captures url for the
            // event data.
            this.ShortenServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                if (e.Error != null) {
                    this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, e.Error));
                }

                else {
                    // A body that is not an absolute URL arrives as Error, as ShortenURL throws it.
                    Uri shortenedURL;
                    try {
                        shortenedURL = new Uri(e.Result);
                    }
                    catch (UriFormatException ex) {
                        this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, ex));
                        // Returning here keeps the success event below from also firing for the
                        // same request.
                        return;
                    }
                    this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, shortenedURL, null));
                }
            };

            this.ShortenServiceConnector.DownloadStringAsync(new Uri(requestURL));
        }

        /// <summary>
        /// 短縮URLの非同期処理を中止します。
        /// </summary>
        public void EndShortenURL()
        {
            // Cancels only the request started by the latest shorten call.
            this.ShortenServiceConnector.CancelAsync();
        }

        /// <summary>
        /// 短縮されたURLを非同期で展開します。
        /// </summary>
        /// <param name="url">展開するURL</param>
        /// <exception cref="System.ArgumentNullException">urlがnullです。</exception>
        /// <exception cref="System.ArgumentException">urlはux.nuで短縮されたURLではありません。</exception>
        public void BeginExpandURL(Uri url)
        {
            if (url == null) {
                throw (new ArgumentNullException("url"));
            }

            if (url.Host != "ux.nu") {
                throw (new ArgumentException("ux.nuによって短縮されたURLではありません。", "url"));
            }

            this.ExpandServiceConnector?.Dispose();
            this.ExpandServiceConnector = new WebClient() { Encoding = Encoding.UTF8 };

            var requestURL = string.Format("http://ux.nu/hugeurl?url={0}", url);

            this.ExpandServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                if (e.Error != null) {
                    this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, e.Error));
                }

                else {
                    // A body that is not an absolute URL arrives as Error, as ExpandURL throws it.
                    Uri expandedURL;
                    try {
                        expandedURL = new Uri(e.Result);
                    }
                    catch (UriFormatException ex) {
                        this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, ex));
                        // Returning here keeps the success event below from also firing for the
                        // same request.
                        return;
                    }
                    this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, expandedURL, null));
                }
            };

            this.ExpandServiceConnector.DownloadStringAsync(new Uri(requestURL));
        }

        /// <summary>
        /// 短縮URLの非同期処理を中止します。
        /// </summary>
        public void EndExpandURL()
        {
            // Cancels only the request started by the latest expand call.
            this.ExpandServiceConnector.CancelAsync();
        }

        /// <summary>
        /// 現在のインスタンスが use しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Each client is disposed only if some call created it; both fields start null.
            if (this.ShortenServiceConnector != null) {
                this.ShortenServiceConnector.Dispose();
            }

            if (this.ExpandServiceConnector != null) {
                this.ExpandServiceConnector.Dispose();
            }
        }
    }
}
