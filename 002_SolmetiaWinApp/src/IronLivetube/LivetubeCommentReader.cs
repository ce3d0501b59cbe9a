/*
 * Reads a live stream's comments from livetube.cc by chaining page requests, and also logs in,
 * posts comments, marks or unmarks comments as banned and looks up where comments were posted
 * from. Loading starts from a page URL, whose HTML yields the stream id, or from the id itself.
 * After that, one WebClient fetches comment pages in a chain. Each completion parses its page,
 * appends to CommentContainer and requests the page after the last stored comment, until StopLoad
 * clears IsReading. Login stores cookies in GlobalValues.Setting.CredentialData, and ban, unban
 * and post requests send them back as a Cookie header; those requests use their own clients and
 * report only through events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Codeplex.Data;

namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// Comment numbers double as positions in CommentContainer. Ban marking, the ban callbacks and
    /// host tracing all index the list by number, and each next page is requested by the stored
    /// count, so comment n is expected at index n.
    /// </summary>
    public class LivetubeCommentReader
    {

        /// <summary>
        /// Read only by host tracing, which runs while IsLoading is set or Tags contain "traceip".
        /// It is dereferenced without a check, so it must be assigned before comments arrive.
        /// </summary>
        public LivetubeInformation LiveInfo;

        /// <summary>
        /// Set by LoadAsync(string) and cleared only by StopLoad. Every page completion checks it
        /// before requesting again, so clearing it ends the polling loop.
        /// </summary>
        public bool IsReading = false;
        public bool IsTracingIp = false;

        /// <summary>
        /// Used to build the moderation, posting and host-trace URLs; StopLoad empties it.
        /// </summary>
        private string StreamId;
        /// <summary>
        /// One client serves every page of a load. A WebClient can't run two requests at once, so
        /// each next request starts only from the previous completion.
        /// </summary>
        private WebClient CommentReader;
        /// <summary>
        /// The first comment page's address, on the selected server; later pages add their number.
        /// </summary>
        private string CommentsUrl;

        public List<LivetubeCommentData> CommentContainer
        {
            get { return fCommentContainer; }
            set { fCommentContainer = value; }
        }
        /// <summary>
        /// Replaced by a new empty list on every LoadAsync(string) and emptied by StopLoad.
        /// </summary>
        private List<LivetubeCommentData> fCommentContainer;

        /// <summary>
        /// Raised with false when no stream id is found or a 403/404 arrives before any comment is
        /// stored. Raised with true on each page that parses while nothing is stored yet, so it can
        /// repeat for a stream with no comments.
        /// </summary>
        public event Action<bool> OnLoaded;
        protected virtual void NotifyLoaded(bool success)
        {
            if (OnLoaded != null)
            {
                OnLoaded(success);
            }
        }

        public event Action<IEnumerable<LivetubeCommentData>> OnCaughtComment;
        protected virtual void NotifyCaughtComment(IEnumerable<LivetubeCommentData> additionalComments)
        {
            if (OnCaughtComment != null)
            {
                OnCaughtComment(additionalComments);
            }
        }

        public event Action<bool, Exception> OnPostCommentFinished;

        public event Action<int, bool, Exception> OnBanCommentFinished;

        public event Action<int, bool, Exception> OnUnBanCommentFinished;

        protected virtual void NotifyBanCommentFinished(int id, bool success, Exception error)
        {
            if (OnBanCommentFinished != null)
            {
                OnBanCommentFinished(id, success, error);
            }
        }

        protected virtual void NotifyUnBanCommentFinished(int id, bool success, Exception error)
        {
            if (OnUnBanCommentFinished != null)
            {
                OnUnBanCommentFinished(id, success, error);
            }
        }

        public event Action<string> OnStatusTextChanged;
        protected virtual void NotifyStatusTextChanged(string text)
        {
            if (OnStatusTextChanged != null)
            {
                OnStatusTextChanged(text);
            }
        }

        /// <summary>
        /// The flag is true when the error ends loading (stream page download, or a 403/404 comment
        /// page) and false when polling goes on.
        /// </summary>
        public event Action<Exception, bool> OnExceptionThrown;

        protected virtual void NotifyExceptionThrown(Exception exception, bool isCritical)
        {
            if (OnExceptionThrown != null)
            {
                OnExceptionThrown(exception, isCritical);
            }
        }

        public event Action<bool, Exception> OnLoginFinished;

        protected virtual void NotifyLoginFinished(bool success, Exception reasonOfError)
        {
            if (OnLoginFinished != null)
            {
                OnLoginFinished(success, reasonOfError);
            }
        }

        protected virtual void NotifyPostCommentFinished(bool success, Exception reasonOfError)
        {
            if (OnPostCommentFinished != null)
            {
                OnPostCommentFinished(success, reasonOfError);
            }
        }

        /// <summary>
        /// The first list holds numbers that lost their ban mark and the second holds numbers that
        /// gained one, both relative to the marks already stored.
        /// </summary>
        public event Action<IEnumerable<int>, IEnumerable<int>> OnBannedCommentsListRefreshed;

        protected virtual void NotifyBannedCommentsListFinished(IEnumerable<int> unBannedComments, IEnumerable<int> bannedComments)
        {
            if (OnBannedCommentsListRefreshed != null)
            {
                OnBannedCommentsListRefreshed(unBannedComments, bannedComments);
            }
        }

        public event Action<int, string> OnGetHostFinished;
        protected virtual void NotifyGetHostFinished(int id, string host)
        {
            if (OnGetHostFinished != null)
            {
                OnGetHostFinished(id, host);
            }
        }

        /// <summary>
        /// First stage of loading: downloads the stream page as UTF-8 text, and
        /// OnGetStreamIdFinished takes it from there.
        /// </summary>
        public void LoadAsync(Uri url)
        {

            NotifyStatusTextChanged("StreamID取得開始");

            using (var livetubeStreamIdDownloader = new WebClient { Encoding = Encoding.UTF8 })
            {

                livetubeStreamIdDownloader.DownloadStringCompleted += OnGetStreamIdFinished;
                livetubeStreamIdDownloader.DownloadStringAsync(url);

            }

        }

        private void OnGetStreamIdFinished(object arg, DownloadStringCompletedEventArgs e)
        {

            if (e == null) throw new ArgumentNullException("e");

            if (e.Error != null)
            {

                NotifyLoaded(false);
                NotifyStatusTextChanged("StreamID取得失敗");

                // A failed stream page is critical, and no comment loading starts.
                NotifyExceptionThrown(e.Error, true);

            }
            else
            {

                NotifyStatusTextChanged("StreamID取得成功");

                string html = e.Result;
                // Group 1 of GlobalValues.GetStreamIDPattern is taken as the id. With no match,
                // Groups[1].Value is empty, which the next check treats as failure.
                string id = Regex.Match(html, GlobalValues.GetStreamIDPattern).Groups[1].Value;

                // An empty id reports failure without raising an exception event.
                if (id == "")
                {

                    NotifyLoaded(false);
                    return;

                }

                NotifyStatusTextChanged("コメント取得準備中...");
                LoadAsync(id);

            }

        }

        /// <summary>
        /// Starts a fresh load: new list, new comment client and a request for the first page,
        /// which has no page suffix.
        /// </summary>
        public void LoadAsync(string streamId)
        {

            IsReading = true;

            StreamId = streamId;
            CommentContainer = new List<LivetubeCommentData>();

            CommentReader = new WebClient { Encoding = Encoding.UTF8 };
            CommentReader.DownloadStringCompleted += ParseComment;
            CommentReader.DownloadProgressChanged += CommentReaderProgressChanged;
            var url = string.Format(@"http://livetube.cc/stream/{0}.comments", streamId);
            if (GlobalValues.Setting.IsSelectServer)
            {
                switch (GlobalValues.Setting.SelectedServer)
                {
                    case LivetubeServers.Default:
                        url = url.Insert(7, "");
                        break;
                    case LivetubeServers.H:
                        url = url.Insert(7, "h.");
                        break;
                    case LivetubeServers.Large03:
                        url = url.Insert(7, "large03.");
                        break;
                    case LivetubeServers.Large04:
                        url = url.Insert(7, "large04.");
                        break;
                    case LivetubeServers.Large05:
                        url = url.Insert(7, "large05.");
                        break;
                    case LivetubeServers.Tes01:
                        url = url.Insert(7, "tes01.");
                        break;
                }
            }
            CommentsUrl = url;
            CommentReader.DownloadStringAsync(new Uri(url));

        }

        void CommentReaderProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // TotalBytesToReceive is -1 when the server sends no length, and the status then shows
            // "?".
            NotifyStatusTextChanged(string.Format("取得中...({0}%:{1}KB/{2}KB)", e.ProgressPercentage, e.BytesReceived, e.TotalBytesToReceive == -1 ? "?" : e.TotalBytesToReceive.ToString()));
        }

        /// <summary>
        /// Completion handler for every comment page, and the step that keeps the polling loop
        /// alive. Whether the page succeeded or failed, it ends by requesting again while IsReading
        /// holds.
        /// </summary>
        private void ParseComment(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {

                if (e.Error is WebException)
                {

                    // Only HTTP status errors are examined here; other WebException kinds go
                    // straight to the retry below without an event.
                    if ((e.Error as WebException).Status == WebExceptionStatus.ProtocolError)
                    {

                        var response = (e.Error as WebException).Response as HttpWebResponse;

                        switch (response.StatusCode)
                        {

                            // 403 and 404 end the load. Failure is reported as Loaded(false) only
                            // if nothing was loaded yet, then StopLoad clears IsReading so the
                            // retry below is skipped.
                            case HttpStatusCode.NotFound:
                            case HttpStatusCode.Forbidden:
                                if (CommentContainer.Count == 0)
                                {
                                    NotifyLoaded(false);
                                }
                                NotifyExceptionThrown(e.Error, true);
                                this.StopLoad();

                                break;

                            // Any other HTTP status is reported as non-critical, and the same page
                            // is requested again.
                            default:
                                NotifyExceptionThrown(e.Error, false);
                                break;

                        }

                    }

                }
                else
                {
                    NotifyExceptionThrown(e.Error, false);
                }

                if (IsReading)
                {
                    // Retries the same page: nothing was added, so the count and the URL are
                    // unchanged.
                    CommentReader.DownloadStringAsync(new Uri(CommentsUrl + "." + CommentContainer.Count));
                }

                return;

            }

            //コメント解析
            if (CommentContainer.Count == 0)
            {
                NotifyLoaded(true);
            }
            // Each match is one comment. Groups 7, 2, 9, 10/13, 14 and 15 give the number, ID,
            // broadcaster flag, name, time and text.
            var regex = new Regex(GlobalValues.ExtractCommentDataPattern);
            var extractedTextCollection = regex.Matches(e.Result);
            var additionalComments = from extractedText in extractedTextCollection.Cast<Match>()
                                     select new LivetubeCommentData
                                     {
                                         // The name is group 13 when non-empty, else group 10,
                                         // else empty. Text has <br/> turned into spaces before
                                         // HTML decoding. The time format has no year, so
                                         // ParseExact fills in the current one.
                                         Number = int.Parse(extractedText.Groups[7].Value),
                                         Name = HttpUtility.HtmlDecode((String.IsNullOrEmpty(extractedText.Groups[13].Value) ? (String.IsNullOrEmpty(extractedText.Groups[10].Value) ? "" : extractedText.Groups[10].Value) : extractedText.Groups[13].Value)),
                                         Text = HttpUtility.HtmlDecode(extractedText.Groups[15].Value.Replace("<br/>", " ")),
                                         PostedDate = DateTime.ParseExact(extractedText.Groups[14].Value, "M/d H:m:s", null),
                                         ID = extractedText.Groups[2].Value,
                                         ContributorCanBroadcasting = !(extractedText.Groups[9].Value.Length == 0)
                                     };
            // Links are reduced to their target: <a href="u" target="_blank">label</a> becomes u.
            additionalComments = additionalComments.Select(c => { c.Text = Regex.Replace(c.Text, @"<a href=""(.*?)"" target=""_blank"">(.*?)<\/a>", "$1"); return c; });
            // Made a list once, so the comments stored, notified and traced are the same objects.
            additionalComments = additionalComments.Distinct(c => c.Number).ToList();

            if (additionalComments.Any())
            {
                // With 10 stored and 3 new, the status shows 11～13. With a single new comment
                // while reading, it shows the new total, 11.
                if ((additionalComments.Count() == 1) && this.IsReading)
                {
                    NotifyStatusTextChanged(string.Format(@"コメント抽出完了({0})", CommentContainer.Count + additionalComments.Count()));
                }
                else
                {
                    NotifyStatusTextChanged(string.Format(@"コメント抽出完了({0}～{1})", CommentContainer.Count + 1, CommentContainer.Count + additionalComments.Count()));
                }
                // Stored before tracing starts, so each trace callback finds its comment at its
                // number.
                CommentContainer.AddRange(additionalComments);
                NotifyCaughtComment(additionalComments);

                // Only this page's numbers are queued for tracing.
                this.TraceIpAddressAsync(additionalComments.Select(d => d.Number));

            }

            //BanList解析
            string header = CommentReader.ResponseHeaders["X-JSON"];
            // The X-JSON response header holds a JSON object whose cc member lists every currently
            // banned comment number.
            DynamicJson banList = DynamicJson.Parse(header).cc;
            var banComments = banList.Deserialize<List<int>>();
            // Compares the stored marks with the server list. Marked numbers missing from the list
            // are unmarked, and listed numbers not yet marked are marked. Example: stored marks
            // {2,5} and server list {5,8} give unbanned [2] and newly banned [8].
            CommentContainer.Where(s => s.IsBanned).Select(s => s.Number).Let(recentBannedComments =>
            {

                // Each list is made at once, so the marks change whether or not anyone listens.
                var unBannedComments = (recentBannedComments.Except(banComments))
                .Do(i => CommentContainer[i].IsBanned = false).ToList();

                var newBannedComments = (banComments.Except(recentBannedComments))
                .Do(i => CommentContainer[i].IsBanned = true).ToList();

                NotifyBannedCommentsListFinished(unBannedComments, newBannedComments);

                return recentBannedComments;

            });
           

            //次のページ処理
            if (IsReading)
            {
                // Asks for comments after the last stored one; with 25 stored the URL ends in
                // .comments.25.
                CommentReader.DownloadStringAsync(new Uri(CommentsUrl + "." + CommentContainer.Count));
            }

        }

        /// <summary>
        /// Restarts a stalled poll. It needs the client and CommentsUrl that LoadAsync(string) sets
        /// up.
        /// </summary>
        public void RefreshConnection()
        {

            // A busy request is cancelled, and its completion requests the page again.
            if (CommentReader.IsBusy)
            {
                CommentReader.CancelAsync();
            }
            else
            {
                CommentReader.DownloadStringAsync(new Uri(CommentsUrl + "." + CommentContainer.Count));
            }

        }

        /// <summary>
        /// Does nothing unless a load is running. IsReading is cleared before cancelling, so the
        /// cancelled request's completion skips its retry.
        /// </summary>
        public void StopLoad()
        {

            if (this.IsReading)
            {

                this.IsReading = false;

                this.StreamId = "";

                if (CommentReader.IsBusy)
                {
                    CommentReader.CancelAsync();
                }

                CommentReader.Dispose();
                // Emptying the list makes pending trace callbacks drop their results, through
                // their count check.
                this.CommentContainer.Clear();

            }

        }

        /// <summary>
        /// Sends one moderation request per comment number, each on its own client, with the stored
        /// cookies. Returns false without sending if no cookies are stored or the list is empty.
        /// True only means the requests started; each outcome arrives through OnBanCommentFinished.
        /// </summary>
        public bool BanCommentAsync(IEnumerable<int> id)
        {

            if (GlobalValues.Setting.CredentialData.Length == 0)
            {
                return false;
            }
            else
            {

                if (id.Count() <= 0)
                {
                    return false;
                }

                id.ForEach(i =>
                {
                    var client = new WebClient { Encoding = Encoding.UTF8 };

                    client.DownloadStringCompleted += BanCommentCallBack;
                    client.Headers[HttpRequestHeader.Cookie] = string.Join(";", GlobalValues.Setting.CredentialData);

                    // The trailing -1 selects the ban request, while UnBanCommentAsync sends 1.
                    // The anonymous state carries the number and the client to the callback.
                    client.DownloadStringAsync(new Uri(string.Format(@"http://livetube.cc/stream/{0}.moder.{1}.-1", StreamId, i)),
                        new { id = i, client });
                });



                return true;
            }

        }

        private void BanCommentCallBack(object sender, DownloadStringCompletedEventArgs e)
        {

            dynamic userState = e.UserState;

            if (e.Error != null)
            {
                NotifyBanCommentFinished(userState.id, false, e.Error);
            }
            else
            {

                var result = e.Result;
                // Success is recognised only by this exact response text. Any other reply is
                // reported as a failure naming the comment number.
                if (result == "alert( 'マークしました(3)');")
                {
                    (CommentContainer[(int)userState.id]).IsBanned = true;
                    NotifyBanCommentFinished(userState.id, true, null);
                }
                else
                {
                    NotifyBanCommentFinished(userState.id, false, new Exception(@"コメントのBANに失敗しました(ID : " + userState.id));
                }

            }

            // Disposed in every branch, after reporting.
            userState.client.Dispose();

        }

        /// <summary>
        /// Mirror of BanCommentAsync with the same preconditions and return value, but it sends the
        /// unban request and reports through OnUnBanCommentFinished.
        /// </summary>
        public bool UnBanCommentAsync(IEnumerable<int> id)
        {

            if (GlobalValues.Setting.CredentialData.Length == 0)
            {
                return false;
            }
            else
            {

                if (id.Count() <= 0)
                {
                    return false;
                }

                id.ForEach(i =>
                {
                    var client = new WebClient { Encoding = Encoding.UTF8 };

                    client.DownloadStringCompleted += UnBanCommentCallBack;
                    client.Headers[HttpRequestHeader.Cookie] = string.Join(";", GlobalValues.Setting.CredentialData);

                    client.DownloadStringAsync(new Uri(string.Format(@"http://livetube.cc/stream/{0}.moder.{1}.1", StreamId, i)),
                        new { id = i, client });
                });



                return true;
            }

        }

        private void UnBanCommentCallBack(object sender, DownloadStringCompletedEventArgs e)
        {

            dynamic userState = e.UserState;

            if (e.Error != null)
            {
                NotifyUnBanCommentFinished(userState.id, false, e.Error);
            }
            else
            {

                var result = e.Result;
                // Only this exact reply counts as a successful unban and clears the stored mark.
                if (result == "alert( 'マークしました(0)');")
                {
                    (CommentContainer[(int)userState.id]).IsBanned = false;
                    NotifyUnBanCommentFinished(userState.id, true, null);
                }
                else
                {
                    NotifyUnBanCommentFinished(userState.id, false, new Exception(@"コメントのBAN解除に失敗しました(ID : " + userState.id + ")"));
                }

            }

            userState.client.Dispose();

        }

        /// <summary>
        /// Does nothing while cookies are stored, so logging in as someone else first needs Logout.
        /// </summary>
        public void LoginAsync(string userId, string password)
        {

            if (GlobalValues.Setting.CredentialData.Length == 0)
            {

                var client = new WebClient { Encoding = Encoding.UTF8 };
                client.UploadValuesCompleted += LoginCallBack;
                // The user id travels in the state so the callback can check which user the
                // returned page shows.
                client.UploadValuesAsync(new Uri(@"http://livetube.cc/login"), "POST", new NameValueCollection { { "user", userId }, { "password", password } }, new { UserID = userId, client });

            }

        }

        private void LoginCallBack(object sender, UploadValuesCompletedEventArgs e)
        {

            dynamic userState = e.UserState;

            if (e.Error != null)
            {
                NotifyLoginFinished(false, e.Error);
            }
            else
            {
                string html = Encoding.UTF8.GetString(e.Result);
                // The two known error texts are checked first. After that, login succeeds only if
                // the user name in the page's <h5><span id="u"> equals the id given.
                if (html.Contains(@"パスワードが違うようです。再度の入力をお願いします"))
                {
                    NotifyLoginFinished(false, new Exception("ユーザーIDとパスワードが一致しません"));
                }
                else if (html.Contains(@"ユーザが見つかりません。"))
                {
                    NotifyLoginFinished(false, new Exception("ユーザーIDが存在しません"));
                }
                else if (Regex.Match(html, @"<h5><span id=""u"">(.*?)</span></h5>").Groups[1].Value != userState.UserID)
                {
                    NotifyLoginFinished(false, new Exception("ログインに失敗しました"));
                }
                else
                {

                    string cookie = userState.client.ResponseHeaders[HttpResponseHeader.SetCookie];
                    // Set-Cookie can join several cookies with commas, but an expires date has one
                    // after its weekday (expires=Wed, ...), so a comma right after "expires=" and
                    // three characters is not a split point. Each cookie keeps only its text
                    // before the first ';', and '=' inside a value is rejoined: "a=b=c; path=/"
                    // becomes "a=b=c".
                    GlobalValues.Setting.CredentialData = Regex.Split(cookie, @"(?<!expires=.{3}),")
                        .Select(s => s.Split(';').First().Split('='))
                        .Select(xs => new { Name = xs.First(), Value = string.Join("=", xs.Skip(1).ToArray()) })
                        .Select(a => a.Name + "=" + a.Value).ToArray();

                    NotifyLoginFinished(true, null);
                }
            }

            userState.client.Dispose();

        }

        /// <summary>
        /// Clears the saved user id, password and cookies. An empty cookie array is what LoginAsync
        /// and the moderation methods test for.
        /// </summary>
        public void Logout()
        {

            GlobalValues.Setting.LivetubeUserID = "";
            GlobalValues.Setting.LivetubePassword = "";
            GlobalValues.Setting.CredentialData = new string[0];

        }

        /// <summary>
        /// Posts the name and text fields to the stream's comment URL with the stored cookies. The
        /// client itself is the callback state, so the callback can dispose it.
        /// </summary>
        public void PostCommentAsync(string text, string name)
        {

            var client = new WebClient { Encoding = Encoding.UTF8 };
            client.Headers[HttpRequestHeader.Cookie] = string.Join(";", GlobalValues.Setting.CredentialData);
            client.UploadValuesCompleted += PostCommentCallBack;
            client.UploadValuesAsync(new Uri(string.Format(@"http://livetube.cc/stream/{0}.comments", this.StreamId)), "POST", new NameValueCollection { { "name", name }, { "c", text } }, client);

        }

        private void PostCommentCallBack(object sender, UploadValuesCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                NotifyPostCommentFinished(false, e.Error);
                (e.UserState as WebClient).Dispose();
                return;
            }
            var html = Encoding.UTF8.GetString(e.Result);
            var regex = new Regex(GlobalValues.ExtractCommentDataPattern);

            // A reply matching the comment pattern counts as success. Otherwise only the one known
            // refusal text is a failure, and any other reply is also reported as success.
            if (!regex.IsMatch(html))
            {
                if (html == "alert( '現在コメントを書き込むことができません。');")
                {
                    NotifyPostCommentFinished(false, new Exception(@"配信者にBANされているためコメント出来ません。"));
                }
                else
                {
                    NotifyPostCommentFinished(true, null);
                }
            }
            else
            {
                NotifyPostCommentFinished(true, null);
            }

            (e.UserState as WebClient).Dispose();
        }

        /// <summary>
        /// Spaces host lookups three seconds apart. The timer fires at once and then every 3 s,
        /// each tick takes the next queued number, and TakeWhile ends the sequence at the first
        /// tick that finds the queue empty. ObserveOn runs each lookup on the caller's
        /// synchronization context. The sequence must be non-empty, since First and Last feed the
        /// status text; numbers 10 to 12 show as 11～13.
        /// </summary>
        private void TraceIpAddressAsync(IEnumerable<int> id)
        {

            NotifyStatusTextChanged(string.Format("書き込み元のトレース中...({0}～{1})", id.First() + 1, id.Last() + 1));

            var order = new Queue<int>(id);

            Observable
            .Timer(TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(3))
            .TakeWhile(a => order.Any())
            .Select(a => order.Dequeue())
            .ObserveOn(System.Threading.SynchronizationContext.Current)
        .Subscribe(s => TraceIpAddressAsync(s));

        }

        /// <summary>
        /// Looks up where one comment was posted from, but only while LiveInfo is loading or tagged
        /// "traceip".
        /// </summary>
        private void TraceIpAddressAsync(int id)
        {

            if (this.LiveInfo.IsLoading || LiveInfo.Tags.Contains("traceip"))
            {

                var client = new WebClient { Encoding = Encoding.UTF8 };
                client.DownloadStringCompleted += (s, e) =>
                {

                    client.Dispose();
                    // A comment no longer held (the live was closed meanwhile) is not traced.
                    if (e.Error != null || id >= this.CommentContainer.Count)
                    {
                        return;
                    }
                    else
                    {

                        // A not-recorded reply leaves Host unset and raises no event.
                        if (Regex.IsMatch(e.Result, @"alert\( '(.*?):\\r\\n記録されていません\(not recorded\)'\);"))
                        {
                            return;
                        }

                        // Group 1 is the address text before the parenthesised part. If the reply
                        // has neither form, Host becomes an empty string and the event still
                        // fires.
                        var host = Regex.Match(e.Result, @"alert\( '(?:.*?):\\r\\nIPアドレス : (.*?)\((.*?)\)'\);").Groups[1].Value;
                        this.CommentContainer[id].Host = host;

                        NotifyStatusTextChanged(string.Format("書き込み元のトレース完了({0})", id + 1));
                        NotifyGetHostFinished(id, host);

                    }

                };

                // The trace URL is the stream id, then .traceaddr., then the comment number.
                client.DownloadStringAsync(new Uri(@"http://livetube.cc/stream/" + this.StreamId + ".traceaddr." + id));

            }

        }

    }

}
