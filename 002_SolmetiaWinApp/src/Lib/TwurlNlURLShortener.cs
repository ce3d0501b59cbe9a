/*
 * Wraps the Tweetburner service behind IURLShorten. Shortening posts the long URL as a form field
 * to tweetburner.com and parses the plain-text reply with URLShortener.ParseShortURL. Expanding
 * requests the twurl.nl short URL and takes the expanded address from the final response that
 * WebClient keeps after following redirects, read through reflection. Each synchronous method has
 * a Begin counterpart that sends the same request on a new WebClient and reports the result or
 * error through ShortenURLFinished or ExpandURLFinished. One WebClient field serves shorten calls
 * and one serves expand calls; each call disposes and replaces its field, and the End methods and
 * Dispose act on whichever client is current.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Specialized;
using System.Reflection;

namespace Solmetia.WinApp.Lib
{
    /// <summary>
    /// Tweetburner(twurl.nl)のURL短縮機能を提供します。
    /// </summary>
    public sealed class TwurlNlURLShortener : IURLShorten
    {
        /// <summary>
        /// A new client replaces this one on every call, after the old one is disposed, so cancel
        /// only reaches the latest request.
        /// </summary>
        private WebClient ShortenServiceConnector;
        /// <summary>
        /// Expand-side counterpart of ShortenServiceConnector, replaced on each ExpandURL or
        /// BeginExpandURL call.
        /// </summary>
        private WebClient ExpandServiceConnector;

        #region WebAPI関連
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
            // With no subscriber attached, the outcome of a Begin call is simply dropped.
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
        /// 指定されたURLをTweetburner(twurl.nl)によって短縮します。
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
            string serviceURI = "http://tweetburner.com/links";
            // UploadValues sends this collection as a form-encoded POST body, so url.ToString()
            // needs no manual escaping, unlike a URL placed in a query string.
            var nvc = new NameValueCollection();
            nvc.Add("link[url]", url.ToString());
            // UploadValues returns raw bytes rather than a string, so the reply is decoded
            // explicitly as UTF-8 on the next line.
            var responseBytes = ShortenServiceConnector.UploadValues(serviceURI, nvc);
            string responseString = Encoding.UTF8.GetString(responseBytes);

            // A URL that twurl.nl cannot shorten gets an error text instead.
            Uri shortenURL = URLShortener.ParseShortURL(responseString);
            // ParseShortURL returns null when the reply is not a short URL; the reply text itself
            // becomes the exception message.
            if (shortenURL == null)
            {
                throw new ArgumentException(responseString, "url");
            }
            return shortenURL;
        }

        /// <summary>
        /// 指定された短縮URLを, twurl.nlを使用して展開します。
        /// </summary>
        /// <param name="url">展開する短縮URL。</param>
        /// <returns>展開されたURL。</returns>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        /// <exception cref="ArgumentException">指定されたURLはtwurl.nlによって短縮されていないURLです。</exception>
        public Uri ExpandURL(Uri url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            // Only a host of exactly twurl.nl is accepted, and the check happens before any
            // request is made.
            if (url.Host != "twurl.nl")
            {
                throw new ArgumentException("twurl.nlによって短縮されたURLではありません。", "url");
            }

            this.ExpandServiceConnector?.Dispose();
            //URL展開用Web
            this.ExpandServiceConnector = new WebClient
            {
                Encoding = Encoding.UTF8
            };

            //URL展開リクエスト
            this.ExpandServiceConnector.DownloadString(url);

            //レスポンスから展開したURLを抜き出す
            var fieldInfo = typeof(WebClient).GetField("m_WebResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField) ?? typeof(WebClient).GetField("_webResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
            // The body is unused. WebClient's private field m_WebResponse (_webResponse on Mono) holds
            // the last response, whose ResponseUri is the address after redirects, the expanded URL.
            var response = fieldInfo.GetValue(this.ExpandServiceConnector) as HttpWebResponse;

            return response.ResponseUri;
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
            string serviceURI = "http://tweetburner.com/links";
            var nvc = new NameValueCollection();
            nvc.Add("link[url]", url.ToString());
            // The handler goes on the new client before UploadValuesAsync starts, so each client
            // has exactly one handler and none is left over from earlier calls.
            this.ShortenServiceConnector.UploadValuesCompleted += (sender, e) =>
            {
                //エラー(回線切り替え等)
                if (e.Error != null)
                {
                    // On a transport error e.Result is not read, because WebClient throws when it
                    // is accessed after a failure. The error goes to subscribers with a null short
                    // URL.
                    OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, e.Error));
                    return;
                }

                // An error text instead of the short URL is reported as Error, as ShortenURL throws
                // it.
                string responseString = Encoding.UTF8.GetString(e.Result);
                // Uses the same UTF-8 decoding and parsing as ShortenURL, but a parse failure is
                // wrapped in the event instead of thrown.
                Uri shortenURL = URLShortener.ParseShortURL(responseString);
                if (shortenURL == null)
                {
                    OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, new ArgumentException(responseString, "url")));
                    return;
                }
                // Success case: the event carries the original URL and its short form, with a null
                // error.
                OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, shortenURL, null));
            };

            // Returns at once; the outcome arrives only through ShortenURLFinished.
            this.ShortenServiceConnector.UploadValuesAsync(new Uri(serviceURI), nvc);
        }

        /// <summary>
        /// URLの非同期短縮を中止します。
        /// </summary>
        public void EndShortenURL()
        {
            // Acts on the current client only, the one created by the most recent shorten call.
            this.ShortenServiceConnector.CancelAsync();
        }

        /// <summary>
        /// 非同期でURLを展開します。
        /// </summary>
        /// <param name="url">展開する短縮URL。</param>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        /// <exception cref="ArgumentException">指定されたURLはTweetburner(twurl.nl)によって短縮されていないURLです。</exception>
        public void BeginExpandURL(Uri url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            if (url.Host != "twurl.nl")
            {
                throw new ArgumentException("twurl.nlによって短縮されたURLではありません。", "url");
            }

            this.ExpandServiceConnector?.Dispose();
            //URL展開用Web
            this.ExpandServiceConnector = new WebClient
            {
                Encoding = Encoding.UTF8
            };

            //URL展開リクエスト
            string serviceURI = url.ToString();
            // As in ExpandURL, the result is the final address after redirects.
            this.ExpandServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                //エラー(回線切り替え等)
                if (e.Error != null)
                {
                    OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, e.Error));
                    return;
                }

                //展開したURLを抜き出し
                var fieldInfo = typeof(WebClient).GetField("m_WebResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField) ?? typeof(WebClient).GetField("_webResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
                // sender is the client that completed, so the response is read from it rather than
                // from ExpandServiceConnector, which a later call may already have replaced.
                var response = fieldInfo.GetValue(sender) as HttpWebResponse;

                // The event carries the original short URL and the address reached after
                // redirects, with no error.
                OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, response.ResponseUri, null));
            };

            // The download starts only after the handler is attached, so its completion is always
            // observed.
            this.ExpandServiceConnector.DownloadStringAsync(new Uri(serviceURI));
        }

        /// <summary>
        /// URLの非同期展開を中止します。
        /// </summary>
        public void EndExpandURL()
        {
            // Cancels only the expand request on the current client.
            this.ExpandServiceConnector.CancelAsync();
        }
        #endregion

        #region 他のメンバ

        /// <summary>
        /// 使用しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Each field stays null until its first call, so only clients that were actually
            // created are disposed.
            if (this.ShortenServiceConnector != null)
            {
                this.ShortenServiceConnector.Dispose();
            }
            if (this.ExpandServiceConnector != null)
            {
                this.ExpandServiceConnector.Dispose();
            }
        }
        #endregion
    }
}
