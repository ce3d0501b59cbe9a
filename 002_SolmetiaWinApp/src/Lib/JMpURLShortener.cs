/*
 * Wraps the j.mp service behind IURLShorten. Shortening sends the long URL, the stored login and
 * the API key to the shorten API, then reads errorCode, errorMessage and shortUrl from its XML
 * reply. Expanding downloads the info page reached by appending '+' to the short URL and pulls the
 * target out of the HTML with a regular expression. Each synchronous method has a Begin
 * counterpart that builds the same request and reports its outcome through ShortenURLFinished or
 * ExpandURLFinished instead of returning or throwing. Shorten calls and expand calls each own one
 * WebClient field; every call replaces that field, and EndShortenURL, EndExpandURL and Dispose act
 * on whatever client is current.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace Solmetia.WinApp.Lib
{
    /// <summary>
    /// j.mp(bit.ly)のURL短縮機能を提供します。
    /// </summary>
    public sealed class JMpURLShortener : IURLShorten
    {
        /// <summary>
        /// A new client replaces this one on every shorten call, after the old one is disposed, so
        /// EndShortenURL only reaches the most recent request.
        /// </summary>
        private WebClient ShortenServiceConnector;
        /// <summary>
        /// Replaced on each ExpandURL or BeginExpandURL call in the same way as the shorten client,
        /// so EndExpandURL reaches only the most recent expand request.
        /// </summary>
        private WebClient ExpandServiceConnector;

        /// <summary>
        /// Login name and API key are set once by the constructor and placed as given into every
        /// shorten query string.
        /// </summary>
        private string User;
        private string ApiKey;

        /// <param name="user">j.mpのユーザー名。</param>
        /// <param name="apiKey">j.mpのAPIキー。</param>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        public JMpURLShortener(string user, string apiKey)
        {
            // Null checks run before empty checks, so a null user is reported first even when
            // apiKey is also null or empty.
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            if (apiKey == null)
            {
                throw new ArgumentNullException("apiKey");
            }
            // Only the exact empty string is rejected here; a whitespace-only user or key passes.
            if (user == string.Empty)
            {
                throw new ArgumentException("ユーザー名を空にすることは出来ません。", "user");
            }
            if (apiKey == string.Empty)
            {
                throw new ArgumentException("APIキーを空にすることは出来ません。", "apiKey");
            }

            this.User = user;
            this.ApiKey = apiKey;
        }

        /// <summary>
        /// URLを短縮するリクエストが完了したときに発生します。
        /// </summary>
        public event ShortenURLFinishedEventHandler ShortenURLFinished;

        /// <summary>
        /// URL短縮の完了イベントを発生させます。
        /// </summary>
        /// <param name="e"></param>
        private void OnShortenURLFinished(ShortenURLFinishedEventArgs e)
        {
            if (this.ShortenURLFinished != null)
            {
                this.ShortenURLFinished(this, e);
            }
        }

        /// <summary>
        /// URLを展開するリクエストが完了したときに発生します。
        /// </summary>
        public event ExpandURLFinishedEventHandler ExpandURLFinished;

        /// <summary>
        /// URL展開の完了イベントを発生させます。
        /// </summary>
        /// <param name="e"></param>
        private void OnExpandURLFinished(ExpandURLFinishedEventArgs e)
        {
            if (this.ExpandURLFinished != null)
            {
                this.ExpandURLFinished(this, e);
            }
        }

        /// <summary>
        /// 指定されたURLをj.mpによって短縮します。
        /// </summary>
        /// <param name="url">短縮するURL。</param>
        /// <returns>短縮されたURL。</returns>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        /// <exception cref="ArgumentException">指定されたURLは短縮できないURLです。</exception>
        public Uri ShortenURL(Uri url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }

            this.ShortenServiceConnector?.Dispose();
            //URL短縮用Web
            this.ShortenServiceConnector = new WebClient
            {
                Encoding = Encoding.UTF8
            };

            //URL短縮リクエスト
            string serviceURI = string.Format("http://api.j.mp/shorten?version=2.0.1&format=xml&login={0}&apiKey={1}&longUrl={2}", this.User, this.ApiKey, Uri.EscapeDataString(url.ToString()));
            string responseString = ShortenServiceConnector.DownloadString(serviceURI);
            // A reply that is not well-formed XML makes XDocument.Parse throw out of this method
            // before any element is read.
            var xdoc = System.Xml.Linq.XDocument.Parse(responseString);

            // Single throws InvalidOperationException when the reply has no errorCode or
            // errorMessage element, or more than one. The test below compares raw text, so only
            // exactly "0" counts as success.
            string errorCode = xdoc.Descendants("errorCode").Single().Value;
            string errorMessage = xdoc.Descendants("errorMessage").Single().Value;

            //エラー
            if (errorCode != "0")
            {
                // Any errorCode other than "0" is an error, also when the message is empty.
                throw new WebException(string.Format("j.mp APIがエラーを返しました。エラーコード : {0} エラーメッセージ : {1}", errorCode, errorMessage));
            }

            // shortUrl is read only after errorCode was "0"; new Uri throws UriFormatException if
            // its text is not a valid absolute URI.
            string shortenURLString = xdoc.Descendants("shortUrl").Single().Value;
            return new Uri(shortenURLString);
        }

        /// <summary>
        /// 指定された短縮URLを, j.mpを使用して展開します。
        /// </summary>
        /// <param name="url">展開する短縮URL。</param>
        /// <returns>展開されたURL。</returns>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        /// <exception cref="ArgumentException">指定されたURLはj.mpによって短縮されていないURLです。</exception>
        public Uri ExpandURL(Uri url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            // Only a host of exactly j.mp is accepted, and the check happens before any request is
            // made.
            if (url.Host != "j.mp")
            {
                throw new ArgumentException("j.mpによって短縮されたURLではありません。", "url");
            }

            this.ExpandServiceConnector?.Dispose();
            //URL展開用Web
            this.ExpandServiceConnector = new WebClient
            {
                Encoding = Encoding.UTF8
            };

            //URL展開リクエスト
            string serviceURI = string.Format("{0}+", url); //j.mpは短縮URLの最後に'+'を付けるとinfoページが表示される
            string responseString = this.ExpandServiceConnector.DownloadString(serviceURI);

            //展開したURLを抜き出す
            var mr = new System.Text.RegularExpressions.Regex(string.Format("<dd><a href=\"(.*?)\" onclick=\"javascript:document.location.href='{0}';\">", url));
            // The pattern wants an anchor inside a dd element whose onclick sends the browser to
            // the given short URL. The lazy group stops at the first closing quote, so Groups[1]
            // holds only the href text.
            var m = mr.Match(responseString);
            if (m.Success)
            {
                return new Uri(m.Groups[1].Value);
            }
            // A page without that anchor gives null rather than an exception, so callers must
            // check the result.
            return null;
        }

        /// <summary>
        /// 非同期でURLを短縮します。
        /// </summary>
        /// <param name="url">短縮するURL。</param>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        public void BeginShortenURL(Uri url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }

            this.ShortenServiceConnector?.Dispose();
            //URL短縮用Web
            this.ShortenServiceConnector = new WebClient
            {
                Encoding = Encoding.UTF8
            };

            //URL短縮リクエスト
            string serviceURI = string.Format("http://api.j.mp/shorten?version=2.0.1&format=xml&login={0}&apiKey={1}&longUrl={2}", this.User, this.ApiKey, Uri.EscapeDataString(url.ToString()));
            // The handler is attached to the fresh client before the request starts, so each
            // client carries exactly one handler and the completion cannot be missed.
            this.ShortenServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                //エラー(回線切り替え等)
                if (e.Error != null)
                {
                    // On a transport error e.Result is not read, because WebClient throws when it
                    // is accessed after a failure. The error is passed to subscribers with a null
                    // short URL.
                    OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, e.Error));
                    return;
                }

                //j.mp返却
                // A reply that is not the expected XML is also reported through the event, as
                // ShortenURL throws it; the event is raised outside the try, so a handler's own
                // exception is not caught.
                Uri shortenURL;
                try
                {
                    var xdoc = System.Xml.Linq.XDocument.Parse(e.Result);
                    string errorCode = xdoc.Descendants("errorCode").Single().Value;
                    string errorMessage = xdoc.Descendants("errorMessage").Single().Value;

                    //エラー
                    if (errorCode != "0")
                    {
                        throw new WebException(string.Format("j.mp APIがエラーを返しました。エラーコード : {0} エラーメッセージ : {1}", errorCode, errorMessage));
                    }

                    string shortenURLString = xdoc.Descendants("shortUrl").Single().Value;
                    shortenURL = new Uri(shortenURLString);
                }
                catch (Exception ex)
                {
                    OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, ex));
                    return;
                }
                // This line is reached only when parsing succeeded, so the event carries the short
                // URL and a null error.
                OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, shortenURL, null));
            };

            this.ShortenServiceConnector.DownloadStringAsync(new Uri(serviceURI));
        }

        /// <summary>
        /// URLの非同期短縮を中止します。
        /// </summary>
        public void EndShortenURL()
        {
            // Cancels the request on the current client, the one created by the most recent
            // shorten call.
            this.ShortenServiceConnector.CancelAsync();
        }

        /// <summary>
        /// 非同期でURLを展開します。
        /// </summary>
        /// <param name="url">展開する短縮URL。</param>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        /// <exception cref="ArgumentException">指定されたURLはj.mpによって短縮されていないURLです。</exception>
        public void BeginExpandURL(Uri url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            if (url.Host != "j.mp")
            {
                throw new ArgumentException("j.mpによって短縮されたURLではありません。", "url");
            }

            this.ExpandServiceConnector?.Dispose();
            //URL展開用Web
            this.ExpandServiceConnector = new WebClient
            {
                Encoding = Encoding.UTF8
            };

            //URL展開リクエスト
            string serviceURI = string.Format("{0}+", url); //j.mpは短縮URLの最後に'+'を付けるとinfoページが表示される
            this.ExpandServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                //エラー(回線切り替え等)
                if (e.Error != null)
                {
                    OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, e.Error));
                    return;
                }

                //展開したURLを抜き出す
                var mr = new System.Text.RegularExpressions.Regex(string.Format("<dd><a href=\"(.*?)\" onclick=\"javascript:document.location.href='{0}';\">", url));
                // Applies the same pattern as ExpandURL, here to the downloaded info page.
                var m = mr.Match(e.Result);

                if (m.Success)
                {
                    var expandedURL = new Uri(m.Groups[1].Value);
                    OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, expandedURL, null));
                }
                else
                {
                    // No match is reported with both the expanded URL and the error set to null.
                    // Subscribers must read that pair as "target not found" rather than as a
                    // failure.
                    OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, null));
                }
            };

            // Returns at once; the outcome arrives only through ExpandURLFinished.
            this.ExpandServiceConnector.DownloadStringAsync(new Uri(serviceURI));
        }

        /// <summary>
        /// URLの非同期展開を中止します。
        /// </summary>
        public void EndExpandURL()
        {
            this.ExpandServiceConnector.CancelAsync();
        }

        /// <summary>
        /// 使用しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Each field stays null until its first shorten or expand call, so only clients that
            // were actually created are disposed.
            if (this.ShortenServiceConnector != null)
            {
                this.ShortenServiceConnector.Dispose();
            }
            if (this.ExpandServiceConnector != null)
            {
                this.ExpandServiceConnector.Dispose();
            }
        }
    }
}
