/*
 * Polls a broadcast feed at once and then every minute, turns its XML into LiveData items sorted
 * by start time, and reports which broadcasts appeared and disappeared since the previous poll.
 * BeginGetLiveSchedule starts the timer, and each tick starts a new download. Its completion
 * handler parses the feed, replaces LiveCollection, starts a thumbnail fetch for each newly seen
 * item and raises the status and result events. Items are matched across polls by LiveData
 * equality, that is Title and Author. EndGetLiveSchedule stops further ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using Solmetia.WinApp.IronLivetube.LSchedule.Properties;
using System.Net;
using System.Xml.Linq;
using System.Web;

namespace Solmetia.WinApp.IronLivetube.LSchedule
{
    /// <summary>
    /// 配信情報管理オブジェクト
    /// </summary>
    public class LiveDataBase
    {
        /// <summary>
        /// Receives the added and removed broadcasts, both as deferred queries that compute their
        /// items each time they are enumerated.
        /// </summary>
        public event Action<IEnumerable<LiveData>, IEnumerable<LiveData>> OnGetLiveDataFinished;
        public event Action<string> OnStatusTextChanged;
        /// <summary>
        /// Forwards each newly seen item's thumbnail completion, passing the item itself.
        /// </summary>
        public event Action<LiveData> OnGetThumbnailFinished; 
        public List<LiveData> LiveCollection
        {
            get { return this._LiveCollection; }
            set { this._LiveCollection = value; }
        }
        private List<LiveData> _LiveCollection = new List<LiveData>();

        /// <summary>
        /// 配信情報管理オブジェクトのコンストラクタ
        /// </summary>
        public LiveDataBase()
        {
            
        }

        /// <summary>
        /// 配信情報を取得する動作を開始します。
        /// </summary>
        public void BeginGetLiveSchedule()
        {
            // The first tick fires at once and then every 60 seconds. ObserveOn the caller's context runs
            // each request, and the events it raises, on the calling (UI) thread.
            GetDataTimer = Observable.Timer(TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(60))
                .ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(s =>
                {
                    NotifyOnStatusTextChanged("配信情報取得開始...");
                    var wc = new WebClient() { Encoding = Encoding.UTF8 };
                    wc.DownloadStringCompleted += OnGetLiveFeedFinished;
                    // Every tick builds its own WebClient, which the completion handler disposes;
                    // the feed address comes from the LiveFeedUrl application setting.
                    wc.DownloadStringAsync(new Uri(System.Configuration.ConfigurationManager.AppSettings["LiveFeedUrl"]));
                });
        }

        /// <summary>
        /// LTAggからのライブ配信情報の取得が終了したときに実行されます。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetLiveFeedFinished(object sender, DownloadStringCompletedEventArgs e)
        {    
            ((WebClient)sender).Dispose();
            // On a download error only the status text changes; LiveCollection is kept and no
            // added or removed lists are reported.
            if (e.Error == null)
            {
                List<LiveData> group;
                try
                {
                    var feed = XElement.Parse(e.Result);
                    // Broadcasts are ordered by start time, earliest first. The list is built once,
                    // so the items stored, reported and given thumbnails are the same instances.
                    group = (from xs in feed.Descendants("Live")
                             let start = DateTime.Parse(xs.Element("Start").Value)
                             orderby start
                             select new LiveData
                             {
                                 Title = HttpUtility.HtmlDecode(xs.Element("Title").Value),
                                 Author = HttpUtility.HtmlDecode(xs.Element("Author").Value),
                                 Url = new Uri(xs.Element("Url").Value),
                                 ThumbnailUrl = new Uri(xs.Element("ThumbnailUrl").Value),
                                 Tags = (from es in xs.Element("Tags").Elements("Tag") select es.Value).ToArray(),
                                 Listeners = int.Parse(xs.Element("Listeners").Value),
                                 Visitors = int.Parse(xs.Element("Visitors").Value),
                                 Comments = int.Parse(xs.Element("Comments").Value),
                                 Start = start
                             }).ToList();
                }
                catch (Exception)
                {
                    // Malformed XML, a missing element or a non-numeric count is reported like a
                    // failed download, and the stored list is kept.
                    NotifyOnStatusTextChanged("配信情報取得中にエラーが発生しました");
                    return;
                }
                // Except uses LiveData.Equals and GetHashCode, so new means a Title and Author
                // pair absent from the previous poll, yielded once even if the feed repeats it.
                // The old list object is captured here, so reassigning the field below does not
                // change the result.
                var new_live = group.Except(this._LiveCollection); // added
                new_live.ForEach(xs =>
                {
                    xs.OnGetThumbnailFinished += () =>
                    {
                        NotifyOnGetThumbnailFinished(xs);
                    };
                    xs.BeginGetThumbnail();
                });
                // Old items with no match in the new poll; the query holds the old list, so it can
                // still be enumerated after the field is replaced.
                var dead_live = this._LiveCollection.Except(group); //　removed
                // Broadcasts present in both polls are stored as the new instances with updated
                // counts, and these get no thumbnail request here.
                this._LiveCollection = group.ToList();
                NotifyOnStatusTextChanged("取得成功");
                // Raised after the field is replaced, so handlers that read LiveCollection see the
                // new list.
                NotifyOnGetLiveDataFinished(new_live, dead_live);
            }
            else
            {
                NotifyOnStatusTextChanged("配信情報取得中にエラーが発生しました");
            }
        }

        /// <summary>
        /// 配信情報を取得する動作を終了します。
        /// </summary>
        public void EndGetLiveSchedule()
        {
            // GetDataTimer is only assigned in BeginGetLiveSchedule, so that must run first.
            // Disposing stops later ticks, but a download already started still completes and
            // raises its events.
            GetDataTimer.Dispose();
        }

        protected virtual void NotifyOnGetLiveDataFinished(IEnumerable<LiveData> added, IEnumerable<LiveData> removed)
        {
            if (OnGetLiveDataFinished != null)
                OnGetLiveDataFinished(added, removed);
        }
        protected virtual void NotifyOnStatusTextChanged(string text)
        {
            if (OnStatusTextChanged != null) OnStatusTextChanged(text);
        }
        protected virtual void NotifyOnGetThumbnailFinished(LiveData data)
        {
            if (OnGetThumbnailFinished != null) OnGetThumbnailFinished(data);
        }
        public IDisposable GetDataTimer;
    }
}
