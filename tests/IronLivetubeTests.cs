using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Solmetia.WinApp.IronLivetube;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The comment viewer's jobs, through MainWindow and the classes it joins, against the stand-in's
    /// sample world; the windows run under Xvfb.
    /// </summary>
    public class IronLivetubeTests : IDisposable
    {
        // hoshino's live, tagged traceip; 山田花子's live.
        const string Morning = "a1b2c3d4e5f60", Game = "k7m8n9p0q1r2s";
        /// <summary>
        /// Field initialisers run before the constructor, so this holds the settings as they were
        /// before it replaces them; xUnit builds a new instance for each test, and Dispose restores
        /// them.
        /// </summary>
        readonly Settings Saved = GlobalValues.Setting;
        /// <summary>
        /// Each test's own synchronization context; Window installs it on the thread and Until
        /// waits through it.
        /// </summary>
        readonly Pump Context = new Pump();

        public IronLivetubeTests()
        {
            StandInHost.EnsureStarted();
            // Each test starts from default settings rather than from what an earlier test left.
            GlobalValues.Setting = new Settings();
        }

        public void Dispose()
        {
            GlobalValues.Setting = Saved;
            Context.Dispose();
        }

        void Until(Func<bool> done)
        {
            Pump.Until(done, Context);
        }

        static string Tag()
        {
            // Eight hex digits of a fresh GUID, so texts carrying it are unique among all comments
            // on the shared lives and Row finds at most one.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Posts a comment to the stand-in as another viewer would, logged in when a cookie is given.
        /// </summary>
        static void Post(string stream, string name, string text, string cookie = "")
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // Set even when empty; a logged-in post carries the cookie from Login, and without
                // it the post is not logged in.
                client.Headers[HttpRequestHeader.Cookie] = cookie;
                // An empty name with no login gives a comment that shows a poster ID instead of a
                // name, as the first test checks.
                client.UploadValues("http://livetube.cc/stream/" + stream + ".comments", new System.Collections.Specialized.NameValueCollection { { "name", name }, { "c", text } });
            }
        }

        static string Login(string user, string password)
        {
            using (var client = new WebClient())
            {
                client.UploadValues("http://livetube.cc/login", new System.Collections.Specialized.NameValueCollection { { "user", user }, { "password", password } });
                // Keeps only the name=value pair before the first ';' of Set-Cookie, ready for a
                // Cookie header; used only with a valid login, since with no Set-Cookie the header
                // is null and Split throws.
                return client.ResponseHeaders[HttpResponseHeader.SetCookie].Split(';')[0];
            }
        }

        MainWindow Window()
        {
            var window = new MainWindow();
            // From here on the thread's synchronization context is this test's Pump, the one Until
            // waits through.
            SynchronizationContext.SetSynchronizationContext(Context);
            window.Show();
            return window;
        }

        /// <summary>
        /// Runs a menu handler that shows the open dialog T, typing the text into its box.
        /// </summary>
        static void Open<T>(MainWindow window, string handler, string box, string text) where T : Form
        {
            // A WinForms timer ticks from the thread's message loop, a dialog's own loop included,
            // so it can find the dialog and fill it in while the handler call below has not yet
            // returned; every 50 ms it looks among the open forms for a T.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null) return;
                // Disposed before acting, so no later tick fills the box or clicks again.
                timer.Dispose();
                Pump.Field<TextBox>(dialog, box).Text = text;
                Pump.Call(dialog, "OpenLiveButton_Click");
            };
            timer.Start();
            Pump.Call(window, handler);
        }

        static void Close(MainWindow window)
        {
            Pump.Call(window, "CloseLiveMenuItem_Click");
            window.Dispose();
        }

        /// <summary>
        /// A window whose reader holds the comments, listed as they would arrive.
        /// </summary>
        MainWindow Filled(params LivetubeCommentData[] comments)
        {
            var window = Window();
            // The reader's container gets the same comments the handler is then told of, as
            // happens when comments come from a live.
            Pump.Field<LivetubeCommentReader>(window, "LivetubeComments").CommentContainer = comments.ToList();
            Pump.Call(window, "OnCaughtComment", (IEnumerable<LivetubeCommentData>)comments);
            return window;
        }

        static LivetubeCommentData C(int number, string text, string name = "", string id = "", int day = 1)
        {
            // Dated in month 12 of this year at 9:05, with the number as the seconds: C(2, "c",
            // "ann", "", 3) has day 3, hour 9, minute 5, second 2. A number of 60 or more would
            // make DateTime throw; the tests stay below that.
            return new LivetubeCommentData { Number = number, Text = text, Name = name, ID = id, PostedDate = new DateTime(DateTime.Now.Year, 12, day, 9, 5, number) };
        }

        static ListView List(MainWindow window)
        {
            return Pump.Field<ListView>(window, "LivetubeCommentsList");
        }

        static string[] Cells(ListViewItem row)
        {
            // Every cell's text in column order; cell 6 is the host column a trace fills in.
            return row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        static ListViewItem Row(MainWindow window, string text)
        {
            // Matches on the text column (cell 2). The result is null while the comment has not
            // arrived, which is what Until polls for, and SingleOrDefault throws if two rows share
            // a text.
            return List(window).Items.Cast<ListViewItem>().SingleOrDefault(r => r.SubItems[2].Text == text);
        }

        static string[] Numbers(MainWindow window, Func<ListViewItem, bool> which = null)
        {
            // Each row's first cell, the comment number, in the order the list shows.
            return List(window).Items.Cast<ListViewItem>().Where(which ?? (r => true)).Select(r => r.Text).ToArray();
        }

        static void Select(MainWindow window, params string[] texts)
        {
            // Clears first, so with no texts this only deselects.
            List(window).SelectedItems.Clear();
            foreach (var text in texts) Row(window, text).Selected = true;
        }

        [Fact]
        public void OpenByURL_ListsTheParsedComments_AndShowsTheLiveInformation()
        {
            var tag = Tag();
            // Three posts, made before the window opens: anonymous, named, and logged in as
            // hoshino, the live's author.
            Post(Morning, "", "anon " + tag + " http://example.com/a");
            Post(Morning, "太郎", "named " + tag);
            Post(Morning, "", "owner " + tag, Login("hoshino", "hoshi-pass"));
            var window = Window();
            try
            {
                // The live is opened by author and percent-escaped title rather than by stream ID.
                Open<OpenLiveFromURLWindow>(window, "OpenLiveFromURLMenu_Click", "URLTextBox", "http://livetube.cc/hoshino/" + Uri.EscapeDataString("朝の雑談"));
                var status = Pump.Field<ToolStripStatusLabel>(window, "LiveStatusText");
                // Waits for the last of the three posts and for the status line's counts, both of
                // which arrive after the window opens.
                Until(() => Row(window, "owner " + tag) != null && status.Text.StartsWith("[視/見]12/345 [流速(Livetube)]"));
                Assert.Equal("IronLivetube - hoshino : 朝の雑談", window.Text);

                var anon = Row(window, "anon " + tag + " http://example.com/a");
                var named = Row(window, "named " + tag);
                var owner = Row(window, "owner " + tag);
                // The three posts went one after another, and xUnit runs a class's tests one at a
                // time, so they hold consecutive numbers: anon n, named n+1, owner n+2.
                Assert.Equal(int.Parse(anon.Text) + 2, int.Parse(owner.Text));
                // The date cell reads month/day, then hours, minutes and seconds.
                Assert.Matches(@"^\d+/\d+ \d+:\d\d:\d\d$", anon.SubItems[4].Text);
                // An anonymous poster has no name, and a named one has no ID.
                Assert.Equal(new[] { "", "" }, new[] { anon.SubItems[3].Text, named.SubItems[5].Text });
                // In place of a name, the anonymous row shows an eight-character ID.
                Assert.Matches("^.{8}$", anon.SubItems[5].Text);
                // A posted name is bold; the logged-in author's row shows the user ID hoshino, in
                // green, though the name was left empty.
                Assert.Equal(new object[] { "太郎", true, "hoshino", Color.Green }, new object[] { named.SubItems[3].Text, named.SubItems[3].Font.Bold, owner.SubItems[3].Text, owner.SubItems[3].ForeColor });
                // Green marks only the broadcaster, not every named poster.
                Assert.NotEqual(Color.Green, named.SubItems[3].ForeColor);
            }
            finally
            {
                Close(window);
            }
        }

        [Fact]
        public void OpenByStreamID_ListsTheComments_AndShowsTheLiveInformation()
        {
            var tag = Tag();
            Post(Game, "ファン", "hello " + tag);
            var window = Window();
            var notified = new List<LivetubeCommentData>();
            // Subscribed before the live opens, so every batch the reader tells of is collected.
            Pump.Field<LivetubeCommentReader>(window, "LivetubeComments").OnCaughtComment += comments => notified.AddRange(comments);
            try
            {
                Open<OpenLiveFromStreamIDWindow>(window, "OpenLiveFromStreamIDMenuItem_Click", "StreamIDTextBox", Game);
                // Waits for both the comment and the window title naming author and live.
                Until(() => Row(window, "hello " + tag) != null && window.Text == "IronLivetube - 山田花子 : ゲーム実況 その3");
                Assert.StartsWith("[視/見]30/1200 ", Pump.Field<ToolStripStatusLabel>(window, "LiveStatusText").Text);
                Assert.Equal("ファン", Row(window, "hello " + tag).SubItems[3].Text);
                // The comments held are the ones told of.
                Assert.Same(notified.Last(), Pump.Field<LivetubeCommentReader>(window, "LivetubeComments").CommentContainer.Last());

                // A search's hits go with the closed live: F3 in the live opened next finds nothing.
                Find(window, "hello " + tag, false, false);
                // Closes the live, not the window, so the same window opens the next live.
                Pump.Call(window, "CloseLiveMenuItem_Click");
                Open<OpenLiveFromStreamIDWindow>(window, "OpenLiveFromStreamIDMenuItem_Click", "StreamIDTextBox", Game);
                Until(() => Row(window, "hello " + tag) != null);
                Pump.Call(window, "FindNextMenuitem_Click");
                // No row is selected: Find had cleared the selection, and F3 found no hit to
                // select.
                Assert.Empty(Numbers(window, r => r.Selected));
            }
            finally
            {
                Close(window);
            }
        }

        [Fact]
        public void OpenDialogs_RefuseAnEmptyOrMalformedEntry_AndHandOnAValidOne()
        {
            // A host other than livetube.cc's is malformed; a subdomain of it is accepted.
            using (var dialog = new OpenLiveFromURLWindow())
                Validates(dialog, "URLTextBox", "http://example.com/hoshino", "http://h.livetube.cc/hoshino/x", "URLを入力してください。", "URLの形式が正しくありません。");
            // The bad stream ID is short and has a hyphen; Game is thirteen letters and digits.
            using (var dialog = new OpenLiveFromStreamIDWindow())
                Validates(dialog, "StreamIDTextBox", "a1b2-3", Game, "StreamIDを入力してください。", "StreamIDの形式が正しくありません。");
        }

        static void Validates(Form dialog, string box, string bad, string good, string emptyError, string badError)
        {
            // Entries go empty, bad, then good; the good one sets no new message, so the label
            // still shows the bad entry's error.
            foreach (var entry in new[] { Tuple.Create("", emptyError), Tuple.Create(bad, badError), Tuple.Create(good, badError) })
            {
                Pump.Field<TextBox>(dialog, box).Text = entry.Item1;
                Pump.Call(dialog, "OpenLiveButton_Click");
                // Messages come with four leading spaces.
                Assert.Equal("    " + entry.Item2, Pump.Field<Label>(dialog, "ErrorMessageTextBox").Text);
            }
            // A valid entry is handed on in the dialog's Tag, with DialogResult OK.
            Assert.Equal(new object[] { good, DialogResult.OK }, new object[] { dialog.Tag, dialog.DialogResult });
        }

        [Fact]
        public void Post_ShiftEnterSendsTheNameAndText_AndAnEmptyCommentShowsTheError()
        {
            var tag = Tag();
            var window = Window();
            try
            {
                Open<OpenLiveFromStreamIDWindow>(window, "OpenLiveFromStreamIDMenuItem_Click", "StreamIDTextBox", Game);
                Until(() => Pump.Field<SplitContainer>(window, "splitContainer1").Panel2.Enabled);
                var box = Pump.Field<TextBox>(window, "CommentTextBox");
                // Only a space and a newline, which counts as no text.
                box.Text = " \n";
                Pump.Call(window, "PostCommentButton_Click");
                Assert.Equal("    コメント本文が入力されていません。", Pump.Field<Label>(window, "PostCommentErrorLabel").Text);

                Pump.Field<TextBox>(window, "NameTextBox").Text = "poster";
                box.Text = "posted " + tag;
                // Shift+Enter in the comment box posts, the same as the button.
                Pump.Call(window, "CommentTextBox_KeyDown", null, new KeyEventArgs(Keys.Enter | Keys.Shift));
                // The box is emptied once the comment is sent, and the comment shows up under the
                // name typed.
                Until(() => Row(window, "posted " + tag) != null && box.Text == "");
                Assert.Equal("poster", Row(window, "posted " + tag).SubItems[3].Text);

                // Refreshing while the next page is awaited asks again, and comments still come.
                Pump.Call(window, "RefreshConnectionMenuItem_Click");
                // Posted from outside after the refresh, so it can only arrive through the request
                // made after it.
                Post(Game, "", "after refresh " + tag);
                Until(() => Row(window, "after refresh " + tag) != null);
            }
            finally
            {
                Close(window);
            }
        }

        [Fact]
        public void SettingsWindow_LogsIn_TellingTheThreeOutcomesApart_AndLogsOut()
        {
            // A fresh reader, not a window's, is enough for the settings window to log in with.
            using (var settings = new SettingsWindow(new LivetubeCommentReader()))
            {
                var status = Pump.Field<Label>(settings, "LoginStatusLabel");
                // Unknown user, wrong password, then the right one, each told apart by its own
                // status text.
                foreach (var attempt in new[] { new[] { "nobody", "x", "ログインに失敗しました: ユーザーIDが存在しません" },
                                                new[] { "hoshino", "x", "ログインに失敗しました: ユーザーIDとパスワードが一致しません" },
                                                new[] { "hoshino", "hoshi-pass", "hoshino でログインしています" } })
                {
                    Pump.Field<TextBox>(settings, "UserIDTextBox").Text = attempt[0];
                    Pump.Field<TextBox>(settings, "PasswordTextBox").Text = attempt[1];
                    Pump.Call(settings, "LoginButton_Click");
                    // Each attempt waits for its message before the next is typed.
                    Until(() => status.Text == attempt[2]);
                }
                Assert.Equal("hoshino", GlobalValues.Setting.LivetubeUserID);
                // The one credential stored is the sid cookie, in lower-case hex.
                Assert.Matches("^sid=[0-9a-f]+$", GlobalValues.Setting.CredentialData.Single());

                Pump.Call(settings, "LogoutButton_Click");
                // Logging out clears the status, user ID and credentials together.
                Assert.Equal(new object[] { "ログインしていません", "", 0 }, new object[] { status.Text, GlobalValues.Setting.LivetubeUserID, GlobalValues.Setting.CredentialData.Length });
            }
        }

        [Fact]
        public void BanAndUnban_GreyTheRow_AndSoDoesTheBanListSentWithTheComments()
        {
            var tag = Tag();
            // Two comments: one is banned from the window, the other from a second client.
            Post(Morning, "", "ban " + tag);
            Post(Morning, "", "list " + tag);
            var window = Window();
            try
            {
                Open<OpenLiveFromStreamIDWindow>(window, "OpenLiveFromStreamIDMenuItem_Click", "StreamIDTextBox", Morning);
                Until(() => Row(window, "list " + tag) != null);
                // Logs in as hoshino, the author, through the reader itself, and waits until the
                // credential is held.
                Pump.Field<LivetubeCommentReader>(window, "LivetubeComments").LoginAsync("hoshino", "hoshi-pass");
                Until(() => GlobalValues.Setting.CredentialData.Length > 0);
                // Newest first, so a row's position is no longer its number.
                Pump.Call(window, "LivetubeCommentsList_ColumnClick", null, new ColumnClickEventArgs(0));
                // A row's ban shows as the background of its text cell.
                Func<string, Color> colour = text => Row(window, text).SubItems[2].BackColor;

                Select(window, "ban " + tag);
                Pump.Call(window, "MarkCommentAsNGMenuItem_Click");
                Until(() => colour("ban " + tag) == Color.Gray);
                // Only the banned comment is grey.
                Assert.Equal(new[] { Row(window, "ban " + tag).Text }, Numbers(window, r => r.SubItems[2].BackColor == Color.Gray));
                // The selection is unchanged, so this unbans the same comment.
                Pump.Call(window, "MarkCommentAsNotNGMenuItem_Click");
                Until(() => colour("ban " + tag) == SystemColors.Window);

                // The broadcaster bans and unbans from elsewhere: the next page's X-JSON list tells.
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.Cookie] = Login("hoshino", "hoshi-pass");
                    // The moderation address is the stream, .moder., the comment's number, and a
                    // last part: .-1 bans and .1 unbans, as the waits below show.
                    var moder = "http://livetube.cc/stream/" + Morning + ".moder." + Row(window, "list " + tag).Text;
                    client.DownloadString(moder + ".-1");
                    Until(() => colour("list " + tag) == Color.Gray);
                    client.DownloadString(moder + ".1");
                    Until(() => colour("list " + tag) == SystemColors.Window);

                    // The list marks the held comments even with no one listening for it.
                    var reader = Pump.Field<LivetubeCommentReader>(window, "LivetubeComments");
                    // Setting the event's backing field to null by reflection leaves the ban list
                    // with no subscriber.
                    typeof(LivetubeCommentReader).GetField("OnBannedCommentsListRefreshed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, null);
                    client.DownloadString(moder + ".-1");
                    // Here the container is indexed by comment number, so the row's number finds
                    // the comment to check.
                    Until(() => reader.CommentContainer[int.Parse(Row(window, "list " + tag).Text)].IsBanned);
                    // Unbanned again, so the comment is left as it was for any later test.
                    client.DownloadString(moder + ".1");
                }
            }
            finally
            {
                Close(window);
            }
        }

        [Fact]
        public void LiveInformation_PassesOverAPageWithoutItsCounts_AndLoadsAgain()
        {
            var page = Path.GetTempFileName();
            // A page with the live's title but none of the counts the reader looks for.
            File.WriteAllText(page, "<html><head><title>Livetube : 配信 : hoshino</title></head><body></body></html>");
            var info = new LivetubeInformation();
            var refreshed = false;
            info.OnInformationRefreshed += () => refreshed = true;
            try
            {
                // Loaded from a local file URI, with no server involved.
                info.LoadAsync(new Uri(page));
                // The author still comes out of the title, and loading ends.
                Until(() => info.LiveAuthor == "hoshino" && !info.IsLoading);
                // With no counts, the refreshed event is not raised.
                Assert.False(refreshed);
            }
            finally
            {
                // Stopped in any case, so a load left running does not outlive the test.
                info.StopLoad();
                File.Delete(page);
            }
        }

        [Fact]
        public void Comments_EqualByNumberNameAndText_HashAlike()
        {
            // Same number, name and text but a different ID and day: the set keeps one, so
            // equality and hash codes use only those three.
            Assert.Single(new HashSet<LivetubeCommentData> { C(1, "a", "太郎", "x1"), C(1, "a", "太郎", "y2", 2) });
        }

        [Fact]
        public void VoteBanOptions_ShowTheSavedPeriod()
        {
            // Set before the window is built, and the window shows the period from the settings;
            // NumericUpDown holds a decimal, hence 20m.
            GlobalValues.Setting.VoteValidityPeriod = 20;
            using (var window = new Solmetia.WinApp.IronLivetube.CommandOptionWindows.VoteBanCommandOptionWindow())
                Assert.Equal(20m, Pump.Field<NumericUpDown>(window, "VoteValidityPeriodTextBox").Value);
        }

        [Fact]
        public void Trace_FillsTheHostColumn_OfALiveTaggedTraceip()
        {
            // Morning's live is tagged traceip, which makes the viewer trace posters.
            Post(Morning, "", "trace " + Tag());
            var window = Window();
            try
            {
                Open<OpenLiveFromStreamIDWindow>(window, "OpenLiveFromStreamIDMenuItem_Click", "StreamIDTextBox", Morning);
                // Traces go out one every 3 seconds from the lowest number.
                Until(() => List(window).Items.Count > 0 && Cells(List(window).Items[0])[6] == "localhost");
                // The container's comment 0 has the same host.
                Assert.Equal("localhost", Pump.Field<LivetubeCommentReader>(window, "LivetubeComments").CommentContainer[0].Host);
            }
            finally
            {
                Close(window);
            }
        }

        [Fact]
        public void Reading_PassesEachNewCommentThroughTheTemplate_ToTheSpeechProgram()
        {
            var log = Path.GetTempFileName();
            // The assertions read from the log this variable names to see what reached the speech
            // program.
            Environment.SetEnvironmentVariable("SOFTALK_LOG", log);
            GlobalValues.Setting.SoftalkPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/softalk/softalk.sh"));
            GlobalValues.Setting.IsEnableReading = true;
            // Placeholders for the number, the poster with さん after the name, the text, and the
            // time as HH:mm.
            GlobalValues.Setting.ReadingTemplate = "{ResID}番 {Writer[さん]} {PostText} {PostDate[HH:mm]}";
            var tag = Tag();
            Post(Game, "", "old " + tag);
            var window = Window();
            try
            {
                Open<OpenLiveFromStreamIDWindow>(window, "OpenLiveFromStreamIDMenuItem_Click", "StreamIDTextBox", Game);
                Until(() => Row(window, "old " + tag) != null);
                // The slash in this text comes back as a full-width ／ in the log.
                Post(Game, "花子", "new/" + tag);
                // Waits until the speech program has received the new comment.
                Until(() => File.ReadAllText(log).Contains(tag));
                // The comments there at opening are not read (IsReadCommentAtFirst is off).
                Assert.Matches(@"^/T:0 /S:100 /W:\d+番 花子さん new／" + tag + @" \d\d:\d\d$", File.ReadAllLines(log).Single());
            }
            finally
            {
                Close(window);
                Environment.SetEnvironmentVariable("SOFTALK_LOG", null);
                File.Delete(log);
            }
        }

        [Fact]
        public void Settings_SavedToTheFile_LoadBackTheSame()
        {
            var s = GlobalValues.Setting;
            // Values set across the kinds of property saved: an enum, a string array, numbers,
            // strings and flags.
            s.CommentsSortOrder = SortOrder.Descending;
            s.CredentialData = new[] { "sid=1", "a=b" };
            s.SelectedServer = LivetubeServers.Large04;
            s.ShowCommentCount = 7;
            s.VoteValidityPeriod = 3;
            s.ReadingTemplate = "{PostText}";
            s.SoftalkPath = "/opt/softalk";
            s.IsLockSortOrder = s.IsSelectServer = s.IsEnableReading = true;
            s.IsShowAllComments = false;
            try
            {
                // Saved, replaced by a blank Settings, then loaded: the loaded object must be new
                // and equal to s property by property.
                GlobalValues.SaveSettings();
                GlobalValues.Setting = new Settings();
                GlobalValues.LoadSettings();
                Assert.NotSame(s, GlobalValues.Setting);
                // Every public property is compared, so one added to Settings is checked too.
                foreach (var p in typeof(Settings).GetProperties()) Assert.Equal(p.GetValue(s), p.GetValue(GlobalValues.Setting));
            }
            finally
            {
                // The file is removed so that no later run starts from these values.
                File.Delete(GlobalValues.SettingFilePath);
            }
        }

        [Fact]
        public void ColumnClick_SortsNumbersDatesAndNamesEmptyFirst_FlipsOnASecondClick_AndNotWhenLocked()
        {
            // Numbers 9, 10, 2; names empty, yui, ann; days 2, 1, 3.
            using (var window = Filled(C(9, "a", "", "", 2), C(10, "b", "yui", "", 1), C(2, "c", "ann", "", 3)))
            {
                // Sorted by number, ascending by default: 2, 9, 10, not the order given.
                Assert.Equal(new[] { "2", "9", "10" }, Numbers(window));
                Pump.Call(window, "LivetubeCommentsList_ColumnClick", null, new ColumnClickEventArgs(3));
                // By name, ascending, with the empty name first: 9 (empty), 2 (ann), 10 (yui).
                Assert.Equal(new[] { "9", "2", "10" }, Numbers(window));
                Pump.Call(window, "LivetubeCommentsList_ColumnClick", null, new ColumnClickEventArgs(3));
                // Clicking the same column again flips it to descending, and the order is saved in
                // the settings.
                Assert.Equal(new[] { "10", "2", "9" }, Numbers(window));
                Assert.Equal(SortOrder.Descending, GlobalValues.Setting.CommentsSortOrder);
                Pump.Call(window, "LivetubeCommentsList_ColumnClick", null, new ColumnClickEventArgs(4));
                // A new column keeps the descending order: days 3, 2, 1 give 2, 9, 10.
                Assert.Equal(new[] { "2", "9", "10" }, Numbers(window));
                // Newest first: a row without a date goes last.
                List(window).Items[0].SubItems[4].Text = "";
                List(window).Sort();
                // Row 2 lost its date, so it moves from first to last: 9, 10, 2.
                Assert.Equal(new[] { "9", "10", "2" }, Numbers(window));
                GlobalValues.Setting.IsLockSortOrder = true;
                Pump.Call(window, "LivetubeCommentsList_ColumnClick", null, new ColumnClickEventArgs(4));
                // With the order locked, a click on a column changes nothing.
                Assert.Equal(new[] { "9", "10", "2" }, Numbers(window));
            }
            // A saved descending order applies as soon as comments are listed.
            GlobalValues.Setting = new Settings { CommentsSortOrder = SortOrder.Descending };
            using (var window = Filled(C(9, "a"), C(10, "b"), C(2, "c")))
                Assert.Equal(new[] { "10", "9", "2" }, Numbers(window));
        }

        [Fact]
        public void Find_PlainAndRegex_HighlightsTheHits_AndNextAndPreviousWrapAround()
        {
            // Comments 0 to 3; only 3 has Apple as its name rather than in its text.
            using (var window = Filled(C(0, "Apple pie"), C(1, "banana"), C(2, "apple tart"), C(3, "cherry", "Apple")))
            {
                Func<string[]> selected = () => Numbers(window, r => r.Selected);
                Find(window, "apple", false, false);
                // With case kept, only 2 (apple tart) matches, and the first hit is selected.
                Assert.Equal(new[] { "2" }, selected());
                Find(window, "apple", true, false);
                // Ignoring case, 0, 2 and 3 match, the name counting too; the selection goes to
                // the first hit, 0.
                Assert.Equal(new[] { "0" }, selected());
                // Each hit's row has its text cell highlighted, row 3 included.
                Assert.Equal(new[] { "0", "2", "3" }, Numbers(window, r => r.SubItems[2].BackColor == Color.LemonChiffon));
                Pump.Call(window, "FindNextMenuitem_Click");
                Pump.Call(window, "FindNextMenuitem_Click");
                Pump.Call(window, "FindNextMenuitem_Click");
                // Three Nexts from 0 go to 2, then 3, then wrap back to 0.
                Assert.Equal(new[] { "0" }, selected());
                Pump.Call(window, "FindPreviousMenuItem_Click");
                // Previous from 0 wraps to the last hit, 3.
                Assert.Equal(new[] { "3" }, selected());

                // Opened again, the window keeps the hits: Next goes to the first, Previous to the last.
                foreach (var move in new[] { "FindNextMenuitem_Click", "FindPreviousMenuItem_Click" })
                {
                    Pump.Call(window, "FindMenuItem_Click");
                    // Closed without searching again.
                    Application.OpenForms.OfType<FindWindow>().Single().Close();
                    List(window).SelectedItems.Clear();
                    Pump.Call(window, move);
                    Assert.Equal(new[] { move.StartsWith("FindNext") ? "0" : "3" }, selected());
                }

                // The pattern wants a number 0 to 2, then whitespace, then a, so it is matched
                // against each comment's number in front of its text. With case kept only 2 fits;
                // ignoring case, 0 (Apple pie) fits too.
                Find(window, @"^[0-2] \s+a", false, true);
                Assert.Equal(new[] { "2" }, Numbers(window, r => r.SubItems[2].BackColor == Color.LemonChiffon));
                Find(window, @"^[0-2] \s+a", true, true);
                Assert.Equal(new[] { "0", "2" }, Numbers(window, r => r.SubItems[2].BackColor == Color.LemonChiffon));
            }
        }

        static void Find(MainWindow window, string pattern, bool ignoreCase, bool regex)
        {
            // With nothing selected, the search starts from the top.
            List(window).SelectedItems.Clear();
            Pump.Call(window, "FindMenuItem_Click");
            var find = Application.OpenForms.OfType<FindWindow>().Single();
            Pump.Field<TextBox>(find, "FindPatternTextBox").Text = pattern;
            Pump.Field<CheckBox>(find, "IsIgnoreCaseCheckBox").Checked = ignoreCase;
            Pump.Field<CheckBox>(find, "IsFindWithRegularExpressionsCheckBox").Checked = regex;
            Pump.Call(find, "FindNextButton_Click");
        }

        [Fact]
        public void Shorten_ReplacesEachURLOfTheCommentBox_AndKeepsTheWordsAround()
        {
            using (var window = Window())
            {
                var box = Pump.Field<TextBox>(window, "CommentTextBox");
                // Two URLs, http and https, with words before and between them.
                box.Text = "a http://example.com/p?q=1 b https://example.org/x";
                Pump.Call(window, "ShortenURLBitlyMenuItem_Click");
                // Both URLs are gone once the box has no example left.
                Until(() => !box.Text.Contains("example"));
                Assert.Matches(@"^a http://bit\.ly/\w+ b http://bit\.ly/\w+$", box.Text);
            }
        }

        [Fact]
        public void Copy_WholeComments_TheirText_AndTheirURLs()
        {
            var owner = C(2, "owner", "hoshino");
            // Marks the poster as able to broadcast, which is what enables the broadcaster menus.
            owner.ContributorCanBroadcasting = true;
            // Comment 0 is anonymous, with ID AbCd1234 and two URLs; 1 is named 太郎; 2 is the
            // broadcaster's.
            using (var window = Filled(C(0, "see http://example.com/a and https://example.org/b?x=1", "", "AbCd1234"), C(1, "plain", "太郎"), owner))
            {
                // The broadcaster menus are there while a broadcaster's comment is selected, and
                // go with the selection.
                var author = Pump.Field<ToolStripMenuItem>(window, "LiveAuthorMenuItem");
                Select(window, "owner");
                Pump.Call(window, "LivetubeCommentsList_SelectedIndexChanged");
                Assert.True(author.Enabled);
                Select(window);
                Pump.Call(window, "LivetubeCommentsList_SelectedIndexChanged");
                Assert.False(author.Enabled);

                // Selected out of order, yet the copies follow the list, 0 before 1.
                Select(window, "plain", "see http://example.com/a and https://example.org/b?x=1");
                // The date as the copy writes it, M/d H:mm:ss.
                var date = C(0, "").PostedDate.ToString("M/d H:mm:ss");
                Pump.Call(window, "CopyCommentMenuItem_Click");
                // Each comment is its number, then the name (or, with none, the ID in brackets),
                // then the date, with its text on the next line; comments are joined by a dashed
                // line.
                Assert.Equal("0 : (AbCd1234) " + date + "\nsee http://example.com/a and https://example.org/b?x=1\n----------\n1 : 太郎 " + C(1, "").PostedDate.ToString("M/d H:mm:ss") + "\nplain", Clipboard.GetText());
                Pump.Call(window, "CopyCommentTextContextMenuItem_Click");
                // Text only, with the same separator.
                Assert.Equal("see http://example.com/a and https://example.org/b?x=1\n----------\nplain", Clipboard.GetText());
                Pump.Call(window, "CopyCommentURLMenuItem_Click");
                // Only the URLs found in the texts, one per block; a query string stays on its
                // URL.
                Assert.Equal("http://example.com/a\n----------\nhttps://example.org/b?x=1", Clipboard.GetText());
            }
        }
    }
}
