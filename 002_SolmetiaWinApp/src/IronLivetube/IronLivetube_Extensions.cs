/*
 * Holds network helpers for the live site. ErrorReportHelper posts an exception's text and reports
 * the outcome through a static event. SendersWiki downloads a wiki page in its constructor and
 * turns its links into a map from sender name to page. LivetubeMirrors is a plain data record.
 * LivetubeInformation polls a live page once a minute, scrapes title, author, tags, counts and a
 * comment rate from it, and raises events when it refreshes or when the page shows the ended
 * marker. Every download uses an asynchronous WebClient whose completion handler disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using Solmetia.WinApp.IronLivetube.Properties;

namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// <para>ネットワーク経由でエラー情報を送信するためのヘルパークラス</para>
    /// </summary>
    public class ErrorReportHelper
    {
        /// <summary>
        /// Raised with true when the upload succeeds and false when it fails; being static, every
        /// subscriber hears about every report.
        /// </summary>
        public static event Action<bool> ReportExceptionFinished;

        public static void ReportException(Exception ex)
        {
            // A new client is made for each report and is disposed in its completion handler,
            // since it must live until the asynchronous upload ends.
            WebClient wc = new WebClient { Encoding = Encoding.UTF8 };
            wc.UploadValuesCompleted += (s, e) =>
            {
                wc.Dispose();
                if (e.Error != null)
                {
                    if (ReportExceptionFinished != null) ReportExceptionFinished(false);
                }
                else
                {
                    if (ReportExceptionFinished != null) ReportExceptionFinished(true);
                }
            };
            // Posts a single form field named "exception" holding ex.ToString(), which includes
            // the stack trace; a null ex throws here before any upload starts.
            wc.UploadValuesAsync(new Uri("http://errorreport.example/ls_errors/lserr.php"),
                                 new System.Collections.Specialized.NameValueCollection {
                                     { "exception", ex.ToString() }
                                 });
        }
    }
    
    /// <summary>
    /// 動画配信者のWikiページへのリンクを取得するクラス
    /// </summary>
    public class SendersWiki
    {
        /// <summary>
        /// Empty until the download completes, and it stays empty if the download fails; on success
        /// it is replaced whole rather than filled in.
        /// </summary>
        public Dictionary<string, Uri> SendersWikiList = new Dictionary<string, Uri>();

        public SendersWiki()
        {
            WebClient wc = new WebClient { Encoding = Encoding.UTF8 };
            wc.DownloadStringCompleted += OnFinishedGetSendersWiki;
            // The download starts in the constructor, so the map fills in some time after the
            // object exists.
            wc.DownloadStringAsync(new Uri("http://www30.atwiki.jp/livetube/pages/11.html"));
        }

        void OnFinishedGetSendersWiki(object sender, DownloadStringCompletedEventArgs e)
        {
            (sender as WebClient).Dispose();
            if (e.Error != null) return;

            // Group 1 captures the href and group 2 the title text before its " (...)" suffix; the
            // pattern expects exactly four spaces between the two attributes.
            var regex = new Regex(@"<a href=""(.*?)""    title=""(.*?) \((?:.*?)\)"">(?:.*?)</a>");
            
            // Entries are deduplicated by sender first, because ToDictionary throws on a repeated
            // key.
            this.SendersWikiList = regex
                .Matches(e.Result).Cast<Match>()
                .Select(m => new
                {
                    url = m.Groups[1].Value,
                    sender = m.Groups[2].Value
                })
                .Distinct(xs => xs.sender)
                .ToDictionary(
                    i => i.sender,
                    i => new Uri(i.url)
                );
        }
    }

    /// <summary>
    /// 利用可能なミラーサーバー情報
    /// </summary>
    public class LivetubeMirrors
    {
        /// <summary>
        /// 利用可能なサーバのドメイン (例: sugoi.example.com)
        /// </summary>
        public string Host;
        /// <summary>
        /// leafchat(Java)を配信しているサーバーでないか。
        /// FLVのライブストリーミングを行うサーバーに、負荷分散目的でリダイレクトさせる。
        /// </summary>
        public bool IsLivetubesServer;
        /// <summary>
        /// 現在の帯域使用量(kb/秒)
        /// </summary>
        public int CurrentUsedBandWidth;
        /// <summary>
        /// 総配信帯域(kb/秒)
        /// </summary>
        public int CanUseBandWidth;
    }

    /// <summary>
    /// <para>ライブの情報全般を取得するヘルパークラス</para>
    /// <para>けしからん輩が大量にリロードすることでライブツブに負担が生じないよう、</para>
    /// <para>1分ごとにリロードが行われるようにしている。</para>
    /// </summary>
    public class LivetubeInformation
    {
        /// <summary>
        /// Subscription to the polling timer; disposing it stops further ticks.
        /// </summary>
        System.IDisposable Timer;
        public Uri LiveUrl;
        /// <summary>
        /// True from the start of each request until its completion handler ends.
        /// </summary>
        public bool IsLoading = false;

        public string LiveTitle { get; set; }
        public string LiveAuthor { get; set; }
        public int Listeners { get; set; }
        public int Visitors { get; set; }
        public string[] Tags { get; set; }
        /// <summary>
        /// Comment count divided by hours since release, set on each successful refresh.
        /// </summary>
        public Double CatchCommentsPerHour { get; set; }

        public event Action OnLiveEnded;
        public event Action OnInformationRefreshed;

        /// <summary>Liveの情報の読み込みを行う</summary>
        public void LoadAsync(Uri url)
        {
            // Later ticks request this address, so calling LoadAsync again switches polling to a
            // new live.
            LiveUrl = url;
            // A timer left from an earlier live (one whose comments failed to load) is stopped.
            if (Timer != null) Timer.Dispose();
            // Fires at once (due time zero) and then every minute. ObserveOn the caller's context runs
            // Elapsed, and so the events, on the calling (UI) thread.
            Timer = Observable
                .Timer(TimeSpan.FromSeconds(0), TimeSpan.FromMinutes(1))
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(_ => this.Elapsed());
        }

        /// <summary>キューに登録されているすべての情報の読み込みを中断する</summary>
        public void StopLoad()
        {
            this.IsLoading = false;
            // Stops later ticks only; a request already in flight still completes and can still
            // raise events.
            this.Timer.Dispose();
        }

        void Elapsed()
        {
            WebClient wc = new WebClient { Encoding = Encoding.UTF8 };
            wc.DownloadStringCompleted += GetLiveDataCompleted;
            this.IsLoading = true;
            // The client is passed as user state so that the completion handler can dispose it.
            wc.DownloadStringAsync(LiveUrl, wc);
        }

        void GetLiveDataCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // On a failed download nothing is raised; the next tick tries again.
            if (e.Error != null) { (e.UserState as WebClient).Dispose(); this.IsLoading = false; return; }

            // A page with this marker text counts as ended, and OnLiveEnded is raised; the timer
            // keeps running, so it is raised again on each later tick until StopLoad.
            if (e.Result.Contains("フラッシュ動画ファイル(FLV9)"))
            {
                NotifyLiveEnded();
            }
            else
            {
                // A page whose counts or release time do not parse is skipped; the next minute
                // tries again.
                try
                {
                    Regex.Match(HttpUtility.HtmlDecode(e.Result), @"<title>(.*?)</title>").Groups[1].Value.Let(m => {
                        // The title is "Livetube : title : author": the author follows the last
                        // colon and the title, which may hold colons itself, lies between the first
                        // and the last. A title with fewer than two colons throws.
                        this.LiveAuthor = m.Substring(m.LastIndexOf(':') + 1).Trim();
                        this.LiveTitle = m.Substring(m.IndexOf(':') + 1, m.LastIndexOf(':') - m.IndexOf(':') - 1).Trim();
                        return m;
                    });

                    // Tags come from the URL-decoded page: each is the text after "/tag." in a
                    // link's href.
                    Tags = Regex.Matches(HttpUtility.UrlDecode(e.Result), @"<a href=""/tag\.(.*?)"">")
                        .Cast<Match>()
                        .Select(m => m.Groups[1].Value)
                        .ToArray();

                    // If a span is missing, the group is empty and int.Parse throws before any event
                    // is raised.
                    this.Listeners = int.Parse(Regex.Match(e.Result, @"今見ている人の数 : <span id=""viewing"">(.*?)</span><br />").Groups[1].Value);
                    this.Visitors = int.Parse(Regex.Match(e.Result, @"見た人の数 : <span id=""view"">(.*?)</span><br />").Groups[1].Value);


                    // Declared double so that the division below is done in floating point.
                    double commentCount = int.Parse(Regex.Match(e.Result, @"コメント : <span id=""comments_num"">(.*?)</span><br />").Groups[1].Value);
                    // The release text is parsed as month/day year with a 24-hour time; a null
                    // provider means the current culture is used.
                    var releasedDateTime = DateTime.ParseExact(Regex.Match(e.Result,@"<span style=""display: block; text-align: right; font-size: smaller;"">リリース: (.*?)</span>").Groups[1].Value,
                                             "M/d yyyy, H:mm",
                                             null);

                    // For example, 120 comments on a live released 2.5 hours ago gives 120 / 2.5 =
                    // 48 per hour.
                    CatchCommentsPerHour = (commentCount / (DateTime.Now - releasedDateTime).TotalHours);

                    // Raised only after every field has parsed, so handlers never see a
                    // half-updated set.
                    NotifyInformationRefreshed();
                }
                catch (FormatException)
                {
                }
            }

            (e.UserState as WebClient).Dispose();
            // Reached on both the ended and the refreshed paths, including when parsing threw
            // FormatException.
            this.IsLoading = false;

        }

        /// <summary>
        /// Virtual, so a subclass can change how the end of a live is reported.
        /// </summary>
        protected virtual void NotifyLiveEnded()
        {
            if (OnLiveEnded != null) OnLiveEnded();
        }

        protected virtual void NotifyInformationRefreshed()
        {
            if (OnInformationRefreshed != null) OnInformationRefreshed();
        }
    }
}
