using System;
using System.Net;
using System.Text;
using System.Reflection;

namespace Solmetia.WinApp.Lib
{
    /// <summary>
    /// is.gdのURL短縮機能を提供します。
    /// </summary>
    public sealed class IsGdURLShortener : IURLShorten
    {
        /// <summary>
        /// A new client replaces this one on every call, after the old one is disposed, so cancel
        /// only reaches the latest request.
        /// </summary>
        private WebClient ShortenServiceConnector;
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
            // The event is raised only when a handler is attached.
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
        /// 指定されたURLをis.gdによって短縮します。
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
            string serviceURI = string.Format("http://is.gd/api.php?longurl={0}", Uri.EscapeDataString(url.ToString()));
            // api.php returns plain text that holds only the short URL or an error text, so the body
            // is parsed directly.
            string responseString = ShortenServiceConnector.DownloadString(serviceURI);

            // A URL that is.gd cannot shorten gets an error text such as "Error: ..." instead.
            Uri shortenURL = URLShortener.ParseShortURL(responseString);
            if (shortenURL == null)
            {
                throw new ArgumentException(responseString, "url");
            }
            return shortenURL;
        }

        /// <summary>
        /// 指定された短縮URLを, is.gdを使用して展開します。
        /// </summary>
        /// <param name="url">展開する短縮URL。</param>
        /// <returns>展開されたURL。</returns>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        /// <exception cref="ArgumentException">指定されたURLはis.gdによって短縮されていないURLです。</exception>
        public Uri ExpandURL(Uri url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            // Only the exact host is.gd is accepted.
            if (url.Host != "is.gd")
            {
                throw new ArgumentException("is.gdによって短縮されたURLではありません。", "url");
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
            // The body is ignored. WebClient keeps the last response in a private field (m_WebResponse
            // on .NET Framework, _webResponse on Mono), and that response's ResponseUri is the address
            // reached after redirects, which is the expanded URL.
            var response = fieldInfo.GetValue(this.ExpandServiceConnector) as HttpWebResponse;

            // If the field holds no HttpWebResponse, this line throws NullReferenceException.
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
            string serviceURI = string.Format("http://is.gd/api.php?longurl={0}", Uri.EscapeDataString(url.ToString()));
            // The handler is attached before the request starts, and each call gets a fresh client
            // with exactly one handler.
            this.ShortenServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                //エラー(回線切り替え等)
                if (e.Error != null)
                {
                    // Errors and cancellations go to the event, and the short URL is null.
                    OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, e.Error));
                    return;
                }

                // An error text instead of the short URL is reported as Error, as ShortenURL throws
                // it.
                Uri shortenURL = URLShortener.ParseShortURL(e.Result);
                if (shortenURL == null)
                {
                    OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, new ArgumentException(e.Result, "url")));
                    return;
                }
                OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, shortenURL, null));
            };

            this.ShortenServiceConnector.DownloadStringAsync(new Uri(serviceURI));
        }

        /// <summary>
        /// URLの非同期短縮を中止します。
        /// </summary>
        public void EndShortenURL()
        {
            // This throws NullReferenceException if no shorten client exists yet.
            this.ShortenServiceConnector.CancelAsync();
        }

        /// <summary>
        /// 非同期でURLを展開します。
        /// </summary>
        /// <param name="url">展開する短縮URL。</param>
        /// <exception cref="ArgumentNullException">nullが指定されました。</exception>
        /// <exception cref="ArgumentException">指定されたURLはis.gdによって短縮されていないURLです。</exception>
        public void BeginExpandURL(Uri url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            if (url.Host != "is.gd")
            {
                throw new ArgumentException("is.gdによって短縮されたURLではありません。", "url");
            }

            this.ExpandServiceConnector?.Dispose();
            //URL展開用Web
            this.ExpandServiceConnector = new WebClient
            {
                Encoding = Encoding.UTF8
            };

            //URL展開リクエスト
            string serviceURI = url.ToString();
            // As in ExpandURL, the expanded URL is taken from the final response address.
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
                // This reads the response of the same client that has just completed, after
                // redirects.
                var response = fieldInfo.GetValue(sender) as HttpWebResponse;

                OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, response.ResponseUri, null));
            };

            this.ExpandServiceConnector.DownloadStringAsync(new Uri(serviceURI));
        }

        /// <summary>
        /// URLの非同期展開を中止します。
        /// </summary>
        public void EndExpandURL()
        {
            // This throws NullReferenceException if no expand client exists yet.
            this.ExpandServiceConnector.CancelAsync();
        }
        #endregion

        #region 他のメンバ

        /// <summary>
        /// 使用しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Either client may be null if that operation was never used.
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
