/*
 * Shows the current Livetube schedule in a list view and keeps it in step with a LiveDataBase. The
 * constructor subscribes to three LiveDataBase events and starts the fetch. OnGetLiveDataFinished
 * then removes ended streams, adds new ones that pass the filter list, colours favourites, sorts
 * once and may show a tray balloon. Thumbnails arrive later and replace the loading image at index
 * 0. Rows are matched back to LiveData by title and author text in SubItems 0 and 1, so every
 * handler depends on that column order. Each context-menu item forwards to the matching main-menu
 * item.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Solmetia.WinApp.IronLivetube.LSchedule;
using System.Drawing;

namespace Solmetia.WinApp.IronLivetube.LSchedule
{
    public partial class MainWindow : Form
    {
        public MainWindow()
        {
            InitializeComponent();
            // The loading image must be added first so that it sits at index 0, which every newly
            // added row uses until its own thumbnail arrives.
            LiveThumbnails.Images.Add(Settings.LoadingImage);
            LiveList.View = Settings.Setting.ViewMode;
            LiveList.ListViewItemSorter = this.SortHelper;
            this.LiveData = new LiveDataBase();
            this.LiveData.OnGetLiveDataFinished += OnGetLiveDataFinished;
            this.LiveData.OnStatusTextChanged += (s => SetStatusText(s));

            // Each thumbnail is appended to the image list and its index (Count - 1) is given to
            // the first row whose title and author match. A thumbnail for a row that is no longer
            // listed is still added to the image list. The lock keeps the add and the Count - 1
            // read together when the handler runs more than once.
            this.LiveData.OnGetThumbnailFinished += (data =>
            {
                lock (syncObj)
                {
                    if (data.Thumbnail != null)
                    {
                        this.LiveThumbnails.Images.Add(data.Thumbnail);
                        var lsv = this.LiveList.Items.Cast<ListViewItem>().Where(x => x.SubItems[0].Text == data.Title && x.SubItems[1].Text == data.Author);
                        if (lsv.Count() > 0)
                        {
                            lsv.First().ImageIndex = this.LiveThumbnails.Images.Count - 1;
                        }
                    }
                }
            });
            
            // The fetch is started before WikiList is assigned, so code reached from the LiveData
            // events should not assume WikiList is set yet.
            this.LiveData.BeginGetLiveSchedule();

            WikiList = new SendersWiki();
        }

        /// <summary>
        /// Used only by the thumbnail handler to serialise adding an image and reading its index.
        /// </summary>
        private object syncObj = new object();


        #region フィールド

        /// <summary>
        /// 配信情報を格納するデータベース
        /// </summary>
        private LiveDataBase LiveData;

        /// <summary>
        /// ソート処理
        /// </summary>
        private MainWindowListViewSorter SortHelper = new MainWindowListViewSorter();

        /// <summary>
        /// 配信者のWikiを格納するデータベース
        /// </summary>
        private SendersWiki WikiList;
        #endregion

        /// <summary>
        /// Receives the streams that appeared and disappeared since the last fetch. It reconciles
        /// the rows with them and then decides whether to notify.
        /// </summary>
        public void OnGetLiveDataFinished(IEnumerable<LiveData> added, IEnumerable<LiveData> removed)
        {
            // Detaching the sorter keeps the rows from being re-sorted on every insert. It is
            // reattached and Sort runs once after all adds.
            LiveList.ListViewItemSorter = null;
            this.LiveList.BeginUpdate();

            // 終了した配信を削除
            removed.Select(xs =>
            {
                // SingleOrDefault allows at most one row per title and author pair and throws if
                // there are two. A stream with no row, because it was filtered, gives -1 and is
                // skipped.
                var node = LiveList.Items.Cast<ListViewItem>().SingleOrDefault(a => a.SubItems[0].Text == xs.Title && a.SubItems[1].Text == xs.Author);
                return node == null ? -1 : node.Index;
            })
            .Where(xs => xs != -1)
            .ForEach(xs => LiveList.Items.RemoveAt(xs));

            // 表示項目を作成 + 新規配信として登録
            added.Where(xs => !Settings.Setting.FilteringList.Any(fs =>
                  (fs.Target == MatchTarget.Author && xs.Author == fs.FilteringString) ||
                  (fs.Target == MatchTarget.Title && xs.Title == fs.FilteringString) ||
                  (fs.Target == MatchTarget.Tags && xs.Tags.Contains(fs.FilteringString))
                ))
            .Select(xs => new
            {
                xs,
                item = new ListViewItem(new[] {
                    new ListViewItem.ListViewSubItem(){ Text = xs.Title }, // 配信名
                    new ListViewItem.ListViewSubItem(){ Text = xs.Author }, // 配信者名
                    new ListViewItem.ListViewSubItem(){ Text = xs.Listeners.ToString() }, // 見ている人数
                    new ListViewItem.ListViewSubItem(){ Text = xs.Visitors.ToString() }, // 見た人数
                    new ListViewItem.ListViewSubItem(){ Text = xs.Comments.ToString() }, // コメント数
                    new ListViewItem.ListViewSubItem(){ Text = xs.Start.ToString() }, // 配信開始時間
                    new ListViewItem.ListViewSubItem(){ Text = String.Join(" ", xs.Tags.ToArray())} // 配信タグ
                }, 0)
            }
            .Do(l => Settings.Setting.FavoriteList.ForEach(f =>
                    {
                        // Every matching favourite writes its colours, so when several match, the
                        // one later in FavoriteList decides the row's colours.
                        switch (f.Target)
                        {
                            case MatchTarget.Author:
                                if (xs.Author == f.FavoriteString)
                                {
                                    l.item.ForeColor = f.TextColor;
                                    l.item.BackColor = f.BackgroundColor;
                                }
                                break;
                            case MatchTarget.Title:
                                if (xs.Title == f.FavoriteString)
                                {
                                    l.item.ForeColor = f.TextColor;
                                    l.item.BackColor = f.BackgroundColor;
                                }
                                break;
                            case MatchTarget.Tags:
                                if (xs.Tags.Contains(f.FavoriteString))
                                {
                                    l.item.ForeColor = f.TextColor;
                                    l.item.BackColor = f.BackgroundColor;
                                }
                                break;
                        }
                    }))
            ).ForEach(xs =>
            {
                // Index 0 is the loading image added in the constructor. The thumbnail handler
                // replaces it later.
                xs.item.ImageIndex = 0;
                LiveList.Items.Add(xs.item);
            });
            LiveList.ListViewItemSorter = this.SortHelper;
            LiveList.Sort();
            this.LiveList.EndUpdate();

            // Only the new streams that match a favourite are notified.
            var favorites = added.Where(xs => Settings.Setting.FavoriteList.Any(f =>
                  (f.Target == MatchTarget.Author && xs.Author == f.FavoriteString) ||
                  (f.Target == MatchTarget.Title && xs.Title == f.FavoriteString) ||
                  (f.Target == MatchTarget.Tags && xs.Tags.Contains(f.FavoriteString))));
            // The count comparison suppresses the balloon when every stream in the collection is
            // new, as on the first fetch. For example, 40 streams loaded with 40 added gives no
            // balloon, while 42 streams with 2 added does. The favourite count includes streams
            // that a filter kept out of the list.
            if (Settings.Setting.IsNotifyOnPopUp
                && this.LiveData.LiveCollection.Count() != added.Count() && favorites.Any())
            {
                TaskTrayIcon.BalloonTipIcon = ToolTipIcon.Info;
                TaskTrayIcon.BalloonTipTitle = "お気に入り配信";
                TaskTrayIcon.BalloonTipText = favorites.Count() + " 件のお気に入り配信が見つかりました。";
                TaskTrayIcon.ShowBalloonTip(3000);
            }
        }

        /// <summary>
        /// Changing the column only sets the key on SortHelper. The sort itself is done by
        /// MainWindowListViewSorter, and nothing changes while IsLockSort is set.
        /// </summary>
        private void LiveList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (!Settings.Setting.IsLockSort)
            {
                SortHelper.Column = e.Column;
                LiveList.Sort();
            }
        }

        /// <summary>
        /// Opens the selected stream's URL with the shell. Only Win32Exception from Process.Start
        /// is caught. A selection that matches no stream, or more than one, still throws from
        /// Single.
        /// </summary>
        private void LiveList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                var target = this.LiveData.LiveCollection.Single(xs => xs.Title == LiveList.SelectedItems[0].SubItems[0].Text &&
                                                                       xs.Author == LiveList.SelectedItems[0].SubItems[1].Text);
                Process.Start(target.Url.ToString());
            }
            catch (Win32Exception)
            { }
        }

        /// <summary>
        /// Also called for every OnStatusTextChanged event from LiveData. The delayed clear posts
        /// to the SynchronizationContext current at the time of this call.
        /// </summary>
        public void SetStatusText(string text)
        {
            StatusBarText.Text = text;
            // The message is cleared after 3 seconds, on the UI thread. It is cleared only
            // if the bar still shows the same text, so a newer message set in the meantime is not
            // wiped.
            Observable.Return(text).Delay(TimeSpan.FromSeconds(3)).ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(s =>
                {
                    if (StatusBarText.Text == s)
                    {
                        StatusBarText.Text = "";
                    }
                });
        }

        /// <summary>
        /// After the settings dialog closes, the current filters and favourites are applied again
        /// to the rows already shown, and the view mode is reloaded. New rows get the same
        /// treatment in OnGetLiveDataFinished.
        /// </summary>
        private void SettingsMenu_Click(object sender, EventArgs e)
        {
            using (var sw = new SettingsWindow())
            {
                sw.ShowDialog();
            }

            // The rows are copied first, since removing one while the list is walked skips the next.
            this.LiveList.Items.Cast<ListViewItem>().ToArray().ForEach(xs =>
            {
                // A row that one filter has removed (its Index is then -1) is not removed again.
                Settings.Setting.FilteringList.TakeWhile(f => xs.Index != -1).ForEach(f =>
               {
                   switch (f.Target)
                   {
                       case MatchTarget.Author:
                           if (xs.SubItems[1].Text == f.FilteringString)
                           {
                               this.LiveList.Items.RemoveAt(xs.Index);
                           }
                           break;
                       case MatchTarget.Title:
                           if (xs.SubItems[0].Text == f.FilteringString)
                           {
                               this.LiveList.Items.RemoveAt(xs.Index);
                           }
                           break;
                       case MatchTarget.Tags:
                           // The tags column holds the tags joined by single spaces (see
                           // OnGetLiveDataFinished). Splitting on a space gives back whole tags,
                           // so a filter must equal one tag and cannot match only part of one.
                           if (xs.SubItems[6].Text.Split(' ').Contains(f.FilteringString))
                           {
                               this.LiveList.Items.RemoveAt(xs.Index);
                           }
                           break;
                   }
               });
                // Favourites are applied even to a row just removed by a filter. This only changes
                // that row's colours. As in OnGetLiveDataFinished, the last matching favourite
                // wins.
                Settings.Setting.FavoriteList.ForEach(f =>
                {
                    switch (f.Target)
                    {
                        case MatchTarget.Author:
                            if (xs.SubItems[1].Text == f.FavoriteString)
                            {
                                xs.ForeColor = f.TextColor;
                                xs.BackColor = f.BackgroundColor;
                            }
                            break;
                        case MatchTarget.Title:
                            if (xs.SubItems[0].Text == f.FavoriteString)
                            {
                                xs.ForeColor = f.TextColor;
                                xs.BackColor = f.BackgroundColor;
                            }
                            break;
                        case MatchTarget.Tags:
                            if (xs.SubItems[6].Text.Split(' ').Contains(f.FavoriteString))
                            {
                                xs.ForeColor = f.TextColor;
                                xs.BackColor = f.BackgroundColor;
                            }
                            break;
                    }
                });
            });

            LiveList.View = Settings.Setting.ViewMode;
        }

        private void ExitMenu_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }


        /// <summary>
        /// Copies a one-line summary of the selected stream. The stream is found by title alone,
        /// taking the first match. For example, author A, title T, 5 listeners, 20 visitors, 3
        /// comments and tags x and y give "[A]T(5:20視:3コ) x y".
        /// </summary>
        private void CopyMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            var target = this.LiveData.LiveCollection.First(xs => xs.Title == LiveList.SelectedItems[0].SubItems[0].Text);
            Clipboard.SetText(
                $"[{target.Author}]{target.Title}({target.Listeners}:{target.Visitors}視:{target.Comments}コ) {String.Join(" ", target.Tags.ToArray())}"
            );
        }

        /// <summary>
        /// Found by title only, as in CopyMenu_Click. First throws if the collection no longer
        /// holds that title.
        /// </summary>
        private void CopyLiveTitleMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            var target = this.LiveData.LiveCollection.First(xs => xs.Title == LiveList.SelectedItems[0].SubItems[0].Text);
            Clipboard.SetText(target.Title);
        }

        private void CopyLiveAuthorMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            var target = this.LiveData.LiveCollection.First(xs => xs.Title == LiveList.SelectedItems[0].SubItems[0].Text);
            Clipboard.SetText(target.Author);
        }

        private void CopyLiveUrlMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            var target = this.LiveData.LiveCollection.First(xs => xs.Title == LiveList.SelectedItems[0].SubItems[0].Text);
            Clipboard.SetText(target.Url.ToString());
        }

        /// <summary>
        /// Adds an author favourite in orange and white unless an author favourite for the same
        /// name already exists. Only the selected row is recoloured now. Other rows by the same
        /// author change when favourites are next applied.
        /// </summary>
        private void SetFavoriteMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            if (Settings.Setting.FavoriteList.Any(xs => xs.FavoriteString == LiveList.SelectedItems[0].SubItems[1].Text && xs.Target == MatchTarget.Author))
            {
                return;
            }
            Settings.Setting.FavoriteList.Add(new Favorite()
            {
                FavoriteString = LiveList.SelectedItems[0].SubItems[1].Text,
                Target = MatchTarget.Author,
                BackgroundColor = Color.Orange,
                TextColor = Color.White,
            });
            LiveList.SelectedItems[0].ForeColor = Color.White;
            LiveList.SelectedItems[0].BackColor = Color.Orange;
        }

        /// <summary>
        /// Find returns the first author favourite for the name, so only that one is removed. The
        /// row goes back to the list's default colours even if a title or tag favourite still
        /// matches it.
        /// </summary>
        private void SetUnFavoriteMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            var target = Settings.Setting.FavoriteList.Find(xs => xs.FavoriteString == LiveList.SelectedItems[0].SubItems[1].Text && xs.Target == MatchTarget.Author);
            if ( target == null)
            {
                return;
            }
            Settings.Setting.FavoriteList.Remove(target);
            LiveList.SelectedItems[0].ForeColor = LiveList.ForeColor;
            LiveList.SelectedItems[0].BackColor = LiveList.BackColor;
        }

        /// <summary>
        /// Adds an author filter unless one already exists. Only the selected row is removed now.
        /// Other rows by the same author stay until the settings dialog is closed, and later
        /// streams by that author are kept out when added.
        /// </summary>
        private void SetFilteringMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            if (Settings.Setting.FilteringList.Any(xs => xs.FilteringString == LiveList.SelectedItems[0].SubItems[1].Text && xs.Target == MatchTarget.Author))
            {
                return;
            }
            Settings.Setting.FilteringList.Add(new Filtering()
            {
                FilteringString = LiveList.SelectedItems[0].SubItems[1].Text,
                Target = MatchTarget.Author,
            });
            this.LiveList.Items.RemoveAt(LiveList.SelectedItems[0].Index);
        }

        /// <summary>
        /// Requires exactly one stream with the selected title and author. Unlike the double-click
        /// handler, no exception from Process.Start is caught here.
        /// </summary>
        private void OpenLiveMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            var target = this.LiveData.LiveCollection.Single(xs => xs.Title == LiveList.SelectedItems[0].SubItems[0].Text &&
                                                       xs.Author == LiveList.SelectedItems[0].SubItems[1].Text);
            Process.Start(target.Url.ToString());
        }

        private void OpenLivePageMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            Process.Start(this.LiveData.LiveCollection.Single(xs => xs.Title == LiveList.SelectedItems[0].SubItems[0].Text &&
                                                                    xs.Author == LiveList.SelectedItems[0].SubItems[1].Text)
                              .Let(l => "http://livetube.cc/" + Uri.EscapeDataString(l.Author) + "/" + Uri.EscapeDataString(l.Title)));
        }

        private void OpenLiveWikiMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            // Authors with no entry in SendersWikiList are ignored without a message.
            if (WikiList.SendersWikiList.Keys.Contains(LiveList.SelectedItems[0].SubItems[1].Text))
            {
                Process.Start(WikiList.SendersWikiList[LiveList.SelectedItems[0].SubItems[1].Text].ToString());
            }
        }

        private void InvokeIronLivetubeMenu_Click(object sender, EventArgs e)
        {
            if (!this.LiveList.SelectedItems.Cast<ListViewItem>().Any()) { return; }

            // Starts the configured executable with the selected stream's URL as its argument.
            // Nothing happens while the path is empty or null. The stream is found by title alone.
            if (!String.IsNullOrEmpty(Settings.Setting.IronLivetubePath))
            {
                Process.Start(Settings.Setting.IronLivetubePath,
                              this.LiveData.LiveCollection.First(xs => xs.Title == LiveList.SelectedItems[0].SubItems[0].Text).Url.ToString());
            }
        }

        /// <summary>
        /// Shows the assembly's name and version from its metadata.
        /// </summary>
        private void ShowVersionInfoMenu_Click(object sender, EventArgs e)
        {
            var name = typeof(MainWindow).Assembly.GetName();
            MessageBox.Show(name.Name + " バージョン " + name.Version, "バージョン情報");
        }

        /// <summary>
        /// Each context-menu handler here triggers the main-menu item with the same action, so both
        /// menus share one implementation and its selection checks.
        /// </summary>
        private void CopyMenuStrip_Click(object sender, EventArgs e)
        {
            CopyMenu.PerformClick();
        }
        private void CopyLiveTitleMenuStrip_Click(object sender, EventArgs e)
        {
            CopyLiveTitleMenu.PerformClick();
        }

        private void CopyLiveAuthorMenuStrip_Click(object sender, EventArgs e)
        {
            CopyLiveAuthorMenu.PerformClick();
        }

        private void CopyLiveUrlMenuStrip_Click(object sender, EventArgs e)
        {
            CopyLiveUrlMenu.PerformClick();
        }

        private void SetFavoriteMenuStrip_Click(object sender, EventArgs e)
        {
            SetFavoriteMenu.PerformClick();
        }

        private void SetUnFavoriteMenuStrip_Click(object sender, EventArgs e)
        {
            SetUnFavoriteMenu.PerformClick();
        }

        private void SetFilteringMenuStrip_Click(object sender, EventArgs e)
        {
            SetFilteringMenu.PerformClick();
        }

        private void OpenLiveMenuStrip_Click(object sender, EventArgs e)
        {
            OpenLiveMenu.PerformClick();
        }

        private void OpenLivePageMenuStrip_Click(object sender, EventArgs e)
        {
            OpenLivePageMenu.PerformClick();
        }

        private void OpenLiveWikiMenuStrip_Click(object sender, EventArgs e)
        {
            OpenLiveWikiMenu.PerformClick();
        }

        private void InvokeIronLivetubeMenuStrip_Click(object sender, EventArgs e)
        {
            InvokeIronLivetubeMenu.PerformClick();
        }
    }
}
