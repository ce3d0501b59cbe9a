using System;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Solmetia.WinApp.Lib
{
    /// <summary>
    /// goo.glでURLを短縮する機能を提供するクラスです。
    /// </summary>
    public sealed class GooGlURLShortener : IURLShorten, IDisposable
    {
        /// <summary>
        /// Each call disposes the WebClient in this field and replaces it with a new one, so
        /// EndShortenURL only ever reaches the client from the most recent call.
        /// </summary>
        private WebClient ShortenServiceConnector = null;
        private WebClient ExpandServiceConnector = null;



        /// <summary>
        /// Raised from the WebClient completion callback, so handlers may run on a different thread
        /// from the one that called BeginShortenURL.
        /// </summary>
        public event ShortenURLFinishedEventHandler ShortenURLFinished;
        public event ExpandURLFinishedEventHandler ExpandURLFinished;



        /// <summary>
        /// <see cref="GooGlURLShortener"/>のインスタンスを初期化します。
        /// </summary>
        public GooGlURLShortener()
        { }



        /// <summary>
        /// <see cref="ShortenURLFinished"/>イベントを呼び出します。
        /// </summary>
        /// <param name="e"><see cref="ShortenURLFinishedEventArgs"/>オブジェクト</param>
        private void OnShortenURLFinished(ShortenURLFinishedEventArgs e)
        {
            // With no subscribers the event is null, and raising it does nothing.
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
        /// URLをgoo.glで短縮します。
        /// </summary>
        /// <param name="url">goo.glで短縮するURL</param>
        /// <returns>短縮結果であるgoo.glのURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/></exception>
        public Uri ShortenURL(Uri url)
        {
            if (url == null) throw new ArgumentNullException("url");

            // A new client is made on every call; the earlier client held in this field is disposed
            // and can no longer be cancelled through this object.
            ShortenServiceConnector?.Dispose();
            ShortenServiceConnector = new WebClient { Encoding = Encoding.UTF8 };
            string Url = "http://goo.gl/api/url";
            NameValueCollection Parameter = new NameValueCollection();
            Parameter.Add("user", "toolbar@google.com");
            Parameter.Add("url", url.ToString());
            // The token is derived from the same string that is sent as "url", so both must come
            // from url.ToString().
            Parameter.Add("auth_token", this.GenerateAuthToken(url.ToString()));

            string JSONResponse = Encoding.UTF8.GetString(this.ShortenServiceConnector.UploadValues(Url, Parameter));
            // This matches only when short_url is the first key and is followed by a comma; any
            // other layout gives no match.
            Regex TargetRegex = new Regex("{\"short_url\":\"(.*?)\",");
            Match MatchResult = TargetRegex.Match(JSONResponse);

            // When nothing matches, the method returns null instead of throwing; new Uri throws if
            // the captured text is not an absolute URI.
            return MatchResult.Success ? new Uri(MatchResult.Groups[1].Value) : null;
        }

        /// <summary>
        /// goo.glで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <returns>実際のURL</returns>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        /// <exception cref="ArgumentException">goo.glによって短縮されたURLではない。</exception>
        public Uri ExpandURL(Uri url)
        {
            if (url == null) throw new ArgumentNullException("url");
            if (url.Host != "goo.gl") throw new ArgumentException("goo.glによって短縮されたURLではありません。", "url");

            ExpandServiceConnector?.Dispose();
            ExpandServiceConnector = new WebClient { Encoding = Encoding.UTF8 };
            // The body is thrown away; the request is made so that redirects are followed and the
            // final address can be read.
            this.ExpandServiceConnector.DownloadString(url);
            // This reads a non-public WebClient field that holds the last response, so it depends
            // on the framework's internal layout: m_WebResponse on .NET Framework, _webResponse on Mono.
            FieldInfo MemberInfo = typeof(WebClient).GetField("m_WebResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField) ?? typeof(WebClient).GetField("_webResponse", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
            HttpWebResponse Response = MemberInfo.GetValue(this.ExpandServiceConnector) as HttpWebResponse;

            // ResponseUri is the address reached after redirects, which is the expanded URL.
            return Response.ResponseUri;
        }



        /// <summary>
        /// URLをgoo.glで短縮します。
        /// </summary>
        /// <param name="url">goo.glで短縮するURL</param>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public void BeginShortenURL(Uri url)
        {
            if (url == null) throw new ArgumentNullException("url");

            ShortenServiceConnector?.Dispose();
            ShortenServiceConnector = new WebClient { Encoding = Encoding.UTF8 };
            string Url = "http://goo.gl/api/url";
            NameValueCollection Parameter = new NameValueCollection();
            Parameter.Add("user", "toolbar@google.com");
            Parameter.Add("url", url.ToString());
            Parameter.Add("auth_token", this.GenerateAuthToken(url.ToString()));

            // The handler is attached before the asynchronous call starts, so the completion
            // cannot be missed.
            this.ShortenServiceConnector.UploadValuesCompleted += (sender, e) =>
            {
                // On failure the result is null and the exception is passed on in the event args.
                if (e.Error != null)
                    this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, e.Error));
                else
                {
                    string JSONResponse = Encoding.UTF8.GetString(e.Result);
                    Regex TargetRegex = new Regex("{\"short_url\":\"(.*?)\",");
                    Match MatchResult = TargetRegex.Match(JSONResponse);

                    // A reply without short_url is reported with both the result and the error set
                    // to null.
                    if (MatchResult.Success)
                        this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, new Uri(MatchResult.Groups[1].Value), null));
                    else
                        this.OnShortenURLFinished(new ShortenURLFinishedEventArgs(url, null, null));
                }
            };

            this.ShortenServiceConnector.UploadValuesAsync(new Uri(Url), Parameter);
        }

        /// <summary>
        /// <see cref="BeginShortenURL"/>メソッドによって開始されらURLの短縮を中止します。
        /// </summary>
        public void EndShortenURL()
        {
            // This needs an earlier BeginShortenURL call, because the field stays null until then.
            this.ShortenServiceConnector.CancelAsync();
        }



        /// <summary>
        /// goo.glで短縮されたURLをオリジナルのURLに戻します。
        /// </summary>
        /// <param name="url">短縮URL</param>
        /// <exception cref="ArgumentException">goo.glによって短縮されたURLではない。</exception>
        /// <exception cref="ArgumentNullException"><paramref name="url"/>が<see langword="null"/>です。</exception>
        public void BeginExpandURL(Uri url)
        {
            if (url == null) throw new ArgumentNullException("url");
            if (url.Host != "goo.gl") throw new ArgumentException("goo.glによって短縮されたURLではありません。", "url");

            ExpandServiceConnector?.Dispose();
            ExpandServiceConnector = new WebClient { Encoding = Encoding.UTF8 };
            // As in ExpandURL, the expanded address is taken from the final response URI, not from
            // the body.
            string Url = url.ToString();

            this.ExpandServiceConnector.DownloadStringCompleted += (sender, e) =>
            {
                if (e.Error != null)
                    this.OnExpandURLFinished(new ExpandURLFinishedEventArgs(url, null, e.Error));
                else
                {
                    // This uses the same non-public response field as ExpandURL, read after the
                    // download has completed.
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
            // This needs an earlier BeginExpandURL call, because the field stays null until then.
            this.ExpandServiceConnector.CancelAsync();
        }



        /// <summary>
        /// Only the clients from the most recent calls are left to dispose; each call disposed the
        /// one before.
        /// </summary>
        public void Dispose()
        {
            if (this.ShortenServiceConnector != null) this.ShortenServiceConnector.Dispose();
            if (this.ExpandServiceConnector != null) this.ExpandServiceConnector.Dispose();
        }



        /// <summary>
        /// goo.gl用のアクセストークンを生成します。
        /// </summary>
        /// <param name="text">アクセストークンの生成に使う文字列</param>
        /// <returns>goo.glのアクセストークン</returns>
        private string GenerateAuthToken(string text)
        {
            // This is a hash that starts at 5381 and computes hash*33 + char for each character,
            // with each term masked to 32 bits.
            Int64 Hi32 = this.Djb2Hash(text);
            // This drops the two low bits and keeps 30 bits.
            Hi32 = (Hi32 >> 2) & 0x3FFFFFFF;
            // The next three lines each keep the low 6, 10 and 14 bits in turn and shift the bits
            // above them right by 4.
            Hi32 = ((Hi32 >> 4) & 0x3FFFFC0) | (Hi32 & 63);
            Hi32 = ((Hi32 >> 4) & 0x3FFC00) | (Hi32 & 1023);
            Hi32 = ((Hi32 >> 4) & 0x3C000) | (Hi32 & 16383);
            Int64 Lo32 = this.SdbmHash(text);
            // These lines interleave 4-bit groups: Hi32 groups go to bit positions 4, 12, 20 and
            // 28, and Lo32 groups go to 0, 8, 16 and 24, giving a value of at most 32 bits.
            Int64 OutNum = (((Hi32 >> 2) & 15) << 4) | (Lo32 & 15);
            OutNum |= (((Hi32 >> 6) & 15) << 12) | (((Lo32 >> 8) & 15) << 8);
            OutNum |= (((Hi32 >> 10) & 15) << 20) | (((Lo32 >> 16) & 15) << 16);
            OutNum |= (((Hi32 >> 14) & 15) << 28) | (((Lo32 >> 24) & 15) << 24);

            // The token is "7" followed by the check digit and then the decimal digits of OutNum.
            return "7" + GenerateSuffix(OutNum);
        }

        /// <summary>
        /// Each operand is masked to its low 32 bits before the addition; the sum can exceed 32
        /// bits and is masked again at the next call.
        /// </summary>
        private Int64 UInt32BitAdd(Int64 a, Int64 b, Int64 c)
        {
            Int64 r = 0;
            r += (a & 0xFFFFFFFF);
            r += (b & 0xFFFFFFFF);
            r += (c & 0xFFFFFFFF);

            return r;
        }

        private Int64 UInt32BitAdd(Int64 a, Int64 b, Int64 c, Int64 d)
        {
            Int64 r = 0;
            r += (a & 0xFFFFFFFF);
            r += (b & 0xFFFFFFFF);
            r += (c & 0xFFFFFFFF);
            r += (d & 0xFFFFFFFF);

            return r;
        }

        private string GenerateSuffix(Int64 value)
        {
            String signedText = value.ToString();
            // A value of zero or less is shifted up by 2^32 before the digits are checked; for
            // example, 0 becomes 4294967296.
            string digits = ((value > 0) ? value : value + 0x100000000).ToString();
            bool doubleDigit = false;
            Int64 check = 0;

            // Working from the rightmost digit, every second digit is doubled and the digits of
            // the result are summed; for example, 7 becomes 14, which becomes 1 + 4 = 5.
            for (int i = digits.Length - 1; i >= 0; i--)
            {
                Int64 digit = Int64.Parse(digits[i].ToString());
                if (doubleDigit)
                {
                    digit *= 2;
                    check += (long)Math.Floor((double)digit / 10) + (digit % 10);
                }
                else
                    check += digit;
                doubleDigit = !doubleDigit;
            }

            // The check digit brings the sum up to a multiple of 10; for example, a sum of 23
            // gives 7, and a sum of 30 gives 0.
            Int64 remainder = check % 10;
            check = 0;
            if (remainder != 0)
            {
                check = 10 - remainder;
                // When the signed text has an odd length, an odd digit first has 9 added and is
                // then halved; for example, 7 becomes 16, then 8.
                if ((signedText.Length % 2) == 1)
                {
                    if ((check % 2) == 1) check += 9;
                    check /= 2;
                }
            }
            digits = check.ToString();
            // The suffix is the check digit followed by the signed value, not the shifted value.
            digits += signedText;

            return digits;
        }

        private Int64 Djb2Hash(String text)
        {
            Int64 hash = 5381;
            // For example, "a" gives 5381*33 + 97 = 177670.
            for (int i = 0; i < text.Length; i++)
                hash = this.UInt32BitAdd(hash << 5, hash, text[i]);

            return hash;
        }

        private Int64 SdbmHash(String text)
        {
            Int64 hash = 0;
            // Each step computes char + hash*64 + hash*65536 - hash, which is hash*65599 + char with
            // each term masked to 32 bits.
            for (int i = 0; i < text.Length; i++)
                hash = this.UInt32BitAdd(text[i], hash << 6, hash << 16, -hash);

            return hash;
        }
    }
}
