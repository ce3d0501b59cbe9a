using System;

namespace Solmetia.WinApp.Lib
{
    /// <summary>
    /// URLの短縮と展開の機能を提供します。
    /// </summary>
    public static class URLShortener
    {
        /// <summary>
        /// URLをbit.lyで短縮します。
        /// </summary>
        /// <param name="url">bit.lyで短縮するURL</param>
        /// <param name="user">ユーザー名</param>
        /// <param name="apiKey">APIキー</param>
        /// <returns>短縮結果であるbit.lyのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ShortenByBitLy(this Uri url, string user, string apiKey)
        {
            // The using block disposes the shortener, and with it the shortener's web clients,
            // once the single blocking call returns.
            using (BitLyURLShortener Shortener = new BitLyURLShortener(user, apiKey))
            { return Shortener.ShortenURL(url); }
        }

        /// <summary>
        /// URLをj.mpで短縮します。
        /// </summary>
        /// <param name="url">j.mpで短縮するURL</param>
        /// <param name="user">ユーザー名</param>
        /// <param name="apiKey">APIキー</param>
        /// <returns>短縮結果であるj.mpのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ShortenByJMp(this Uri url, string user, string apiKey)
        {
            using (JMpURLShortener Shortener = new JMpURLShortener(user, apiKey))
            { return Shortener.ShortenURL(url); }
        }

        /// <summary>
        /// URLをux.nuで短縮します。
        /// </summary>
        /// <param name="url">ux.nuで短縮するURL</param>
        /// <returns>短縮結果であるux.nuのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/></exception>
        public static Uri ShortenByUxNu(this Uri url)
        {
            using (UxNuURLShortener Shortener = new UxNuURLShortener())
            { return Shortener.ShortenURL(url); }
        }

        /// <summary>
        /// URLをis.gdで短縮します。
        /// </summary>
        /// <param name="url">is.gdで短縮するURL</param>
        /// <returns>短縮結果であるis.gdのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/></exception>
        public static Uri ShortenByIsGd(this Uri url)
        {
            using (IsGdURLShortener Shortener = new IsGdURLShortener())
            { return Shortener.ShortenURL(url); }
        }

        /// <summary>
        /// URLをtinyurl.comで短縮します。
        /// </summary>
        /// <param name="url">tinyurl.comで短縮するURL</param>
        /// <returns>短縮結果であるtinyurl.comのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/></exception>
        public static Uri ShortenByTinyurlCom(this Uri url)
        {
            using (TinyurlComURLShortener Shortener = new TinyurlComURLShortener())
            { return Shortener.ShortenURL(url); }
        }

        /// <summary>
        /// URLをtwurl.nlで短縮します。
        /// </summary>
        /// <param name="url">twurl.nlで短縮するURL</param>
        /// <returns>短縮結果であるtwurl.nlのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/></exception>
        public static Uri ShortenByTwurlNl(this Uri url)
        {
            using (TwurlNlURLShortener Shortener = new TwurlNlURLShortener())
            { return Shortener.ShortenURL(url); }
        }

        /// <summary>
        /// URLをgoo.glで短縮します。
        /// </summary>
        /// <param name="url">goo.glで短縮するURL</param>
        /// <returns>短縮結果であるgoo.glのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/></exception>
        public static Uri ShortenByGooGl(this Uri url)
        {
            // This returns null when the goo.gl reply has no short_url value.
            using (GooGlURLShortener Shortener = new GooGlURLShortener())
            { return Shortener.ShortenURL(url); }
        }

        /// <summary>
        /// URLをp.tlで短縮します。
        /// </summary>
        /// <param name="url">p.tlで短縮するURL</param>
        /// <returns>短縮結果であるp.tlのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/></exception>
        public static Uri ShortenByPTl(this Uri url, string apiKey)
        {
            // The key is passed through unchecked and sent on the request.
            using (PTlURLShortener Shortener = new PTlURLShortener(apiKey))
            { return Shortener.ShortenURL(url); }
        }



        /// <summary>
        /// bit.lyで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <param name="user">ユーザー名</param>
        /// <param name="apiKey">APIキー</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ExpandFromBitLy(this Uri url, string user, string apiKey)
        {
            using (BitLyURLShortener Shortener = new BitLyURLShortener(user, apiKey))
            { return Shortener.ExpandURL(url); }
        }

        /// <summary>
        /// j.mpで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <param name="user">ユーザー名</param>
        /// <param name="apiKey">APIキー</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ExpandFromJMp(this Uri url, string user, string apiKey)
        {
            using (JMpURLShortener Shortener = new JMpURLShortener(user, apiKey))
            { return Shortener.ExpandURL(url); }
        }

        /// <summary>
        /// ux.nuで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ExpandFromUxNu(this Uri url)
        {
            using (UxNuURLShortener Shortener = new UxNuURLShortener())
            { return Shortener.ExpandURL(url); }
        }

        /// <summary>
        /// is.gdで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ExpandFromIsGd(this Uri url)
        {
            using (IsGdURLShortener Shortener = new IsGdURLShortener())
            { return Shortener.ExpandURL(url); }
        }

        /// <summary>
        /// tinyurl.comで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ExpandFromTinyurlCom(this Uri url)
        {
            using (TinyurlComURLShortener Shortener = new TinyurlComURLShortener())
            { return Shortener.ExpandURL(url); }
        }

        /// <summary>
        /// twurl.nlで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ExpandFromTwurlNl(this Uri url)
        {
            using (TwurlNlURLShortener Shortener = new TwurlNlURLShortener())
            { return Shortener.ExpandURL(url); }
        }

        /// <summary>
        /// goo.glで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ExpandFromGooGl(this Uri url)
        {
            // Only an exact "goo.gl" host is accepted; any other host throws ArgumentException
            // before any request is made.
            using (GooGlURLShortener Shortener = new GooGlURLShortener())
            { return Shortener.ExpandURL(url); }
        }

        /// <summary>
        /// p.tlで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public static Uri ExpandFromPTl(this Uri url, string apiKey)
        {
            // Only an exact "p.tl" host is accepted; the key plays no part in expansion.
            using (PTlURLShortener Shortener = new PTlURLShortener(apiKey))
            { return Shortener.ExpandURL(url); }
        }

        /// <summary>
        /// The short URL that a service answered as plain text, or null when the text is not an
        /// http or https address: an error text such as "Error: ..." can itself read as a URI.
        /// </summary>
        internal static Uri ParseShortURL(string text)
        {
            Uri shortURL;
            return Uri.TryCreate(text, UriKind.Absolute, out shortURL) && (shortURL.Scheme == Uri.UriSchemeHttp || shortURL.Scheme == Uri.UriSchemeHttps) ? shortURL : null;
        }
    }
}
