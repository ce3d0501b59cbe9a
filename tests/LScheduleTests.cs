/*
 * Exercises the LSched schedule viewer through its own classes: feed polling and change reports in
 * LiveDataBase, row colouring, filtering and balloons in MainWindow, the settings window and
 * context menu, column sorting, saving and loading settings, and the wiki lookup. The static
 * constructor points the application's configuration at StandInHost once for the class. Each test
 * instance swaps in a fresh SettingObject and a tiny loading image, and Dispose puts the previous
 * ones back, so rules added by one test are gone in the next. Window builds a shown MainWindow
 * whose polling is stopped and fills its rows directly, and Rows, Row and Click reach its private
 * controls through Pump.Field.
 */
extern alias LSched;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using LSched::Solmetia.WinApp.IronLivetube;
using LSched::Solmetia.WinApp.IronLivetube.LSchedule;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The schedule viewer's jobs, through its own classes; the feed and the wiki come from the
    /// stand-in, the windows run under Xvfb.
    /// </summary>
    public class LScheduleTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body replaces Settings.Setting, so these
        /// hold the global values that were in effect, for Dispose to restore.
        /// </summary>
        readonly SettingObject SavedSetting = Settings.Setting;
        readonly Image SavedImage = Settings.LoadingImage;
        /// <summary>
        /// The Configuration behind the ClientConfigurationSystem installed below; tests edit its
        /// LiveFeedUrl entry in memory to redirect the feed between polls.
        /// </summary>
        static readonly Configuration Config;

        static LScheduleTests()
        {
            // The host's port is needed to build the feed address further down, so the host is
            // started first.
            StandInHost.EnsureStarted();
            // LiveDataBase reads the feed address from AppSettings at each poll. In the test's
            // AppDomain, Mono answers AppSettings from machine.config once System.Web has started
            // (LiveDataBase's HtmlDecode starts it), and it never reads Tests.dll.config again. So
            // System.Web is started first, then a new reader of Tests.dll.config is put in place,
            // holding the address of this run's stand-in.
            Type.GetType("System.Web.HttpUtility, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
                .GetMethod("HtmlDecode", new[] { typeof(string) }).Invoke(null, new object[] { "" });
            // The true argument lets Activator use the type's non-public constructor; installing
            // it as ConfigurationManager's static configSystem makes later AppSettings reads go
            // through this fresh reader.
            var system = Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
            typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, system);
            // The internal Configuration property gives a writable settings object; the key is
            // added in memory only, since nothing here calls Save on it.
            Config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            Config.AppSettings.Settings.Add("LiveFeedUrl", "http://127.0.0.1:" + StandInHost.Port + "/ltagg/ltapi.xml");
        }

        public LScheduleTests()
        {
            // A brand-new SettingObject per test, so favourites, filters and flags set by a
            // previous test do not leak into this one.
            Settings.Setting = new SettingObject();
            // A 1x1 bitmap is enough as the loading image; the rows checked later all show image
            // index 0.
            Settings.LoadingImage = new Bitmap(1, 1);
        }

        public void Dispose()
        {
            Settings.Setting = SavedSetting;
            Settings.LoadingImage = SavedImage;
        }

        /// <summary>
        /// Fixed visitors 20, comments 3 and start time, so assertions can spell out whole rows;
        /// the URL path is author then title, so Live("talk", "fan") ends in fan/talk, which the
        /// copy and viewer tests expect verbatim. Listeners defaults to 1 and tags are empty when
        /// none are given.
        /// </summary>
        static LiveData Live(string title, string author, int listeners = 1, params string[] tags)
        {
            return new LiveData
            {
                Title = title, Author = author, Listeners = listeners, Visitors = 20, Comments = 3, Tags = tags,
                Start = new DateTime(2026, 12, 1, 9, 5, 0), Url = new Uri("http://livetube.cc/" + author + "/" + title)
            };
        }

        /// <summary>
        /// A shown main window whose own poll is stopped, holding the given lives as its rows.
        /// </summary>
        static MainWindow Window(params LiveData[] lives)
        {
            var window = new MainWindow();
            var db = Pump.Field<LiveDataBase>(window, "LiveData");
            // Stops the database's own polling so the rows hold only the given lives.
            db.EndGetLiveSchedule();
            // The stored collection is made to match the rows, as after a real poll.
            db.LiveCollection = lives.ToList();
            window.Show();
            // Mimics a finished poll in which every given live is added and none removed; this is
            // what builds, colours and filters the rows.
            window.OnGetLiveDataFinished(lives, new LiveData[0]);
            return window;
        }

        static ListViewItem[] Rows(MainWindow window)
        {
            return Pump.Field<ListView>(window, "LiveList").Items.Cast<ListViewItem>().ToArray();
        }

        static ListViewItem Row(MainWindow window, string title)
        {
            // Null when no row has that title, as for a filtered live; throws if two rows share
            // it.
            return Rows(window).SingleOrDefault(r => r.Text == title);
        }

        static void Click(MainWindow window, string item)
        {
            // Runs the menu item's Click handler as if the user chose it.
            Pump.Field<ToolStripMenuItem>(window, item).PerformClick();
        }

        [Fact]
        public void LiveDataBase_ReportsAddedAndRemovedBroadcastsBetweenTwoPolls()
        {
            var db = new LiveDataBase();
            var polls = new System.Collections.Generic.List<Tuple<LiveData[], LiveData[]>>();
            var thumbnails = new System.Collections.Generic.List<LiveData>();
            var statuses = new System.Collections.Generic.List<string>();
            db.OnStatusTextChanged += statuses.Add;
            // The added and removed sequences are copied to arrays when the event fires, so each
            // poll's report is kept as it was.
            db.OnGetLiveDataFinished += (added, removed) => polls.Add(Tuple.Create(added.ToArray(), removed.ToArray()));
            db.OnGetThumbnailFinished += thumbnails.Add;
            // The world file is rewritten during the test, so its text is kept for the finally
            // block to restore.
            var world = File.ReadAllText(StandInHost.WorldPath);
            var url = Config.AppSettings.Settings["LiveFeedUrl"].Value;
            var feed = Path.Combine(Path.GetTempPath(), "lschedule-feed.xml");
            using (new Pump())
            try
            {
                db.BeginGetLiveSchedule();
                Pump.Until(() => polls.Count == 1);
                // Each poll is ended once its report arrives, before the world file or the feed
                // address is changed for the next one.
                db.EndGetLiveSchedule();
                var first = polls[0].Item1;
                Assert.NotEmpty(first);
                // The collection starts empty, so the first poll can have nothing to remove.
                Assert.Empty(polls[0].Item2);
                Assert.Equal(first, db.LiveCollection);

                // End the first live, start another, and poll again.
                var ended = first[0];
                // The live's id is its thumbnail's file name; the regex finds the world line
                // holding that id between pipes and, with greedy .*, turns the last "open" on that
                // line into "ended". A new open live is appended with listeners 9 and visitors 10,
                // and no comment count.
                var id = Path.GetFileNameWithoutExtension(ended.ThumbnailUrl.AbsolutePath);
                File.WriteAllText(StandInHost.WorldPath, Regex.Replace(world, @"(\|\s*" + id + @"\s*\|.*)open", "$1ended")
                    + "\nlive | n3w4l1v3abcde | newcomer | Evening news | news | 2026-12-03 18:00 | 2026-12-03 18:00 | 9 | 10 | open\n");
                db.BeginGetLiveSchedule();
                Pump.Until(() => polls.Count == 2);
                db.EndGetLiveSchedule();
                // Single proves only the appended live is new; its comment count comes out as 0.
                var evening = polls[1].Item1.Single();
                Assert.Equal(new[] { "Evening news", "newcomer", "news" }, new[] { evening.Title, evening.Author, evening.Tags.Single() });
                Assert.Equal(new[] { 9, 10, 0 }, new[] { evening.Listeners, evening.Visitors, evening.Comments });
                Assert.Equal(new DateTime(2026, 12, 3, 18, 0, 0), evening.Start);
                Assert.Equal(ended, polls[1].Item2.Single());
                // One live ended and one started, so the stored count equals the first poll's.
                Assert.Equal(first.Length, db.LiveCollection.Count);

                // Every added live's thumbnail arrives, as an image.
                Pump.Until(() => thumbnails.Count == first.Length + 1);
                Assert.All(thumbnails, t => Assert.NotNull(t.Thumbnail));
                // ... on the very lives reported and stored.
                Assert.All(polls.SelectMany(p => p.Item1), l => Assert.NotNull(l.Thumbnail));
                // Same, not Equal: the stored live is the very object that was reported.
                Assert.Same(evening, db.LiveCollection.Single(l => l.Title == "Evening news"));

                // A feed cut off midway is reported as an error, and the lives stay.
                File.WriteAllText(feed, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<LiveList>\n<Live><Title>Evening news</Title>");
                Config.AppSettings.Settings["LiveFeedUrl"].Value = new Uri(feed).AbsoluteUri;
                db.BeginGetLiveSchedule();
                // Waits on the error status text; the poll count staying at 2 shows a failed poll
                // reports no added or removed lives.
                Pump.Until(() => statuses.Last() == "配信情報取得中にエラーが発生しました");
                db.EndGetLiveSchedule();
                Assert.Equal(2, polls.Count);
                Assert.Equal(first.Length, db.LiveCollection.Count);
            }
            finally
            {
                // Restores the address and the world file even when an assertion fails, so later
                // tests poll the normal feed.
                Config.AppSettings.Settings["LiveFeedUrl"].Value = url;
                File.Delete(feed);
                File.WriteAllText(StandInHost.WorldPath, world);
            }
        }

        [Fact]
        public void IncomingRows_TakeFavouriteColours_AndFilteredOnesAreSkipped()
        {
            Settings.Setting.FavoriteList.Add(new Favorite { FavoriteString = "fan", Target = MatchTarget.Author, TextColor = Color.White, BackgroundColor = Color.Orange });
            Settings.Setting.FavoriteList.Add(new Favorite { FavoriteString = "music", Target = MatchTarget.Tags, TextColor = Color.Black, BackgroundColor = Color.Aqua });
            Settings.Setting.FilteringList.Add(new Filtering { FilteringString = "spam", Target = MatchTarget.Title });
            Settings.Setting.FilteringList.Add(new Filtering { FilteringString = "troll", Target = MatchTarget.Author });
            Settings.Setting.FilteringList.Add(new Filtering { FilteringString = "ad", Target = MatchTarget.Tags });
            using (var window = Window(Live("talk", "fan"), Live("song", "fan", 1, "music"), Live("plain", "other"),
                                       Live("spam", "other"), Live("x", "troll"), Live("y", "other", 1, "game", "ad")))
            {
                // Six lives, three filtered: spam by title, x by its author troll, and y by its ad
                // tag even though it also has another tag; the rows left come out in title order.
                Assert.Equal(new[] { "plain", "song", "talk" }, Rows(window).Select(r => r.Text));
                // Sub-items after the title: author, listeners, visitors, comments, the start time
                // in the current culture's format, and the tags.
                Assert.Equal(new[] { "fan", "1", "20", "3", new DateTime(2026, 12, 1, 9, 5, 0).ToString(), "music" },
                             Row(window, "song").SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
                // talk matches only the author favourite, so it takes white on orange.
                Assert.Equal(new[] { Color.White, Color.Orange }, new[] { Row(window, "talk").ForeColor, Row(window, "talk").BackColor });
                // When several favourites match, the last one's colours win.
                Assert.Equal(new[] { Color.Black, Color.Aqua }, new[] { Row(window, "song").ForeColor, Row(window, "song").BackColor });
                // plain matches no favourite, so it keeps a colour other than the favourite's.
                Assert.NotEqual(Color.Orange, Row(window, "plain").BackColor);
                Assert.All(Rows(window), r => Assert.Equal(0, r.ImageIndex));

                // A refresh's balloon counts only the new lives that are favourites.
                Settings.Setting.IsNotifyOnPopUp = true;
                var tray = Pump.Field<NotifyIcon>(window, "TaskTrayIcon");
                // news is not by a favourite, so the balloon text stays empty.
                window.OnGetLiveDataFinished(new[] { Live("news", "other") }, new LiveData[0]);
                Assert.Equal("", tray.BalloonTipText);
                // Of the two new lives only encore is by fan, so the balloon counts 1.
                window.OnGetLiveDataFinished(new[] { Live("quiz", "other"), Live("encore", "fan") }, new LiveData[0]);
                Assert.Equal("1 件のお気に入り配信が見つかりました。", tray.BalloonTipText);
                // Mono's NotifyIcon ignores its container: disposed here, not at exit with its balloon up.
                tray.Dispose();
            }
        }

        [Fact]
        public void SettingsWindow_AddsRules_ThatAreReappliedWhenItCloses()
        {
            // x and z both have the author troll, and z also carries the ad tag.
            using (var window = Window(Live("talk", "fan"), Live("game", "other"), Live("x", "troll"), Live("z", "troll", 1, "ad")))
            {
                // z matches this filter and the one the window adds.
                Settings.Setting.FilteringList.Add(new Filtering { FilteringString = "ad", Target = MatchTarget.Tags });
                // Set beforehand so the cancelled file dialog below can be shown to leave it
                // unchanged.
                Settings.Setting.IronLivetubePath = "/apps/IronLivetube.exe";
                // Click on SettingsMenu returns only once the settings window has closed, so the
                // window is driven from this timer, which ticks every 50 ms until the window
                // appears.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var sw = Application.OpenForms.OfType<SettingsWindow>().FirstOrDefault();
                    if (sw == null) return;
                    // Stopped before acting, so a later tick cannot drive the window a second
                    // time.
                    timer.Stop();
                    try
                    {
                        // A button answers PerformClick only on the shown tab.
                        Pump.Field<TabControl>(sw, "tabControl1").SelectedIndex = 1;
                        // Only the text is given; the favourite takes the window's default
                        // colours, which the assertions below expect to include an orange
                        // background.
                        Pump.Field<TextBox>(sw, "AddFavoriteTextBox").Text = "fan";
                        Pump.Field<Button>(sw, "AddFavoriteButton").PerformClick();
                        Pump.Field<TabControl>(sw, "tabControl1").SelectedIndex = 2;
                        Pump.Field<TextBox>(sw, "AddFilteringTextBox").Text = "troll";
                        Pump.Field<Button>(sw, "AddFilteringButton").PerformClick();
                        // This view-mode item is expected to leave the list in LargeIcon view once
                        // the window closes.
                        Pump.Field<ComboBox>(sw, "ViewModeBox").SelectedItem = "大きなアイコン";
                        sw.Refresh();
                        // The comment viewer's file dialog, cancelled.
                        Pump.Field<TabControl>(sw, "tabControl1").SelectedIndex = 0;
                        // The file dialog blocks the same way the settings window does, so a
                        // second timer closes the first other visible form it finds.
                        var cancel = new System.Windows.Forms.Timer { Interval = 50 };
                        cancel.Tick += (s2, e2) =>
                        {
                            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != sw && f != window && f.Visible);
                            if (dialog == null) return;
                            cancel.Stop();
                            dialog.Close();
                        };
                        cancel.Start();
                        Pump.Field<Button>(sw, "ChangeIronLivetubePathButton").PerformClick();
                        cancel.Dispose();
                    }
                    finally
                    {
                        // Closing in finally lets the Click above return even if a step throws.
                        sw.Close();
                    }
                };
                timer.Start();
                Click(window, "SettingsMenu");
                timer.Dispose();

                Assert.Equal("fan", Settings.Setting.FavoriteList.Single().FavoriteString);
                Assert.Equal(Color.Orange, Settings.Setting.FavoriteList.Single().BackgroundColor);
                // After closing, the rules are reapplied: x and z go under the troll filter, and
                // talk stays.
                Assert.Equal(new[] { "game", "talk" }, Rows(window).Select(r => r.Text));
                Assert.Equal(Color.Orange, Row(window, "talk").BackColor);
                Assert.Equal(View.LargeIcon, Pump.Field<ListView>(window, "LiveList").View);
                Assert.Equal("/apps/IronLivetube.exe", Settings.Setting.IronLivetubePath);
            }
        }

        [Fact]
        public void ContextMenu_FavouritesUnfavouritesAndExcludesTheAuthor_AndStartsTheCommentViewer()
        {
            var script = Path.Combine(Path.GetTempPath(), "lschedule-viewer.sh");
            var output = script + ".out";
            // The script writes its arguments to the output file, recording what the viewer would
            // receive.
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > " + output + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            // Removed first so an old output file cannot pass the checks below.
            File.Delete(output);
            using (var window = Window(Live("talk", "fan"), Live("game", "other")))
            {
                var list = Pump.Field<ListView>(window, "LiveList");
                // With no row selected, opening the live or its page and starting the viewer do nothing.
                Settings.Setting.IronLivetubePath = script;
                Click(window, "OpenLiveMenuStrip");
                Click(window, "OpenLivePageMenuStrip");
                Click(window, "InvokeIronLivetubeMenuStrip");
                // With no row selected none of the three items starts the script.
                Assert.False(File.Exists(output));

                Row(window, "talk").Selected = true;
                // Making the selected row's author a favourite colours the row at once, white on
                // orange.
                Click(window, "SetFavoriteMenuStrip");
                Assert.Equal(new[] { Color.White, Color.Orange }, new[] { Row(window, "talk").ForeColor, Row(window, "talk").BackColor });
                var favourite = Settings.Setting.FavoriteList.Single();
                Assert.Equal(new object[] { "fan", MatchTarget.Author }, new object[] { favourite.FavoriteString, favourite.Target });

                Click(window, "SetUnFavoriteMenuStrip");
                Assert.Empty(Settings.Setting.FavoriteList);
                // Removing the favourite returns the row to the list's own background colour.
                Assert.Equal(list.BackColor, Row(window, "talk").BackColor);

                Click(window, "InvokeIronLivetubeMenuStrip");
                // The process runs apart from the test, so this waits until its output is written;
                // echo adds the trailing newline.
                Pump.Until(() => File.Exists(output) && File.ReadAllText(output).Length > 0);
                Assert.Equal("http://livetube.cc/fan/talk\n", File.ReadAllText(output));

                // Filtering the selected author removes talk, leaving only game.
                Click(window, "SetFilteringMenuStrip");
                Assert.Equal("fan", Settings.Setting.FilteringList.Single().FilteringString);
                Assert.Equal(new[] { "game" }, Rows(window).Select(r => r.Text));
            }
        }

        [Fact]
        public void CopyItems_PutTheirFormatsOnTheClipboard()
        {
            using (var window = Window(Live("talk", "fan", 12, "chat", "music")))
            {
                Rows(window)[0].Selected = true;
                Click(window, "CopyMenuStrip");
                // Author in brackets, title, then listeners, visitors and comments with their
                // markers, then the tags separated by spaces: 12 listeners, 20 visitors and 3
                // comments give the text shown.
                Assert.Equal("[fan]talk(12:20視:3コ) chat music", Clipboard.GetText());
                Click(window, "CopyLiveTitleMenuStrip");
                Assert.Equal("talk", Clipboard.GetText());
                Click(window, "CopyLiveAuthorMenuStrip");
                Assert.Equal("fan", Clipboard.GetText());
                Click(window, "CopyLiveUrlMenuStrip");
                Assert.Equal("http://livetube.cc/fan/talk", Clipboard.GetText());
            }
        }

        [Fact]
        public void ColumnClick_SortsAndTogglesTheOrder_UnlessSortIsLocked()
        {
            using (var window = Window(Live("b", "x", 10), Live("c", "x", 9), Live("a", "x", 100)))
            {
                // Column 2 holds listeners; the first click puts 9, 10, 100 in rising order.
                Pump.Call(window, "LiveList_ColumnClick", null, new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "c", "b", "a" }, Rows(window).Select(r => r.Text));
                // Clicking the same column again reverses the order.
                Pump.Call(window, "LiveList_ColumnClick", null, new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "a", "b", "c" }, Rows(window).Select(r => r.Text));
                // With the lock on, a column click leaves the rows as they are.
                Settings.Setting.IsLockSort = true;
                Pump.Call(window, "LiveList_ColumnClick", null, new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "a", "b", "c" }, Rows(window).Select(r => r.Text));
            }
        }

        [Fact]
        public void Sorter_ComparesNumbersDatesAndText_BlanksFirst()
        {
            // Every sub-item gets the same text, so the same helper serves any column.
            Func<string, ListViewItem> item = text => new ListViewItem(Enumerable.Repeat(text, 7).ToArray());
            var sorter = new MainWindowListViewSorter(2, SortOrder.Ascending);
            // Column 2 compares as numbers, so 9 comes before 10.
            Assert.True(sorter.Compare(item("9"), item("10")) < 0);
            // A blank cell sorts before any value, and two blanks are equal.
            Assert.True(sorter.Compare(item(""), item("0")) < 0);
            Assert.Equal(0, sorter.Compare(item(""), item("")));
            // Setting the current column again flips the order to descending.
            sorter.Column = 2;
            Assert.Equal(SortOrder.Descending, sorter.Order);
            Assert.True(sorter.Compare(item("9"), item("10")) > 0);
            // Moving to another column keeps the descending order.
            sorter.Column = 5;
            Assert.Equal(SortOrder.Descending, sorter.Order);
            // Column 5 compares as dates, so under descending order the later date comes first.
            Assert.True(sorter.Compare(item(new DateTime(2026, 12, 2).ToString()), item(new DateTime(2026, 11, 30).ToString())) < 0);
            sorter = new MainWindowListViewSorter(0, SortOrder.Ascending);
            // Column 0 compares as text, so "10" comes before "9".
            Assert.True(sorter.Compare(item("10"), item("9")) < 0);
            Assert.True(sorter.Compare(item("b"), item("")) > 0);
            // With no order every pair compares equal.
            sorter.Order = SortOrder.None;
            Assert.Equal(0, sorter.Compare(item("a"), item("b")));
        }

        [Fact]
        public void Settings_SaveThenLoad_KeepsEveryField_FavouritesAndFilters()
        {
            try
            {
                Settings.Setting = new SettingObject
                {
                    NotifySoundPath = "/sounds/new.wav", IsNotifyOnPopUp = true, IsLockSort = true, ViewMode = View.List,
                    IsStoreTaskTray = true, IronLivetubePath = "/apps/IronLivetube.exe"
                };
                Settings.Setting.FavoriteList.Add(new Favorite { FavoriteString = "fan", Target = MatchTarget.Tags, TextColor = Color.Red, BackgroundColor = Color.FromArgb(1, 2, 3) });
                Settings.Setting.FilteringList.Add(new Filtering { FilteringString = "troll", Target = MatchTarget.Title });
                Settings.Save();
                // Cleared so the assertions can only pass on what Load reads back from the file.
                Settings.Setting = null;
                Settings.Load();

                var s = Settings.Setting;
                Assert.Equal(new object[] { "/sounds/new.wav", true, true, View.List, true, "/apps/IronLivetube.exe" },
                             new object[] { s.NotifySoundPath, s.IsNotifyOnPopUp, s.IsLockSort, s.ViewMode, s.IsStoreTaskTray, s.IronLivetubePath });
                var favourite = s.FavoriteList.Single();
                Assert.Equal(new object[] { "fan", MatchTarget.Tags, Color.Red, Color.FromArgb(1, 2, 3) },
                             new object[] { favourite.FavoriteString, favourite.Target, favourite.TextColor, favourite.BackgroundColor });
                Assert.Equal(new object[] { "troll", MatchTarget.Title }, new object[] { s.FilteringList.Single().FilteringString, s.FilteringList.Single().Target });
                // Load also sets the loading image.
                Assert.NotNull(Settings.LoadingImage);
            }
            finally
            {
                File.Delete(Environment.CurrentDirectory + @"\Settings.dat");
            }
        }

        /// <summary>
        /// A serializable subclass declared in the test assembly, so the saved file names a type
        /// from outside LSched.
        /// </summary>
        [Serializable]
        public class ForeignFavorite : Favorite { }

        [Fact]
        public void Settings_Load_RefusesAFileNamingAForeignType_AndFallsBackToDefaults()
        {
            try
            {
                Settings.Setting.IsLockSort = true;
                Settings.Setting.FavoriteList.Add(new ForeignFavorite { FavoriteString = "fan" });
                Settings.Save();
                // Load refuses the file and starts from defaults: the lock flag is false again and
                // no favourites are left.
                Settings.Load();
                Assert.False(Settings.Setting.IsLockSort);
                Assert.Empty(Settings.Setting.FavoriteList);
            }
            finally
            {
                File.Delete(Environment.CurrentDirectory + @"\Settings.dat");
            }
        }

        [Fact]
        public void SendersWiki_MapsEachBroadcasterOfTheWikiPageToItsPage()
        {
            var wiki = new SendersWiki();
            // The wiki list fills in after construction, so this waits for its first entry.
            Pump.Until(() => wiki.SendersWikiList.Count > 0);
            Assert.Contains("hoshino", wiki.SendersWikiList.Keys);
            Assert.All(wiki.SendersWikiList.Values, url => Assert.Matches(@"^http://www30\.atwiki\.jp/livetube/pages/\d+\.html$", url.ToString()));
            // No two broadcasters map to the same page.
            Assert.Equal(wiki.SendersWikiList.Count, wiki.SendersWikiList.Values.Distinct().Count());
        }
    }
}
