/*
 * Runs the main window of a live comment viewer. A live is opened by page address or stream ID and
 * handed to a comment reader and an information reader, whose events fill a seven-column ListView
 * and update the title, the status bar and which menus are enabled. Rows are later found again by
 * the comment number text in column 0, for ban marks, hosts and selection-based menus. Settings in
 * GlobalValues.Setting are applied at construction and again after the settings dialog closes,
 * including a limit on how many rows stay listed. A find window fills FindResult with row
 * positions, which Find Next and Find Previous walk with wraparound, and status and error texts
 * clear themselves after a delay unless newer text has replaced them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Media;

namespace Solmetia.WinApp.IronLivetube
{
	/// <summary>
	/// IronLivetubeのメインウィンドウです。
	/// </summary>
	public class MainWindow : Form
	{
		/// <summary>
		/// Livetubeのコメントを取得するリーダークラスのインスタンスを保持します。
		/// </summary>
		private LivetubeCommentReader LivetubeComments;
		/// <summary>
		/// Livetubeの情報を取得するリーダークラスのインスタンスを保持します。
		/// </summary>
		private LivetubeInformation LivetubeLiveInfo;

		/// <summary>
		/// 朗読機能のインスタンスを保持します。
		/// </summary>
		private TextReaderServices TextReader;

		/// <summary>
		/// フィルタリング機能のインスタンスを保持します。
		/// </summary>
		private FilteringHelper FilterService;

		/// <summary>
		/// コマンド機能のインスタンスを保持します。
		/// </summary>
		private CommandHelper CommandService;

		/// <summary>
		/// リストビューの内容ソート機能のインスタンスを保持します。
		/// </summary>
		private MainWindowListViewSorter SortHelper;

		/// <summary>
		/// 配信者Wikiに関する情報を収集する機能のインスタンスを保持します。
		/// </summary>
		private SendersWiki SendersWikiCollector;

		/// <summary>
		/// 検索結果を保持します。
		/// </summary>
		private List<int> FindResult = new List<int>();

		/// <summary>
		/// 現在表示している検索結果を保持します。
		/// </summary>
		private int CurrentShowingFindResultIndex = -1;

		/// <summary>
		/// 検索ウィンドウの状態を保持します。
		/// </summary>
		private FindConditionsData FindConditions;

		/// <summary>
		/// 検索ウィンドウが表示されているかどうかを示します。
		/// </summary>
		private bool IsShowingFindWindow = false;

		/// <summary>
		/// Form のインスタンスを初期化します。
		/// </summary>
		public MainWindow()
		{
			// Sorthelper のインスタンスを初期化
			SortHelper = new MainWindowListViewSorter(0, GlobalValues.Setting.CommentsSortOrder);

			// SendersWikiCollector のインスタンスを初期化
			SendersWikiCollector = new SendersWiki();

			// フォームのコンポーネントを初期化
			InitializeComponent();

			// Livetubeコメント取得クラスのインスタンスを初期化
			LivetubeComments = new LivetubeCommentReader();
			// The comment reader reports each stage through these events: loading, new comment
			// batches, status text, and the results of posting, banning, unbanning, ban-list
			// refresh and host lookup. Each handler below turns one of these reports into changes
			// on the form.
			LivetubeComments.OnLoaded += OnLoaded;
			LivetubeComments.OnCaughtComment += OnCaughtComment;
			LivetubeComments.OnStatusTextChanged += OnStatusTextChanged;
			LivetubeComments.OnPostCommentFinished += OnPostCommentFinished;
			LivetubeComments.OnBanCommentFinished += OnBanCommentFinished;
			LivetubeComments.OnUnBanCommentFinished += OnUnBanCommentFinished;
			LivetubeComments.OnBannedCommentsListRefreshed += OnBannedCommentsListRefreshed;
			LivetubeComments.OnGetHostFinished += OnGetHostFinished;

			// LivetubeLiveInfo のインスタンスを初期化
			LivetubeLiveInfo = new LivetubeInformation();
			// The information reader reports refreshed live data, which sets the window title and
			// status bar, and the end of the live, which asks the user whether to close it.
			LivetubeLiveInfo.OnInformationRefreshed += OnInformationRefreshed;
			LivetubeLiveInfo.OnLiveEnded += OnLiveEnded;

			// LivetubeComments クラスの LiveInfo プロパティと LivetubeLiveInfo のインスタンスを関連付ける。
			LivetubeComments.LiveInfo = LivetubeLiveInfo;

			// TextReader のインスタンスを初期化
			TextReader = new TextReaderServices();

			// FilterService のインスタンスを初期化
			FilterService = new FilteringHelper();

			// CommandService のインスタンスを初期化
			CommandService = new CommandHelper();

			// リストビューのソート機能を設定
			LivetubeCommentsList.ListViewItemSorter = SortHelper;

			// ウィンドウを最前面表示にする
			TopMost = GlobalValues.Setting.IsShowWindowMostTop;

			// グリッド線の表示の有効/無効を設定に合わせる
			LivetubeCommentsList.GridLines = GlobalValues.Setting.IsShowGridLines;

			// 機能使用可否を設定に合わせる
			UseCommandsMenuItem.Checked = GlobalValues.Setting.IsEnableCommand;
			// Setting Checked raises CheckedChanged for the command, sound effect and filtering
			// items, whose handlers copy the value back into the same setting, so nothing changes.
			// The reading item is handled on Click, which setting Checked from code does not
			// raise.
			UseReadingMenuItem.Checked = GlobalValues.Setting.IsEnableReading;
			UseSoundEffectMenuItem.Checked = GlobalValues.Setting.IsEnableSoundEffect;
			UseFilteringMenuItem.Checked = GlobalValues.Setting.IsEnableFiltering;

			// 前回のユーザー名入力欄に表示があった場合はそれを表示する。
			if (!string.IsNullOrWhiteSpace(GlobalValues.Setting.LivetubeUserID))
			{
				// Assigning a non-empty Text here already raises NameTextBox_TextChanged, which
				// applies this same bold green style because the text equals the saved ID. The
				// explicit font and color below set it again.
				NameTextBox.Text = GlobalValues.Setting.LivetubeUserID;
				NameTextBox.Font = new System.Drawing.Font(
							"メイリオ", 9F,
							System.Drawing.FontStyle.Bold,
							System.Drawing.GraphicsUnit.Point, ((byte)(128)));
				NameTextBox.ForeColor = System.Drawing.Color.Green;
			}
			else
			{
				// With no saved ID the box is emptied and given the plain style, which matches the
				// designer's initial font and color.
				NameTextBox.Text = "";
				NameTextBox.Font = new System.Drawing.Font(
							"メイリオ", 9F,
							System.Drawing.FontStyle.Regular,
							System.Drawing.GraphicsUnit.Point, ((byte)(128)));
				NameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			}

			// The message goes through SetProcessingText, so it is cleared after a short delay
			// unless another status text replaces it first.
			SetProcessingText("初期化完了");
		}

		/// <summary>
		/// Shows the settings dialog modally and then reapplies, in order, every setting the form
		/// mirrors: topmost state, grid lines, feature checks, the name box style, the reading
		/// menus and the row limit. TopMost is switched off while the modal dialog is up so the
		/// dialog cannot end up behind this window.
		/// </summary>
		private void SettingsMenuItem_Click(object sender, EventArgs e)
		{
			// SettingsWindow のインスタンスを生成。
			using (var window = new SettingsWindow(LivetubeComments))
			{
				// 設定ウィンドウの前面表示を止める
				TopMost = false;
				// ウィンドウを表示
				window.ShowDialog();
			}

			// グローバル設定を反映する
			TopMost = GlobalValues.Setting.IsShowWindowMostTop;
			// As in the constructor, three of these assignments raise CheckedChanged handlers that
			// write the same value back; UseReadingMenuItem does not, because its handler is
			// attached to Click.
			LivetubeCommentsList.GridLines = GlobalValues.Setting.IsShowGridLines;
			UseCommandsMenuItem.Checked = GlobalValues.Setting.IsEnableCommand;
			UseSoundEffectMenuItem.Checked = GlobalValues.Setting.IsEnableSoundEffect;
			UseReadingMenuItem.Checked = GlobalValues.Setting.IsEnableReading;
			UseFilteringMenuItem.Checked = GlobalValues.Setting.IsEnableFiltering;

			// Here the name box style follows whether credential data is stored, not whether the
			// text equals the user ID as NameTextBox_TextChanged decides. With credentials the box
			// also receives the saved ID.
			if (GlobalValues.Setting.CredentialData.Length > 0)
			{
				NameTextBox.Text = GlobalValues.Setting.LivetubeUserID;
				NameTextBox.ForeColor = System.Drawing.Color.Green;
				NameTextBox.Font = new System.Drawing.Font(
							"メイリオ", 9F,
							System.Drawing.FontStyle.Bold,
							System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			}
			else
			{
				// Without credentials the typed text is kept, the plain style is applied and the
				// box is made editable.
				NameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
				NameTextBox.Font = new System.Drawing.Font(
							"メイリオ", 9F,
							System.Drawing.FontStyle.Regular,
							System.Drawing.GraphicsUnit.Point, ((byte)(128)));
				NameTextBox.ReadOnly = false;
			}

			// Reading runs only when the feature is enabled and a live is being read; the menus
			// are then set to the running pattern (Stop and Suspend on). In every other case all
			// four reading items are disabled and the reader is stopped if it reports IsEnable.
			if (GlobalValues.Setting.IsEnableReading &&
				LivetubeComments.IsReading)
			{
				StartReadingMenuItem.Enabled = false;
				StopReadingMenuItem.Enabled = true;
				RestartReadingMenuItem.Enabled = false;
				SuspendReadingMenuItem.Enabled = true;

				TextReader.Start();
			}
			else
			{
				StartReadingMenuItem.Enabled = false;
				StopReadingMenuItem.Enabled = false;
				RestartReadingMenuItem.Enabled = false;
				SuspendReadingMenuItem.Enabled = false;
				if (TextReader.IsEnable)
				{
					TextReader.Stop();
				}
			}

			//表示コメント数を設定する。
			if (LivetubeComments.IsReading)
			{
				// 全コメント表示しない場合
				if (!GlobalValues.Setting.IsShowAllComments)
				{
					// 現在取得しているコメント以下に設定された時
					while (LivetubeCommentsList.Items.Count > GlobalValues.Setting.ShowCommentCount)
					{
						// 最新のコメントを上端に表示している場合
						if (SortHelper.Order == SortOrder.Ascending)
						{
							// 先頭の項目を削除
							LivetubeCommentsList.Items.RemoveAt(0);
						}
						// 最新のコメントを下端に表示している場合
						else
						{
							// The loop removes one row per pass until the count is no more than
							// ShowCommentCount. Example: 120 rows with a limit of 100 take 20
							// passes; a limit at or above the row count removes nothing.
							LivetubeCommentsList.Items.RemoveAt(LivetubeCommentsList.Items.Count - 1);
						}
					}
				}
				else
				{
					// ListViewの表示更新を一時的に停止
					LivetubeCommentsList.BeginUpdate();
					// Detaching the sorter keeps the ListView from sorting on every Add; the
					// sorter is attached again and Sort called once after the rows are in.
					LivetubeCommentsList.ListViewItemSorter = null;

					// 表示されていないコメントの数
					int UnShowCommentCount = LivetubeComments.CommentContainer.Count - LivetubeCommentsList.Items.Count;
					// 表示されていないコメントがある場合
					if (UnShowCommentCount > 0)
					{
						// Trimming drops the oldest rows, so the missing ones are the first held
						// ones. The split by name and broadcaster matches the one in OnCaughtComment.
						LivetubeComments.CommentContainer.Take(UnShowCommentCount).ToObservable()
							.Let(xs =>
							{
								// Let hands the observable to this lambda, which splits the
								// comments three ways: empty name, named but not a broadcaster,
								// named broadcaster. Each comment matches exactly one filter. Each
								// branch subscribes to the source on its own, so the comments are
								// enumerated once per branch, and the order rows arrive in does
								// not matter because the list is sorted afterwards.
								xs.Where(c => c.Name == "")
								.Select(d => new ListViewItem(new []
									{
									  new ListViewItem.ListViewSubItem()
									  {
										// Column 0 holds the comment number as text. The ban,
										// unban, host and selection handlers find rows by
										// comparing against this exact text, so its format must
										// stay plain int.ToString.
										Text = d.Number.ToString()
									  },
									  new ListViewItem.ListViewSubItem()
									  {
										  Text = ""
									  },
									  new ListViewItem.ListViewSubItem()
									  {
										  Text = d.Text
									  },
									  new ListViewItem.ListViewSubItem()
									  {
										  Text = ""
									  },
									  new ListViewItem.ListViewSubItem()
									  {
										  Text = d.PostedDate.ToString("M/d H:mm:ss")
									  },
									  new ListViewItem.ListViewSubItem()
									  {
										  Text = d.ID,
										  Font = new System.Drawing.Font(
										   "メイリオ", 9F,
										   System.Drawing.FontStyle.Italic,
										   System.Drawing.GraphicsUnit.Point, ((byte)(128)))
									  },
									  new ListViewItem.ListViewSubItem()
									  {
										  Text = ""
									  }
									}, 0) { UseItemStyleForSubItems = false })
								.Merge(
								 xs.Where(c => c.Name != "" && !c.ContributorCanBroadcasting)
								.Select(d => new ListViewItem(
									new []{
									  new ListViewItem.ListViewSubItem()
									  {
									  	// Named comments from contributors who cannot broadcast
									  	// show the name in bold in column 3.
									  	// UseItemStyleForSubItems is false on every row so these
									  	// per-column fonts and colors take effect.
									  	Text = d.Number.ToString()
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = ""
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = d.Text
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = d.Name,
									  	Font = new System.Drawing.Font(
										   "メイリオ", 9F,
										   System.Drawing.FontStyle.Bold,
										   System.Drawing.GraphicsUnit.Point, ((byte)(128)))
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = d.PostedDate.ToString("M/d H:mm:ss")
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = d.ID,
									  	Font = new System.Drawing.Font(
										   "メイリオ", 9F,
										   System.Drawing.FontStyle.Italic,
										   System.Drawing.GraphicsUnit.Point, ((byte)(128)))
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = ""
									  }
									}, 0) { UseItemStyleForSubItems = false })
								.Merge(
								 xs.Where(c => c.Name != "" && c.ContributorCanBroadcasting)
								.Select(d => new ListViewItem(
									new []{
									  new ListViewItem.ListViewSubItem()
									  {
									  	// Named comments from contributors who can broadcast
									  	// differ from the branch above only by the green name
									  	// color. Column 4 shows the posted date as "M/d H:mm:ss",
									  	// for example "3/5 9:07:02", and column 6 starts empty
									  	// until OnGetHostFinished fills it.
									  	Text = d.Number.ToString()
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = ""
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = d.Text
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = d.Name,
									  	Font = new System.Drawing.Font(
										   "メイリオ", 9F,
										   System.Drawing.FontStyle.Bold,
										   System.Drawing.GraphicsUnit.Point, ((byte)(128))),
										ForeColor = System.Drawing.Color.Green
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = d.PostedDate.ToString("M/d H:mm:ss")
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = d.ID,
									  	Font = new System.Drawing.Font(
										   "メイリオ", 9F,
										   System.Drawing.FontStyle.Italic,
										   System.Drawing.GraphicsUnit.Point, ((byte)(128)))
									  },
									  new ListViewItem.ListViewSubItem()
									  {
									  	Text = ""
									  }
									}, 0){ UseItemStyleForSubItems = false }))).Subscribe(d => LivetubeCommentsList.Items.Add(d));
								// The lambda returns the source unchanged; the rows reach the list
								// through the Subscribe call above, not through the value returned
								// here.
								return xs;
							});
					}
				}
				// The sorter is attached again and the list sorted whether or not rows were added.
				// EndUpdate pairs with the BeginUpdate above, made only in the "show all" branch.
				LivetubeCommentsList.ListViewItemSorter = SortHelper;
				// Sort applies SortHelper's current column and order, so rows appended in any
				// order end up in their sorted place.
				LivetubeCommentsList.Sort();

				if (GlobalValues.Setting.IsShowAllComments)
				{
					LivetubeCommentsList.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Asks for a live page address and, on OK, starts both readers on it. The three open items
		/// stay disabled until OnLoaded reports a failure or the live is closed, so no other live
		/// can be opened from them while one is loading or open.
		/// </summary>
		private void OpenLiveFromURLMenu_Click(object sender, EventArgs e)
		{
			DialogResult result;
			string LiveURL;

			using (var window = new OpenLiveFromURLWindow())
			{
				TopMost = false;
				result = window.ShowDialog();
				// TopMost is restored only when the setting asks for it, because it was turned off
				// so the modal dialog would not be covered.
				if (GlobalValues.Setting.IsShowWindowMostTop)
				{
					TopMost = true;
				}
				// The dialog returns the address through Tag, which is read before the window is
				// disposed at the end of the using block. new Uri throws if the string is null or
				// not a valid absolute address.
				LiveURL = window.Tag as string;
			}

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				OpenLiveFromURLMenu.Enabled = false;
				OpenLiveFromStreamIDMenuItem.Enabled = false;
				OpenLiveFromLiveListMenuItem.Enabled = false;

				// Both readers load independently; only the comment reader's result reaches
				// OnLoaded and decides whether the live counts as opened.
				LivetubeComments.LoadAsync(new Uri(LiveURL));
				LivetubeLiveInfo.LoadAsync(new Uri(LiveURL));
			}
		}

		/// <summary>
		/// Same flow as opening by address, except that the ID typed in the dialog goes straight to
		/// the comment reader and the information reader is given the stream page built from that
		/// ID.
		/// </summary>
		private void OpenLiveFromStreamIDMenuItem_Click(object sender, EventArgs e)
		{
			DialogResult result;
			string ID;

			using (var window = new OpenLiveFromStreamIDWindow())
			{
				TopMost = false;
				result = window.ShowDialog();
				if (GlobalValues.Setting.IsShowWindowMostTop)
				{
					TopMost = true;
				}
				ID = window.Tag as string;
			}

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				OpenLiveFromURLMenu.Enabled = false;
				OpenLiveFromStreamIDMenuItem.Enabled = false;
				OpenLiveFromLiveListMenuItem.Enabled = false;

				// The info reader loads the live's stream page, since no page address is known.
				LivetubeComments.LoadAsync(ID);
				LivetubeLiveInfo.LoadAsync(new Uri("http://livetube.cc/stream/" + ID));
			}
		}

		/// <summary>
		/// Stops both readers and the reading service, then returns the form to its no-live state:
		/// default title, open items enabled, every item that needs a live or a selection disabled,
		/// rows cleared and the status line reset. OnLiveEnded also reaches this handler through
		/// PerformClick.
		/// </summary>
		private void CloseLiveMenuItem_Click(object sender, EventArgs e)
		{
			LivetubeComments.StopLoad();
			LivetubeLiveInfo.StopLoad();
			TextReader.Stop();

			Text = "IronLivetube";

			OpenLiveFromURLMenu.Enabled = true;
			OpenLiveFromStreamIDMenuItem.Enabled = true;
			OpenLiveFromLiveListMenuItem.Enabled = true;
			CloseLiveMenuItem.Enabled = false;
			PlayLiveMenuItem.Enabled = false;

			// Panel2 holds the name box, the post button, the error label and the comment box, so
			// disabling it locks the whole posting area at once.
			splitContainer1.Panel2.Enabled = false;

			CopyCommentMenuItem.Enabled = false;
			CopyCommentContextMenuItem.Enabled = false;
			CopyCommentTextMenuItem.Enabled = false;
			CopyCommentTextContextMenuItem.Enabled = false;
			CopyCommentURLMenuItem.Enabled = false;
			CopyCommentURLContextMenuItem.Enabled = false;
			FindMenuItem.Enabled = false;
			FindNextMenuitem.Enabled = false;
			FindPreviousMenuItem.Enabled = false;
			MarkCommentAsNGMenuItem.Enabled = false;
			MarkCommentAsNGContextMenuItem.Enabled = false;
			MarkCommentAsNotNGMenuItem.Enabled = false;
			MarkCommentAsNotNGContextMenuItem.Enabled = false;
			ShowHostMenuItem.Enabled = false;
			ShowHostContextMenuItem.Enabled = false;
			LiveAuthorMenuItem.Enabled = false;
			LiveAuthorContextMenuItem.Enabled = false;
			SelectAllMenuItem.Enabled = false;
			SelectAllContextMenuItem.Enabled = false;
			RefreshConnectionMenuItem.Enabled = false;
			RefreshConnectionContextMenuItem.Enabled = false;

			// Clearing the rows makes any stored find results and row positions invalid, so they
			// are dropped too.
			LivetubeCommentsList.Items.Clear();
			FindResult.Clear();
			CurrentShowingFindResultIndex = -1;

			// The question marks are placeholders that OnInformationRefreshed replaces with viewer
			// counts and the Livetube comment rate.
			LiveStatusText.Text = "[視/見]?/? [流速(Livetube)]?コメ/h [流速(したらば)]?コメ/h";

			StartReadingMenuItem.Enabled = false;
			StopReadingMenuItem.Enabled = false;
			RestartReadingMenuItem.Enabled = false;
			SuspendReadingMenuItem.Enabled = false;

			TextReader.Stop();
		}

		/// <summary>
		/// LiveUrl comes from the information reader; this item is enabled only in OnLoaded after a
		/// successful load.
		/// </summary>
		private void PlayLiveMenuItem_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(LivetubeLiveInfo.LiveUrl.ToString());
		}

		private void ExitApplicationMenuItem_Click(object sender, EventArgs e)
		{
			LivetubeComments.StopLoad();
			Application.Exit();
		}

		/// <summary>
		/// Builds one block per selected row in selection order: "number : name(ID) date", a line
		/// break, the comment text, then a dashed separator line. Example: row 12 with name N, ID
		/// ab and date 3/5 9:07:02 gives "12 : N(ab) 3/5 9:07:02\nhello\n----------\n". An empty ID
		/// column drops the parentheses entirely.
		/// </summary>
		private void CopyCommentMenuItem_Click(object sender, EventArgs e)
		{
			string CommentText = "";

			foreach (ListViewItem i in LivetubeCommentsList.SelectedItems)
			{
				CommentText += string.Format("{0} : {1}{2} {3}\n{4}\n----------\n",
					i.SubItems[0].Text,
					i.SubItems[3].Text,
					(i.SubItems[5].Text != "" ? "(" + i.SubItems[5].Text + ")" : ""),
					i.SubItems[4].Text,
					i.SubItems[2].Text);
			}
			// The separator after the last block is removed by trimming newlines, then dashes,
			// then newlines again. The final step removes every trailing newline, so a last
			// comment text that ends in line breaks loses them as well.
			CommentText = CommentText.TrimEnd('\n').TrimEnd('-').TrimEnd('\n');
			// Passing true asks the clipboard to keep the text after the application exits.
			Clipboard.SetDataObject(CommentText, true);
		}

		/// <summary>
		/// Copies only column 2, the comment text, of each selected row, joined by the same dashed
		/// separator and trimmed the same way as the full copy.
		/// </summary>
		private void CopyCommentTextMenuItem_Click(object sender, EventArgs e)
		{
			string CommentTextStr = "";

			foreach (ListViewItem i in LivetubeCommentsList.SelectedItems)
			{
				CommentTextStr += i.SubItems[2].Text + "\n----------\n";
			}
			CommentTextStr = CommentTextStr.TrimEnd('\n').TrimEnd('-').TrimEnd('\n');
			Clipboard.SetDataObject(CommentTextStr, true);
		}

		/// <summary>
		/// Every match of the address pattern in a row's text becomes its own block, so a row with
		/// two addresses yields two blocks and a row with none adds nothing. With no address in any
		/// selected row the clipboard receives an empty string.
		/// </summary>
		private void CopyCommentURLMenuItem_Click(object sender, EventArgs e)
		{
			string URLsText = "";

			foreach (ListViewItem i in LivetubeCommentsList.SelectedItems)
			{
				foreach (string s in Regex.Matches(i.SubItems[2].Text, @"s?https?://[-_.!~*'()a-zA-Z0-9;/?:@&=+$,%#]+").Cast<Match>().Select(m => m.Value))
				{
					URLsText += s + "\n----------\n";
				}
			}
			URLsText = URLsText.TrimEnd('\n').TrimEnd('-').TrimEnd('\n');
			Clipboard.SetDataObject(URLsText, true);
		}

		/// <summary>
		/// Opens a modeless find window, and only one at a time: a request while it is open does
		/// nothing. Each change of conditions clears the old highlight, rebuilds FindResult as row
		/// positions in the current list order, selects and scrolls to the first hit and paints
		/// every hit LemonChiffon. FindResult holds positions taken at that moment, so later
		/// sorting, trimming or new rows make them point at whatever rows then occupy those
		/// positions.
		/// </summary>
		private void FindMenuItem_Click(object sender, EventArgs e)
		{
			if (IsShowingFindWindow)
			{
				// 検索ウィンドウが表示されていた場合は何もしない。
			}
			else
			{
				TopMost = false;
				IsShowingFindWindow = true;
				// Resetting to -1 makes the next Find Next start from the first hit and Find
				// Previous start from the last.
				CurrentShowingFindResultIndex = -1;
				var findWindow = new FindWindow()
				{
					FindConditions = FindConditions
				};

				// On close the window restores TopMost, returns focus to the list and clears the
				// flag so the find window can be opened again.
				findWindow.FormClosed += (fSender, fce) =>
				{
					if (GlobalValues.Setting.IsShowWindowMostTop)
					{
						TopMost = true;
					}
					LivetubeCommentsList.Select();
					IsShowingFindWindow = false;
				};
				// The conditions are copied back from the window so a find window opened later
				// starts with the same pattern and options.
				findWindow.OnFindConditionsChanged += () =>
				{
					FindConditions = findWindow.FindConditions;
					FindResult.Clear();
					// Only subitems still painted LemonChiffon are reset, which removes the
					// previous search's highlight while leaving the gray ban marks untouched.
					LivetubeCommentsList.Items.Cast<ListViewItem>()
						.ForEach(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>()
						.Where(s => s.BackColor == System.Drawing.Color.LemonChiffon)
						.ForEach(s =>
						{
							s.BackColor = SystemColors.Window;
							s.ForeColor = SystemColors.WindowText;
						}));

					// Each row is matched as its column texts joined with a space after each
					// one, so a pattern can match across column boundaries. When IgnoreCase is
					// set, both the row text and the pattern are lowered (a regular expression is
					// matched with RegexOptions.IgnoreCase instead).
					LivetubeCommentsList.Items.Cast<ListViewItem>()
						.Select((l, i) => new
						{
							Text = l.SubItems
							.Cast<ListViewItem.ListViewSubItem>()
							.Let(xs =>
							{
								// For a row with columns "12", "", "hi", "N", the joined text
								// begins "12  hi N " with one space after every column, empty ones
								// included, so a pattern can also match across column boundaries.
								string str = "";
								xs.ForEach(xi => str += xi.Text + " ");
								return str;
							}),
							Index = i
						})
						.Let(ts => FindConditions.IsUseRegex ?
							ts.Where(t => Regex.IsMatch(t.Text, FindConditions.Pattern, FindConditions.IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None)) :
							FindConditions.IgnoreCase ?
							ts.Where(t => t.Text.ToLower().Contains(FindConditions.Pattern.ToLower())):
							ts.Where(t => t.Text.Contains(FindConditions.Pattern)))
						.Select(t => t.Index)
						.ForEach(i => FindResult.Add(i));  
					
					// With no hits nothing is selected or painted, and Find Next and Find Previous
					// return immediately because FindResult is empty.
					if (FindResult.Count > 0)
					{
						CurrentShowingFindResultIndex = 0;
						// Earlier selections are not cleared here, so the first hit is added to
						// any rows that were already selected.
						LivetubeCommentsList.Items[FindResult[CurrentShowingFindResultIndex]].Selected = true;
						LivetubeCommentsList.EnsureVisible(FindResult[CurrentShowingFindResultIndex]);
						FindResult.ForEach(i => LivetubeCommentsList.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>()
							.ForEach(s =>
							{
								s.BackColor = System.Drawing.Color.LemonChiffon;
								s.ForeColor = SystemColors.WindowText;
							}));
					}
				};

				findWindow.Show();
			}
		}

		private void FindNextMenuitem_Click(object sender, EventArgs e)
		{
			if (FindResult.Count == 0)
			{
				return;
			}
			// This moves to the next hit and wraps to the first hit after the last one. With 3
			// hits, index 2 goes to 0. The previous hit is unselected so only one hit is selected.
			// An index of -1 (the find window was opened again) shows no hit yet: Next goes to the
			// first.
			if (!(CurrentShowingFindResultIndex + 1 > FindResult.Count - 1))
			{
				CurrentShowingFindResultIndex += 1;
				if (CurrentShowingFindResultIndex > 0)
				{
					LivetubeCommentsList.Items[FindResult[CurrentShowingFindResultIndex - 1]].Selected = false;
				}
			}
			else
			{
				LivetubeCommentsList.Items[FindResult[CurrentShowingFindResultIndex]].Selected = false;
				CurrentShowingFindResultIndex = 0;
			}
			LivetubeCommentsList.Items[FindResult[CurrentShowingFindResultIndex]].Selected = true;
			LivetubeCommentsList.EnsureVisible(FindResult[CurrentShowingFindResultIndex]);
		}

		private void FindPreviousMenuItem_Click(object sender, EventArgs e)
		{
			if (FindResult.Count == 0)
			{
				return;
			}
			// This moves to the previous hit and wraps from the first hit to the last. With 3
			// hits, index 0 goes to 2, and so does -1 (no hit shown yet).
			if (!(CurrentShowingFindResultIndex - 1 < 0))
			{
				CurrentShowingFindResultIndex -= 1;
				// The hit after the new index was the one shown before, so that one is unselected;
				// rows selected by other means stay selected.
				LivetubeCommentsList.Items[FindResult[CurrentShowingFindResultIndex + 1]].Selected = false;
			}
			else
			{
				// At -1 no hit had been selected yet, so nothing is unselected before jumping to
				// the last hit.
				if (CurrentShowingFindResultIndex == 0)
				{
					LivetubeCommentsList.Items[FindResult[CurrentShowingFindResultIndex]].Selected = false;
				}
				CurrentShowingFindResultIndex = FindResult.Count - 1;
			}
			// Unlike Find Next, this step selects the hit without calling EnsureVisible, so the
			// list does not scroll to it.
			LivetubeCommentsList.Items[FindResult[CurrentShowingFindResultIndex]].Selected = true;
		}

		/// <summary>
		/// Sends the numbers of every selected row, read back from column 0 with int.Parse. The
		/// gray mark appears per number only when OnBanCommentFinished later reports success for
		/// it.
		/// </summary>
		private void MarkCommentAsNGMenuItem_Click(object sender, EventArgs e)
		{
			LivetubeComments.BanCommentAsync(LivetubeCommentsList.SelectedItems.Cast<ListViewItem>().Select(s => s.SubItems[0].Text).Select(int.Parse));
		}

		/// <summary>
		/// Mirror of the ban request; each number that OnUnBanCommentFinished reports as a success
		/// gets the window background back.
		/// </summary>
		private void MarkCommentAsNotNGMenuItem_Click(object sender, EventArgs e)
		{
			LivetubeComments.UnBanCommentAsync(LivetubeCommentsList.SelectedItems.Cast<ListViewItem>().Select(s => s.SubItems[0].Text).Select(int.Parse));
		}

		/// <summary>
		/// Looks up the held comment whose number matches the first selected row; Single throws
		/// when no comment or more than one comment carries that number. When the host is empty or
		/// whitespace nothing is shown.
		/// </summary>
		private void ShowHostMenuItem_Click(object sender, EventArgs e)
		{
			var c = LivetubeComments.CommentContainer.Single(d => d.Number == int.Parse(LivetubeCommentsList.SelectedItems[0].SubItems[0].Text));
			if (string.IsNullOrWhiteSpace(c.Host))
			{
				return;
			}
			MessageBox.Show(string.Format("書き込み元ホスト({0}) : {1}", c.Number, c.Host), "書き込み元表示", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// The name in column 3 is escaped with EscapeDataString and appended to the site root to
		/// form the page address. This item sits under the broadcaster menu, which the selection
		/// handler enables only for broadcaster comments.
		/// </summary>
		private void OpenLiveAuthorsPageMenuItem_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://livetube.cc/" + Uri.EscapeDataString(LivetubeCommentsList.SelectedItems[0].SubItems[3].Text));
		}

		/// <summary>
		/// The wiki page opens only when the collector's list has an entry keyed by the selected
		/// row's name; otherwise the click does nothing.
		/// </summary>
		private void OpenLiveAuthorWikiMenuItem_Click(object sender, EventArgs e)
		{
			if (SendersWikiCollector.SendersWikiList.Keys.Contains(LivetubeCommentsList.SelectedItems[0].SubItems[3].Text))
			{
				System.Diagnostics.Process.Start(SendersWikiCollector.SendersWikiList[LivetubeCommentsList.SelectedItems[0].SubItems[3].Text].ToString());
			}
		}

		private void SelectAllMenuItem_Click(object sender, EventArgs e)
		{
			LivetubeCommentsList.Items.Cast<ListViewItem>().ForEach(i => i.Selected = true);
		}

		private void RefreshConnectionMenuItem_Click(object sender, EventArgs e)
		{
			LivetubeComments.RefreshConnection();
		}

		private void UseCommandsMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			GlobalValues.Setting.IsEnableCommand = UseCommandsMenuItem.Checked;
		}

		private void UseSoundEffectMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			GlobalValues.Setting.IsEnableSoundEffect = UseSoundEffectMenuItem.Checked;
		}

		/// <summary>
		/// Attached to Click rather than CheckedChanged, so setting Checked from code, as the
		/// constructor and settings handler do, never reaches this handler.
		/// </summary>
		private void UseReadingMenuItem_Click(object sender, EventArgs e)
		{
			GlobalValues.Setting.IsEnableReading = UseReadingMenuItem.Checked;
		}

		private void UseFilteringMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			GlobalValues.Setting.IsEnableFiltering = UseFilteringMenuItem.Checked;
		}

		/// <summary>
		/// The four reading handlers keep one menu pattern: while running, Stop and Suspend are
		/// enabled; while suspended, Stop and Restart; while stopped, only Start.
		/// </summary>
		private void StartReadingMenuItem_Click(object sender, EventArgs e)
		{
			TextReader.Start();
			StartReadingMenuItem.Enabled = false;
			StopReadingMenuItem.Enabled = true;
			RestartReadingMenuItem.Enabled = false;
			SuspendReadingMenuItem.Enabled = true;
		}

		private void StopReadingMenuItem_Click(object sender, EventArgs e)
		{
			TextReader.Stop();
			StartReadingMenuItem.Enabled = true;
			StopReadingMenuItem.Enabled = false;
			RestartReadingMenuItem.Enabled = false;
			SuspendReadingMenuItem.Enabled = false;
		}

		private void SuspendReadingMenuItem_Click(object sender, EventArgs e)
		{
			TextReader.Suspend();
			StartReadingMenuItem.Enabled = false;
			StopReadingMenuItem.Enabled = true;
			RestartReadingMenuItem.Enabled = true;
			SuspendReadingMenuItem.Enabled = false;
		}

		private void RestartReadingMenuItem_Click(object sender, EventArgs e)
		{
			TextReader.Restart();
			StartReadingMenuItem.Enabled = false;
			StopReadingMenuItem.Enabled = true;
			RestartReadingMenuItem.Enabled = false;
			SuspendReadingMenuItem.Enabled = true;
		}

		/// <summary>
		/// Finds each address in the comment box and starts a shortening request for it, skipping
		/// addresses that contain any entry of SupportedShortenServices so they are not shortened
		/// twice. Each address gets its own shortener, and the result comes back through
		/// ShortenURLFinished.
		/// </summary>
		private void ShortenURLBitlyMenuItem_Click(object sender, EventArgs e)
		{
			Regex.Matches(CommentTextBox.Text, @"http(s)?://([\w-]+\.)+[\w-]+(/[-\w./?%&=]*)?").Cast<Match>().ForEach(ms =>
				{
					// どれかの URL 短縮サービスに含まれる URL の場合は処理を行わない
					if (GlobalValues.SupportedShortenServices.Any(ms.Value.Contains)) return;

					var Shortener = new Lib.BitLyURLShortener("YOUR_BITLY_LOGIN", GlobalValues.BitLyApiKey);
					Shortener.ShortenURLFinished += (sSender, se) =>
						{
							if (se.Error == null)
							{
								// The box text is read when the request finishes and every
								// occurrence of the original address is replaced, so edits made in
								// the meantime are kept and a repeated address is shortened in all
								// places.
								CommentTextBox.Text = CommentTextBox.Text.Replace(ms.Value, se.URLAfterShortening.ToString());
							}
							else
							{
								// A failure shows one message box per address that failed, leaving
								// that address as it was.
								MessageBox.Show("URLの短縮に失敗しました。", "URL短縮失敗", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						};
					Shortener.BeginShortenURL(new Uri(ms.Value));
				});
		}

		/// <summary>
		/// Same flow as the bit.ly handler, using the j.mp shortener constructed with the same
		/// arguments.
		/// </summary>
		private void ShortenURLJMpMenuItem_Click(object sender, EventArgs e)
		{
			Regex.Matches(CommentTextBox.Text, @"http(s)?://([\w-]+\.)+[\w-]+(/[-\w./?%&=]*)?").Cast<Match>().ForEach(ms =>
				{
					// どれかの URL 短縮サービスに含まれる URL の場合は処理を行わない
					if (GlobalValues.SupportedShortenServices.Any(ms.Value.Contains)) return;

					var Shortener = new Lib.JMpURLShortener("YOUR_BITLY_LOGIN", GlobalValues.BitLyApiKey);
					Shortener.ShortenURLFinished += (sSender, se) =>
						{
							if (se.Error == null)
							{
								CommentTextBox.Text = CommentTextBox.Text.Replace(ms.Value, se.URLAfterShortening.ToString());
							}
							else
							{
								MessageBox.Show("URLの短縮に失敗しました。", "URL短縮失敗", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						};
					Shortener.BeginShortenURL(new Uri(ms.Value));
				});
		}

		/// <summary>
		/// Same flow as the bit.ly handler, using the is.gd shortener, which takes no constructor
		/// arguments.
		/// </summary>
		private void ShortenURLIsGdMenuItem_Click(object sender, EventArgs e)
		{
			Regex.Matches(CommentTextBox.Text, @"http(s)?://([\w-]+\.)+[\w-]+(/[-\w./?%&=]*)?").Cast<Match>().ForEach(ms =>
				{
					// どれかの URL 短縮サービスに含まれる URL の場合は処理を行わない
					if (GlobalValues.SupportedShortenServices.Any(ms.Value.Contains)) return;

					var Shortener = new Lib.IsGdURLShortener();
					Shortener.ShortenURLFinished += (sSender, se) =>
						{
							if (se.Error == null)
							{
								CommentTextBox.Text = CommentTextBox.Text.Replace(ms.Value, se.URLAfterShortening.ToString());
							}
							else
							{
								MessageBox.Show("URLの短縮に失敗しました。", "URL短縮失敗", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						};
					Shortener.BeginShortenURL(new Uri(ms.Value));
				});

		}

		/// <summary>
		/// Same flow as the bit.ly handler, using the ux.nu shortener, which takes no constructor
		/// arguments.
		/// </summary>
		private void ShortenURLUxNuMenuItem_Click(object sender, EventArgs e)
		{
			Regex.Matches(CommentTextBox.Text, @"http(s)?://([\w-]+\.)+[\w-]+(/[-\w./?%&=]*)?").Cast<Match>().ForEach(ms =>
				{
					// どれかの URL 短縮サービスに含まれる URL の場合は処理を行わない
					if (GlobalValues.SupportedShortenServices.Any(ms.Value.Contains)) return;

					var Shortener = new Lib.UxNuURLShortener();
					Shortener.ShortenURLFinished += (sSender, se) =>
						{
							if (se.Error == null)
							{
								CommentTextBox.Text = CommentTextBox.Text.Replace(ms.Value, se.URLAfterShortening.ToString());
							}
							else
							{
								System.Windows.Forms.MessageBox.Show("URLの短縮に失敗しました。", "URL短縮失敗", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						};
					Shortener.BeginShortenURL(new Uri(ms.Value));
				});
		}

		/// <summary>
		/// Same flow as the bit.ly handler, using the p.tl shortener constructed with its own API
		/// key from GlobalValues.
		/// </summary>
		private void ShortenURLPTlMenuItem_Click(object sender, EventArgs e)
		{
			Regex.Matches(CommentTextBox.Text, @"http(s)?://([\w-]+\.)+[\w-]+(/[-\w./?%&=]*)?").Cast<Match>().ForEach(ms =>
				{
					// どれかの URL 短縮サービスに含まれる URL の場合は処理を行わない
					if (GlobalValues.SupportedShortenServices.Any(ms.Value.Contains)) return;

					var Shortener = new Lib.PTlURLShortener(GlobalValues.PTlApiKey);
					Shortener.ShortenURLFinished += (sSender, se) =>
						{
							if (se.Error == null)
							{
								CommentTextBox.Text = CommentTextBox.Text.Replace(ms.Value, se.URLAfterShortening.ToString());
							}
							else
							{
								MessageBox.Show("URLの短縮に失敗しました。", "URL短縮失敗", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						};
					Shortener.BeginShortenURL(new Uri(ms.Value));
				});
		}

		private void ViewCachingDataMenuItem_Click(object sender, EventArgs e)
		{
			using (var window = new CacheManageWindow())
			{
				window.ShowDialog();
			}
		}

		private void CheckUpdateMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void ShowVersionInformationMenuItem_Click(object sender, EventArgs e)
		{
			using (var window = new AboutIronLivetube())
			{
				window.ShowDialog();
			}
		}

		/// <summary>
		/// The box is bold and green while its text exactly equals the saved user ID and plain
		/// otherwise; the comparison is case-sensitive and runs on every keystroke.
		/// </summary>
		private void NameTextBox_TextChanged(object sender, EventArgs e)
		{
			if (NameTextBox.Text == GlobalValues.Setting.LivetubeUserID)
			{
				NameTextBox.ForeColor = System.Drawing.Color.Green;
				NameTextBox.Font = new System.Drawing.Font(
							"メイリオ", 9F, 
							System.Drawing.FontStyle.Bold,
							System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			}
			else
			{
				NameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
				NameTextBox.Font = new System.Drawing.Font(
							"メイリオ", 9F, 
							System.Drawing.FontStyle.Regular,
							System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			}
		}

		/// <summary>
		/// Whitespace-only text is rejected with a message. Otherwise the button stays disabled
		/// until OnPostCommentFinished re-enables it, so a second post cannot start while one is
		/// pending.
		/// </summary>
		private void PostCommentButton_Click(object sender, EventArgs e)
		{
			if (CommentTextBox.Text.Trim() == "")
			{
				this.SetPostCommentErrorText("コメント本文が入力されていません。");
			}
			else
			{
				PostCommentButton.Enabled = false;
				LivetubeComments.PostCommentAsync(CommentTextBox.Text, NameTextBox.Text);
			}
		}

		private void CommentTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			Console.WriteLine(e.KeyData);
			// Modifiers must equal Shift exactly, so Ctrl+Shift+Enter and other combinations do
			// not post.
			if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.Shift)
			{
				PostCommentButton.PerformClick();
			}
		}

		/// <summary>
		/// Each context menu item forwards to its menu bar twin through PerformClick, so both paths
		/// share one handler and behave the same.
		/// </summary>
		private void CopyCommentContextMenuItem_Click(object sender, EventArgs e)
		{
			CopyCommentMenuItem.PerformClick();
		}

		private void CopyCommentTextContextMenuItem_Click(object sender, EventArgs e)
		{
			CopyCommentTextMenuItem.PerformClick();
		}

		private void CopyCommentURLContextMenuItem_Click(object sender, EventArgs e)
		{
			CopyCommentURLMenuItem.PerformClick();
		}

		private void MarkCommentAsNGContextMenuItem_Click(object sender, EventArgs e)
		{
			MarkCommentAsNGMenuItem.PerformClick();
		}

		private void MarkCommentAsNotNGContextMenuItem_Click(object sender, EventArgs e)
		{
			MarkCommentAsNotNGMenuItem.PerformClick();
		}

		private void ShowHostContextMenuItem_Click(object sender, EventArgs e)
		{
			this.ShowHostMenuItem.PerformClick();
		}

		private void OpenLiveAuthorsPageContextMenuItem_Click(object sender, EventArgs e)
		{
			this.OpenLiveAuthorsPageMenuItem.PerformClick();
		}

		private void OpenLiveAuthorWikiContextMenuItem_Click(object sender, EventArgs e)
		{
			this.OpenLiveAuthorWikiMenuItem.PerformClick();
		}

		private void SelectAllContextMenuItem_Click(object sender, EventArgs e)
		{
			this.SelectAllMenuItem.PerformClick();
		}

		private void RefreshConnectionContextMenuItem_Click(object sender, EventArgs e)
		{
			this.RefreshConnectionMenuItem.PerformClick();
		}

		/// <summary>
		/// LivetubeComments.Load終了時に呼ばれるハンドラです。
		/// </summary>
		/// <param name="result"></param>
		private void OnLoaded(bool result)
		{
			// On failure only the open items are enabled again, since the open handlers disabled
			// them; every other menu stays as it was before loading.
			if (!result)
			{
				OpenLiveFromURLMenu.Enabled = true;
				OpenLiveFromStreamIDMenuItem.Enabled = true;
				OpenLiveFromLiveListMenuItem.Enabled = true;
				MessageBox.Show("ロード中にエラーが発生したため配信を開けませんでした。", "エラー発生", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Success enables the items that need an open live; the per-comment items wait for a
			// selection in LivetubeCommentsList_SelectedIndexChanged.
			CloseLiveMenuItem.Enabled = true;
			PlayLiveMenuItem.Enabled = true;
			splitContainer1.Panel2.Enabled = true;
			FindMenuItem.Enabled = true;
			FindNextMenuitem.Enabled = true;
			FindPreviousMenuItem.Enabled = true;
			SelectAllMenuItem.Enabled = true;
			SelectAllContextMenuItem.Enabled = true;
			RefreshConnectionMenuItem.Enabled = true;
			RefreshConnectionContextMenuItem.Enabled = true;

			// Reading starts at once when the feature is enabled, with the menus set to the
			// running pattern.
			if (GlobalValues.Setting.IsEnableReading)
			{
				TextReader.Start();
				StartReadingMenuItem.Enabled = false;
				StopReadingMenuItem.Enabled = true;
				RestartReadingMenuItem.Enabled = false;
				SuspendReadingMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// LivetubeComments にてコメントを捕捉したときに呼ばれるハンドラです。
		/// </summary>
		/// <param name="comments">捕捉したコメント</param>
		private void OnCaughtComment(IEnumerable<LivetubeCommentData> comments)
		{
			// Each batch is added with painting held and the sorter detached, then sorted once,
			// scrolled, read aloud and trimmed to the limit, in that order.
			LivetubeCommentsList.BeginUpdate();
			LivetubeCommentsList.ListViewItemSorter = null;
			comments.ToObservable().Let(xx =>
			{
				// Same three-way split and column layout as the rows built in
				// SettingsMenuItem_Click; a change made to one must be made to the other, or rows
				// from the two paths will differ.
				xx.Where(c => c.Name == "")
			.Select(d => new ListViewItem(new []
				{
				  new ListViewItem.ListViewSubItem()
				  {
					Text = d.Number.ToString()
				  },
				  new ListViewItem.ListViewSubItem()
				  {
					  Text = ""
				  },
				  new ListViewItem.ListViewSubItem()
				  {
					  Text = d.Text
				  },
				  new ListViewItem.ListViewSubItem()
				  {
					  Text = ""
				  },
				  new ListViewItem.ListViewSubItem()
				  {
					  Text = d.PostedDate.ToString("M/d H:mm:ss")
				  },
				  new ListViewItem.ListViewSubItem()
				  {
					  Text = d.ID,
					  Font = new System.Drawing.Font(
					   "メイリオ", 9F,
					   System.Drawing.FontStyle.Italic,
					   System.Drawing.GraphicsUnit.Point, ((byte)(128)))
				  },
				  new ListViewItem.ListViewSubItem()
				  {
					  Text = ""
				  }
				}, 0) { UseItemStyleForSubItems = false })
		.Merge(
		 xx.Where(c => c.Name != "" && !c.ContributorCanBroadcasting)
		.Select(d => new ListViewItem(
			new []{
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.Number.ToString()
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = ""
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.Text
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.Name,
				  Font = new System.Drawing.Font(
				   "メイリオ", 9F,
				   System.Drawing.FontStyle.Bold,
				   System.Drawing.GraphicsUnit.Point, ((byte)(128)))
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.PostedDate.ToString("M/d H:mm:ss")
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.ID,
				  Font = new System.Drawing.Font(
				   "メイリオ", 9F,
				   System.Drawing.FontStyle.Italic,
				   System.Drawing.GraphicsUnit.Point, ((byte)(128)))
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = ""
			  }
			}, 0) { UseItemStyleForSubItems = false })
		.Merge(
		 xx.Where(c => c.Name != "" && c.ContributorCanBroadcasting)
		.Select(d => new ListViewItem(
			new []{
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.Number.ToString()
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = ""
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.Text
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.Name,
				  Font = new System.Drawing.Font(
				   "メイリオ", 9F,
				   System.Drawing.FontStyle.Bold,
				   System.Drawing.GraphicsUnit.Point, ((byte)(128))),
				ForeColor = System.Drawing.Color.Green
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.PostedDate.ToString("M/d H:mm:ss")
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = d.ID,
				  Font = new System.Drawing.Font(
				   "メイリオ", 9F,
				   System.Drawing.FontStyle.Italic,
				   System.Drawing.GraphicsUnit.Point, ((byte)(128)))
			  },
			  new ListViewItem.ListViewSubItem()
			  {
				  Text = ""
			  }
			}, 0){ UseItemStyleForSubItems = false }))).Subscribe(d => LivetubeCommentsList.Items.Add(d));
				return xx;
			});

			LivetubeCommentsList.ListViewItemSorter = SortHelper;
			LivetubeCommentsList.Sort();

			LivetubeCommentsList.EndUpdate();

			//オートスクロールが有効である場合
			if (GlobalValues.Setting.IsEnableAutoScroll)
			{
				//並びが昇順
				if (SortHelper.Order == SortOrder.Ascending)
				{
					//最後の行までスクロール
					LivetubeCommentsList.EnsureVisible(LivetubeCommentsList.Items.Count - 1);
				}
				//並びが降順
				else if (SortHelper.Order == SortOrder.Descending)
				{
					//先頭の行までスクロール
					LivetubeCommentsList.EnsureVisible(0);
				}
			}

			// The whole batch is passed to the reader, including any comments the trim below
			// removes from view.
			if (GlobalValues.Setting.IsEnableReading)
			{
				TextReader.Read(comments);
			}

			//全てのコメントを表示する設定ではない場合は、規定値を超えたコメントを削除する。
			if (!GlobalValues.Setting.IsShowAllComments)
			{
				// 現在取得しているコメント以下に設定された時
				while (LivetubeCommentsList.Items.Count > GlobalValues.Setting.ShowCommentCount)
				{
					// 最新のコメントを上端に表示している場合
					if (SortHelper.Order == SortOrder.Ascending)
					{
						// 先頭の項目を削除
						LivetubeCommentsList.Items.RemoveAt(0);
					}
					// 最新のコメントを下端に表示している場合
					else
					{
						// Example: a limit of 100, 95 listed rows and a batch of 10 give 105 rows,
						// so five rows are removed from the end the sort order chooses.
						LivetubeCommentsList.Items.RemoveAt(LivetubeCommentsList.Items.Count - 1);
					}
				}
			}
		}

		/// <summary>
		/// Routes reader status through SetProcessingText, so it too clears after the delay unless
		/// replaced.
		/// </summary>
		private void OnStatusTextChanged(string text)
		{
			SetProcessingText(text);
		}

		private void OnLiveEnded()
		{
			// Only Yes closes the live through the close menu item; No leaves the live open with
			// the readers as they are.
			DialogResult result = MessageBox.Show("配信の終了を検知しました。配信を閉じますか?", "配信終了検知", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				CloseLiveMenuItem.PerformClick();
			}
		}

		private void OnInformationRefreshed()
		{
			// The title becomes "IronLivetube - author : title"; the format {2:f1} shows the
			// comment rate with one decimal, so 123.456 appears as 123.5. The second rate in the
			// status line stays "?".
			Text = string.Format("IronLivetube - {0} : {1}",
				LivetubeLiveInfo.LiveAuthor,
						   LivetubeLiveInfo.LiveTitle);
			LiveStatusText.Text = string.Format("[視/見]{0}/{1} [流速(Livetube)]{2:f1}コメ/h [流速(したらば)]?コメ/h",
											  LivetubeLiveInfo.Listeners,
											  LivetubeLiveInfo.Visitors,
											  LivetubeLiveInfo.CatchCommentsPerHour);
		}

		/// <summary>
		/// 非同期による投稿が完了した時に呼ばれるハンドラです。
		/// </summary>
		/// <param name="success">成功可否</param>
		/// <param name="errorReason">エラーの原因</param>
		private void OnPostCommentFinished(bool success, Exception errorReason)
		{
			// On failure the typed text stays in the box for another try; on success it is
			// cleared. The post button is enabled again in both cases.
			if (!success)
			{
				SetPostCommentErrorText(errorReason.Message);
			}
			else
			{
				CommentTextBox.Text = "";
			}
			PostCommentButton.Enabled = true;
		}

		/// <summary>
		/// 非同期による荒らしコメントのマーク処理が完了した時に呼ばれるハンドラです。
		/// </summary>
		/// <param name="id">コメント ID</param>
		/// <param name="success">成功可否</param>
		/// <param name="error">エラー発生時に渡される情報</param>
		private void OnBanCommentFinished(int id, bool success, Exception error)
		{
			if (success)
			{
				// The row is found by its number in column 0, wherever sorting or trimming put it.
				LivetubeCommentsList.Items.Cast<ListViewItem>().Where(r => r.SubItems[0].Text == id.ToString()).ForEach(r => r.SubItems.Cast<ListViewItem.ListViewSubItem>().ForEach(s => s.BackColor = System.Drawing.Color.Gray));
                SetProcessingText("コメント(ID : " + id + ")は荒らしコメントとしてマークされました。");
			}
			else
            {
                SetProcessingText("コメント(ID : " + id + ")のマークに失敗しました。");
			}
		}

		/// <summary>
		/// 非同期による荒らしコメントのマーク解除処理が完了した時に呼ばれるハンドラです。
		/// </summary>
		/// <param name="id">コメント ID</param>
		/// <param name="success">成功可否</param>
		/// <param name="error">エラー発生時に渡される情報</param>
		private void OnUnBanCommentFinished(int id, bool success, Exception error)
		{
			if (success)
			{
                // The background goes back to the window color to undo the gray mark.
                LivetubeCommentsList.Items.Cast<ListViewItem>().Where(r => r.SubItems[0].Text == id.ToString()).ForEach(r => r.SubItems.Cast<ListViewItem.ListViewSubItem>().ForEach(s => s.BackColor = System.Drawing.SystemColors.Window));
				SetProcessingText("コメント(ID : " + id + ")は荒らしコメントではないとしてマークを解除されました。");
			}
			else
			{
                SetProcessingText("コメント(ID : " + id + ")のマーク解除に失敗しました");
			}
		}

        /// <summary>
        /// Refreshes the gray marks from a full list. Rows are found by their number; numbers of
        /// rows trimmed or not yet added match none.
        /// </summary>
        private void OnBannedCommentsListRefreshed(IEnumerable<int> unbannedComments, IEnumerable<int> bannedComments)
        {
            // Unbanned numbers are reset first and banned ones painted afterwards, so a number
            // present in both lists ends up gray.
            unbannedComments.ForEach(i => LivetubeCommentsList.Items.Cast<ListViewItem>().Where(r => r.SubItems[0].Text == i.ToString())
                .ForEach(r => r.SubItems.Cast<ListViewItem.ListViewSubItem>().ForEach(s => s.BackColor = System.Drawing.SystemColors.Window)));
            bannedComments.ForEach(i => LivetubeCommentsList.Items.Cast<ListViewItem>().Where(r => r.SubItems[0].Text == i.ToString())
                .ForEach(r => r.SubItems.Cast<ListViewItem.ListViewSubItem>().ForEach(s => s.BackColor = System.Drawing.Color.Gray)));
        }

		/// <summary>
		/// リモートホストの取得が終了したイベントを発行したメソッドです。
		/// </summary>
		/// <param name="id">リモートホストの取得に成功したコメントのID</param>
		/// <param name="host">取得したリモートホストのIPアドレス</param>
		private void OnGetHostFinished(int id, string host)
		{
			// The host goes into column 6 of the row whose number column equals the id, if it is
			// still listed.
			LivetubeCommentsList.Items.Cast<ListViewItem>().Where(s => s.SubItems[0].Text == id.ToString()).ForEach(s => s.SubItems[6].Text = host);
		}

		/// <summary>
		/// 分割領域分割線の移動が完了した際のイベントハンドラです。
		/// </summary>
		private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// After a move, the bottom panel's current height becomes its minimum, so it cannot be
			// made smaller than the height the user just chose.
			splitContainer1.Panel2MinSize = splitContainer1.Panel2.ClientSize.Height;
		}

		/// <summary>
		/// 分割領域分割線を移動している際のイベントハンドラです。
		/// </summary>
		private void splitContainer1_SplitterMoving(object sender, SplitterCancelEventArgs e)
		{
			// The minimum is dropped while dragging so the splitter can also move toward a smaller
			// bottom panel; SplitterMoved sets it again afterwards.
			splitContainer1.Panel2MinSize = 0;
		}

		/// <summary>
		/// カラムヘッダのクリック時に呼ばれるイベントハンドラです。指定したカラムのソート順が変更されます。
		/// </summary>
		private void LivetubeCommentsList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// ソート順を現在クリックした列に設定
			if (!GlobalValues.Setting.IsLockSortOrder)
			{
				// Order is read after Column is assigned, so whatever change the sorter makes on
				// that assignment is what gets saved. When IsLockSortOrder is set, header clicks
				// do nothing.
				SortHelper.Column = e.Column;
				GlobalValues.Setting.CommentsSortOrder = SortHelper.Order;
				LivetubeCommentsList.Sort();
			}
		}

		/// <summary>
		/// リストビューの選択内容が変更された時のイベントに対して応答します。
		/// </summary>
		private void LivetubeCommentsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any selection enables the per-comment items; only the first selected row decides
			// whether the broadcaster items are enabled.
			if (LivetubeCommentsList.SelectedItems.Count > 0)
			{
				CopyCommentMenuItem.Enabled = true;
				CopyCommentContextMenuItem.Enabled = true;
				CopyCommentTextMenuItem.Enabled = true;
				CopyCommentTextContextMenuItem.Enabled = true;
				CopyCommentURLMenuItem.Enabled = true;
				CopyCommentURLContextMenuItem.Enabled = true;
				MarkCommentAsNGMenuItem.Enabled = true;
				MarkCommentAsNGContextMenuItem.Enabled = true;
				MarkCommentAsNotNGMenuItem.Enabled = true;
				MarkCommentAsNotNGContextMenuItem.Enabled = true;
				ShowHostMenuItem.Enabled = true;
				ShowHostContextMenuItem.Enabled = true;
				// Single throws when no held comment, or more than one, has the first selected
				// row's number.
				var CommentData = LivetubeComments.CommentContainer.Single(s => s.Number.ToString() == LivetubeCommentsList.SelectedItems[0].SubItems[0].Text);
				if (CommentData.ContributorCanBroadcasting)
				{
					LiveAuthorMenuItem.Enabled = true;
					LiveAuthorContextMenuItem.Enabled = true;
				}
				else
				{
					LiveAuthorMenuItem.Enabled = false;
					LiveAuthorContextMenuItem.Enabled = false;
                }
			}
            else
            {
                CopyCommentMenuItem.Enabled = false;
                CopyCommentContextMenuItem.Enabled = false;
                CopyCommentTextMenuItem.Enabled = false;
                CopyCommentTextContextMenuItem.Enabled = false;
                CopyCommentURLMenuItem.Enabled = false;
                CopyCommentURLContextMenuItem.Enabled = false;
                MarkCommentAsNGMenuItem.Enabled = false;
                MarkCommentAsNGContextMenuItem.Enabled = false;
                MarkCommentAsNotNGMenuItem.Enabled = false;
                MarkCommentAsNotNGContextMenuItem.Enabled = false;
                ShowHostMenuItem.Enabled = false;
                ShowHostContextMenuItem.Enabled = false;
                LiveAuthorMenuItem.Enabled = false;
                LiveAuthorContextMenuItem.Enabled = false;
            }
		}

		/// <summary>
		/// Shows the text and schedules a check after three seconds on the synchronization context
		/// current at call time. The label is cleared only if it still shows this text, so an older
		/// timer never wipes a newer message; if the same text is set twice within the delay, the
		/// first timer clears it early.
		/// </summary>
		public void SetProcessingText(string text)
		{
			ProcessingText.Text = text;

			// 3秒後に、表示を最初に行った内容であった場合は消去する。
			Observable.Return(text)
				.Delay(TimeSpan.FromSeconds(3))
				.ObserveOn(System.Threading.SynchronizationContext.Current)
				.Subscribe(s => {
					if (ProcessingText.Text == s)
					{
						ProcessingText.Text = "";
					}
				});
		}

		public void SetPostCommentErrorText(string errorText)
		{
			PostCommentErrorLabel.Visible = true;
			// The four leading spaces match the designer's text, where the label's image sits at
			// the left; the timer below compares against the same prefixed form.
			PostCommentErrorLabel.Text = "    " + errorText;

			// 5秒後に、表示を最初に行った内容であった場合は消去する。
			Observable.Return(errorText)
				.Delay(TimeSpan.FromSeconds(5))
				.ObserveOn(System.Threading.SynchronizationContext.Current)
				.Subscribe(s =>
				{
					if (PostCommentErrorLabel.Text == "    " + s)
					{
						PostCommentErrorLabel.Visible = false;
					}
				});
		}

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns the two context menus
            // created with it in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.MenuBar = new System.Windows.Forms.MenuStrip();
            this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.OpenLiveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLiveFromURLMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLiveFromStreamIDMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLiveFromLiveListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.OpenBBSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseLiveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PlayLiveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitApplicationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyCommentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyCommentTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyCommentURLMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.FindMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FindNextMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this.FindPreviousMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ControlMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkCommentAsNGMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkCommentAsNotNGMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowHostMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.LiveAuthorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLiveAuthorsPageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLiveAuthorWikiMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshConnectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OtherFeaturesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.UseCommandsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UseReadingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UseSoundEffectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UseFilteringMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ReadingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StartReadingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StopReadingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendReadingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RestartReadingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.ShortenURLMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShortenURLBitlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShortenURLJMpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShortenURLIsGdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShortenURLUxNuMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShortenURLPTlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewCachingDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckUpdateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.ShowVersionInformationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveCommentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.MainTab = new System.Windows.Forms.TabControl();
            this.LivetubeCommentsTab = new System.Windows.Forms.TabPage();
            this.LivetubeCommentsList = new System.Windows.Forms.ListView();
            this.NumberColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.UserThumbnailColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.TextColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.NameColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.PostDateColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.IDColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.HostColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.LivetubeCommentsListViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyCommentContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyCommentTextContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyCommentURLContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MarkCommentAsNGContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkCommentAsNotNGContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowHostContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.LiveAuthorContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLiveAuthorsPageContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLiveAuthorWikiContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.SelectAllContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshConnectionContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BBSTab = new System.Windows.Forms.TabPage();
            this.BBSCommentsList = new System.Windows.Forms.ListView();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.PostCommentErrorLabel = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.PostCommentButton = new System.Windows.Forms.Button();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.CommentTextBoxContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.切り取りTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.コピーCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.貼り付けPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.削除DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.すべて選択AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            this.LiveStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.ProcessingText = new System.Windows.Forms.ToolStripStatusLabel();
            this.MenuBar.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.MainTab.SuspendLayout();
            this.LivetubeCommentsTab.SuspendLayout();
            this.LivetubeCommentsListViewContextMenu.SuspendLayout();
            this.BBSTab.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.CommentTextBoxContextMenu.SuspendLayout();
            this.StatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuBar
            // 
            this.MenuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenu,
            this.EditMenu,
            this.ControlMenu,
            this.OtherFeaturesMenu,
            this.HelpMenu});
            this.MenuBar.Location = new System.Drawing.Point(0, 0);
            this.MenuBar.Name = "MenuBar";
            this.MenuBar.Padding = new System.Windows.Forms.Padding(7, 3, 0, 3);
            this.MenuBar.Size = new System.Drawing.Size(684, 28);
            this.MenuBar.TabIndex = 1;
            this.MenuBar.Text = "menuStrip1";
            // 
            // FileMenu
            // 
            this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SettingsMenuItem,
            this.toolStripSeparator1,
            this.OpenLiveMenuItem,
            this.CloseLiveMenuItem,
            this.PlayLiveMenuItem,
            this.toolStripSeparator3,
            this.ExitApplicationMenuItem});
            this.FileMenu.Name = "FileMenu";
            this.FileMenu.Size = new System.Drawing.Size(85, 22);
            this.FileMenu.Text = "ファイル(&F)";
            // 
            // SettingsMenuItem
            // 
            this.SettingsMenuItem.Name = "SettingsMenuItem";
            this.SettingsMenuItem.Size = new System.Drawing.Size(177, 22);
            this.SettingsMenuItem.Text = "設定(&C)...";
            this.SettingsMenuItem.Click += new System.EventHandler(this.SettingsMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(174, 6);
            // 
            // OpenLiveMenuItem
            // 
            this.OpenLiveMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenLiveFromURLMenu,
            this.OpenLiveFromStreamIDMenuItem,
            this.OpenLiveFromLiveListMenuItem,
            this.toolStripSeparator12,
            this.OpenBBSMenuItem});
            this.OpenLiveMenuItem.Name = "OpenLiveMenuItem";
            this.OpenLiveMenuItem.Size = new System.Drawing.Size(177, 22);
            this.OpenLiveMenuItem.Text = "開く(&O)";
            // 
            // OpenLiveFromURLMenu
            // 
            this.OpenLiveFromURLMenu.Name = "OpenLiveFromURLMenu";
            this.OpenLiveFromURLMenu.Size = new System.Drawing.Size(214, 22);
            this.OpenLiveFromURLMenu.Text = "URLから開く(&U)...";
            this.OpenLiveFromURLMenu.Click += new System.EventHandler(this.OpenLiveFromURLMenu_Click);
            // 
            // OpenLiveFromStreamIDMenuItem
            // 
            this.OpenLiveFromStreamIDMenuItem.Name = "OpenLiveFromStreamIDMenuItem";
            this.OpenLiveFromStreamIDMenuItem.Size = new System.Drawing.Size(214, 22);
            this.OpenLiveFromStreamIDMenuItem.Text = "StreamIDから開く(&S)...";
            this.OpenLiveFromStreamIDMenuItem.Click += new System.EventHandler(this.OpenLiveFromStreamIDMenuItem_Click);
            // 
            // OpenLiveFromLiveListMenuItem
            // 
            this.OpenLiveFromLiveListMenuItem.Name = "OpenLiveFromLiveListMenuItem";
            this.OpenLiveFromLiveListMenuItem.Size = new System.Drawing.Size(214, 22);
            this.OpenLiveFromLiveListMenuItem.Text = "番組表から開く(&L)...";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(211, 6);
            // 
            // OpenBBSMenuItem
            // 
            this.OpenBBSMenuItem.Name = "OpenBBSMenuItem";
            this.OpenBBSMenuItem.Size = new System.Drawing.Size(214, 22);
            this.OpenBBSMenuItem.Text = "したらば掲示板を開く(&S)";
            // 
            // CloseLiveMenuItem
            // 
            this.CloseLiveMenuItem.Enabled = false;
            this.CloseLiveMenuItem.Name = "CloseLiveMenuItem";
            this.CloseLiveMenuItem.Size = new System.Drawing.Size(177, 22);
            this.CloseLiveMenuItem.Text = "閉じる(&C)";
            this.CloseLiveMenuItem.Click += new System.EventHandler(this.CloseLiveMenuItem_Click);
            // 
            // PlayLiveMenuItem
            // 
            this.PlayLiveMenuItem.Enabled = false;
            this.PlayLiveMenuItem.Name = "PlayLiveMenuItem";
            this.PlayLiveMenuItem.Size = new System.Drawing.Size(177, 22);
            this.PlayLiveMenuItem.Text = "ブラウザで再生(&P)";
            this.PlayLiveMenuItem.Click += new System.EventHandler(this.PlayLiveMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(174, 6);
            // 
            // ExitApplicationMenuItem
            // 
            this.ExitApplicationMenuItem.Name = "ExitApplicationMenuItem";
            this.ExitApplicationMenuItem.Size = new System.Drawing.Size(177, 22);
            this.ExitApplicationMenuItem.Text = "終了(&X)";
            this.ExitApplicationMenuItem.Click += new System.EventHandler(this.ExitApplicationMenuItem_Click);
            // 
            // EditMenu
            // 
            this.EditMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyCommentMenuItem,
            this.CopyCommentTextMenuItem,
            this.CopyCommentURLMenuItem,
            this.toolStripSeparator5,
            this.FindMenuItem,
            this.FindNextMenuitem,
            this.FindPreviousMenuItem});
            this.EditMenu.Name = "EditMenu";
            this.EditMenu.Size = new System.Drawing.Size(61, 22);
            this.EditMenu.Text = "編集(&E)";
            // 
            // CopyCommentMenuItem
            // 
            this.CopyCommentMenuItem.Enabled = false;
            this.CopyCommentMenuItem.Name = "CopyCommentMenuItem";
            this.CopyCommentMenuItem.Size = new System.Drawing.Size(347, 22);
            this.CopyCommentMenuItem.Text = "選択中のコメント全体をコピー(&C)";
            this.CopyCommentMenuItem.Click += new System.EventHandler(this.CopyCommentMenuItem_Click);
            // 
            // CopyCommentTextMenuItem
            // 
            this.CopyCommentTextMenuItem.Enabled = false;
            this.CopyCommentTextMenuItem.Name = "CopyCommentTextMenuItem";
            this.CopyCommentTextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.CopyCommentTextMenuItem.Text = "選択中のコメントの本文をコピー(&T)";
            this.CopyCommentTextMenuItem.Click += new System.EventHandler(this.CopyCommentTextMenuItem_Click);
            // 
            // CopyCommentURLMenuItem
            // 
            this.CopyCommentURLMenuItem.Enabled = false;
            this.CopyCommentURLMenuItem.Name = "CopyCommentURLMenuItem";
            this.CopyCommentURLMenuItem.Size = new System.Drawing.Size(347, 22);
            this.CopyCommentURLMenuItem.Text = "選択中のコメントに含まれるURLを全てコピー(&U)";
            this.CopyCommentURLMenuItem.Click += new System.EventHandler(this.CopyCommentURLMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(344, 6);
            // 
            // FindMenuItem
            // 
            this.FindMenuItem.Enabled = false;
            this.FindMenuItem.Name = "FindMenuItem";
            this.FindMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.FindMenuItem.Size = new System.Drawing.Size(347, 22);
            this.FindMenuItem.Text = "検索(&F)...";
            this.FindMenuItem.Click += new System.EventHandler(this.FindMenuItem_Click);
            // 
            // FindNextMenuitem
            // 
            this.FindNextMenuitem.Enabled = false;
            this.FindNextMenuitem.Name = "FindNextMenuitem";
            this.FindNextMenuitem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.FindNextMenuitem.Size = new System.Drawing.Size(347, 22);
            this.FindNextMenuitem.Text = "次を検索(&N)";
            this.FindNextMenuitem.Click += new System.EventHandler(this.FindNextMenuitem_Click);
            // 
            // FindPreviousMenuItem
            // 
            this.FindPreviousMenuItem.Enabled = false;
            this.FindPreviousMenuItem.Name = "FindPreviousMenuItem";
            this.FindPreviousMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F3)));
            this.FindPreviousMenuItem.Size = new System.Drawing.Size(347, 22);
            this.FindPreviousMenuItem.Text = "前を検索(&P)";
            this.FindPreviousMenuItem.Click += new System.EventHandler(this.FindPreviousMenuItem_Click);
            // 
            // ControlMenu
            // 
            this.ControlMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MarkCommentAsNGMenuItem,
            this.MarkCommentAsNotNGMenuItem,
            this.ShowHostMenuItem,
            this.toolStripSeparator6,
            this.LiveAuthorMenuItem,
            this.toolStripSeparator8,
            this.SelectAllMenuItem,
            this.RefreshConnectionMenuItem});
            this.ControlMenu.Name = "ControlMenu";
            this.ControlMenu.Size = new System.Drawing.Size(63, 22);
            this.ControlMenu.Text = "操作(&O)";
            // 
            // MarkCommentAsNGMenuItem
            // 
            this.MarkCommentAsNGMenuItem.Enabled = false;
            this.MarkCommentAsNGMenuItem.Name = "MarkCommentAsNGMenuItem";
            this.MarkCommentAsNGMenuItem.Size = new System.Drawing.Size(281, 22);
            this.MarkCommentAsNGMenuItem.Text = "NGコメントとしてマーク(&M)";
            this.MarkCommentAsNGMenuItem.Click += new System.EventHandler(this.MarkCommentAsNGMenuItem_Click);
            // 
            // MarkCommentAsNotNGMenuItem
            // 
            this.MarkCommentAsNotNGMenuItem.Enabled = false;
            this.MarkCommentAsNotNGMenuItem.Name = "MarkCommentAsNotNGMenuItem";
            this.MarkCommentAsNotNGMenuItem.Size = new System.Drawing.Size(281, 22);
            this.MarkCommentAsNotNGMenuItem.Text = "NGコメントではないとしてマーク(&N)";
            this.MarkCommentAsNotNGMenuItem.Click += new System.EventHandler(this.MarkCommentAsNotNGMenuItem_Click);
            // 
            // ShowHostMenuItem
            // 
            this.ShowHostMenuItem.Enabled = false;
            this.ShowHostMenuItem.Name = "ShowHostMenuItem";
            this.ShowHostMenuItem.Size = new System.Drawing.Size(281, 22);
            this.ShowHostMenuItem.Text = "書き込み元を表示(&H)...";
            this.ShowHostMenuItem.Click += new System.EventHandler(this.ShowHostMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(278, 6);
            // 
            // LiveAuthorMenuItem
            // 
            this.LiveAuthorMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenLiveAuthorsPageMenuItem,
            this.OpenLiveAuthorWikiMenuItem});
            this.LiveAuthorMenuItem.Enabled = false;
            this.LiveAuthorMenuItem.Name = "LiveAuthorMenuItem";
            this.LiveAuthorMenuItem.Size = new System.Drawing.Size(281, 22);
            this.LiveAuthorMenuItem.Text = "配信者(&A)";
            // 
            // OpenLiveAuthorsPageMenuItem
            // 
            this.OpenLiveAuthorsPageMenuItem.Name = "OpenLiveAuthorsPageMenuItem";
            this.OpenLiveAuthorsPageMenuItem.Size = new System.Drawing.Size(211, 22);
            this.OpenLiveAuthorsPageMenuItem.Text = "配信者ページを開く(&I)...";
            this.OpenLiveAuthorsPageMenuItem.Click += new System.EventHandler(this.OpenLiveAuthorsPageMenuItem_Click);
            // 
            // OpenLiveAuthorWikiMenuItem
            // 
            this.OpenLiveAuthorWikiMenuItem.Name = "OpenLiveAuthorWikiMenuItem";
            this.OpenLiveAuthorWikiMenuItem.Size = new System.Drawing.Size(211, 22);
            this.OpenLiveAuthorWikiMenuItem.Text = "配信者Wikiを開く(&W)...";
            this.OpenLiveAuthorWikiMenuItem.Click += new System.EventHandler(this.OpenLiveAuthorWikiMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(278, 6);
            // 
            // SelectAllMenuItem
            // 
            this.SelectAllMenuItem.Enabled = false;
            this.SelectAllMenuItem.Name = "SelectAllMenuItem";
            this.SelectAllMenuItem.Size = new System.Drawing.Size(281, 22);
            this.SelectAllMenuItem.Text = "全て選択(&A)";
            this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // RefreshConnectionMenuItem
            // 
            this.RefreshConnectionMenuItem.Enabled = false;
            this.RefreshConnectionMenuItem.Name = "RefreshConnectionMenuItem";
            this.RefreshConnectionMenuItem.Size = new System.Drawing.Size(281, 22);
            this.RefreshConnectionMenuItem.Text = "コネクションの更新(&R)";
            this.RefreshConnectionMenuItem.Click += new System.EventHandler(this.RefreshConnectionMenuItem_Click);
            // 
            // OtherFeaturesMenu
            // 
            this.OtherFeaturesMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UseCommandsMenuItem,
            this.UseReadingMenuItem,
            this.UseSoundEffectMenuItem,
            this.UseFilteringMenuItem,
            this.toolStripSeparator10,
            this.ReadingMenuItem,
            this.toolStripSeparator13,
            this.ShortenURLMenuItem});
            this.OtherFeaturesMenu.Name = "OtherFeaturesMenu";
            this.OtherFeaturesMenu.Size = new System.Drawing.Size(98, 22);
            this.OtherFeaturesMenu.Text = "その他機能(&C)";
            // 
            // UseCommandsMenuItem
            // 
            this.UseCommandsMenuItem.CheckOnClick = true;
            this.UseCommandsMenuItem.Name = "UseCommandsMenuItem";
            this.UseCommandsMenuItem.Size = new System.Drawing.Size(226, 22);
            this.UseCommandsMenuItem.Text = "コマンド機能を有効化(&C)";
            this.UseCommandsMenuItem.CheckedChanged += new System.EventHandler(this.UseCommandsMenuItem_CheckedChanged);
            // 
            // UseReadingMenuItem
            // 
            this.UseReadingMenuItem.CheckOnClick = true;
            this.UseReadingMenuItem.Name = "UseReadingMenuItem";
            this.UseReadingMenuItem.Size = new System.Drawing.Size(226, 22);
            this.UseReadingMenuItem.Text = "朗読機能を有効化(&S)";
            this.UseReadingMenuItem.Click += new System.EventHandler(this.UseReadingMenuItem_Click);
            // 
            // UseSoundEffectMenuItem
            // 
            this.UseSoundEffectMenuItem.CheckOnClick = true;
            this.UseSoundEffectMenuItem.Name = "UseSoundEffectMenuItem";
            this.UseSoundEffectMenuItem.Size = new System.Drawing.Size(226, 22);
            this.UseSoundEffectMenuItem.Text = "効果音機能を有効化(&E)";
            this.UseSoundEffectMenuItem.CheckedChanged += new System.EventHandler(this.UseSoundEffectMenuItem_CheckedChanged);
            // 
            // UseFilteringMenuItem
            // 
            this.UseFilteringMenuItem.CheckOnClick = true;
            this.UseFilteringMenuItem.Name = "UseFilteringMenuItem";
            this.UseFilteringMenuItem.Size = new System.Drawing.Size(226, 22);
            this.UseFilteringMenuItem.Text = "NGワード機能を有効化(&F)";
            this.UseFilteringMenuItem.CheckedChanged += new System.EventHandler(this.UseFilteringMenuItem_CheckedChanged);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(223, 6);
            // 
            // ReadingMenuItem
            // 
            this.ReadingMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StartReadingMenuItem,
            this.StopReadingMenuItem,
            this.SuspendReadingMenuItem,
            this.RestartReadingMenuItem});
            this.ReadingMenuItem.Name = "ReadingMenuItem";
            this.ReadingMenuItem.Size = new System.Drawing.Size(226, 22);
            this.ReadingMenuItem.Text = "朗読支援(&R)";
            // 
            // StartReadingMenuItem
            // 
            this.StartReadingMenuItem.Enabled = false;
            this.StartReadingMenuItem.Name = "StartReadingMenuItem";
            this.StartReadingMenuItem.Size = new System.Drawing.Size(142, 22);
            this.StartReadingMenuItem.Text = "開始(&O)";
            this.StartReadingMenuItem.Click += new System.EventHandler(this.StartReadingMenuItem_Click);
            // 
            // StopReadingMenuItem
            // 
            this.StopReadingMenuItem.Enabled = false;
            this.StopReadingMenuItem.Name = "StopReadingMenuItem";
            this.StopReadingMenuItem.Size = new System.Drawing.Size(142, 22);
            this.StopReadingMenuItem.Text = "停止(&C)";
            this.StopReadingMenuItem.Click += new System.EventHandler(this.StopReadingMenuItem_Click);
            // 
            // SuspendReadingMenuItem
            // 
            this.SuspendReadingMenuItem.Enabled = false;
            this.SuspendReadingMenuItem.Name = "SuspendReadingMenuItem";
            this.SuspendReadingMenuItem.Size = new System.Drawing.Size(142, 22);
            this.SuspendReadingMenuItem.Text = "一時停止(&S)";
            this.SuspendReadingMenuItem.Click += new System.EventHandler(this.SuspendReadingMenuItem_Click);
            // 
            // RestartReadingMenuItem
            // 
            this.RestartReadingMenuItem.Enabled = false;
            this.RestartReadingMenuItem.Name = "RestartReadingMenuItem";
            this.RestartReadingMenuItem.Size = new System.Drawing.Size(142, 22);
            this.RestartReadingMenuItem.Text = "再開(&R)";
            this.RestartReadingMenuItem.Click += new System.EventHandler(this.RestartReadingMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(223, 6);
            // 
            // ShortenURLMenuItem
            // 
            this.ShortenURLMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShortenURLBitlyMenuItem,
            this.ShortenURLJMpMenuItem,
            this.ShortenURLIsGdMenuItem,
            this.ShortenURLUxNuMenuItem,
            this.ShortenURLPTlMenuItem});
            this.ShortenURLMenuItem.Name = "ShortenURLMenuItem";
            this.ShortenURLMenuItem.Size = new System.Drawing.Size(226, 22);
            this.ShortenURLMenuItem.Text = "コメント欄のURLの短縮(&S)";
            // 
            // ShortenURLBitlyMenuItem
            // 
            this.ShortenURLBitlyMenuItem.Name = "ShortenURLBitlyMenuItem";
            this.ShortenURLBitlyMenuItem.Size = new System.Drawing.Size(108, 22);
            this.ShortenURLBitlyMenuItem.Text = "bit.ly";
            this.ShortenURLBitlyMenuItem.Click += new System.EventHandler(this.ShortenURLBitlyMenuItem_Click);
            // 
            // ShortenURLJMpMenuItem
            // 
            this.ShortenURLJMpMenuItem.Name = "ShortenURLJMpMenuItem";
            this.ShortenURLJMpMenuItem.Size = new System.Drawing.Size(108, 22);
            this.ShortenURLJMpMenuItem.Text = "j.mp";
            this.ShortenURLJMpMenuItem.Click += new System.EventHandler(this.ShortenURLJMpMenuItem_Click);
            // 
            // ShortenURLIsGdMenuItem
            // 
            this.ShortenURLIsGdMenuItem.Name = "ShortenURLIsGdMenuItem";
            this.ShortenURLIsGdMenuItem.Size = new System.Drawing.Size(108, 22);
            this.ShortenURLIsGdMenuItem.Text = "is.gd";
            this.ShortenURLIsGdMenuItem.Click += new System.EventHandler(this.ShortenURLIsGdMenuItem_Click);
            // 
            // ShortenURLUxNuMenuItem
            // 
            this.ShortenURLUxNuMenuItem.Name = "ShortenURLUxNuMenuItem";
            this.ShortenURLUxNuMenuItem.Size = new System.Drawing.Size(108, 22);
            this.ShortenURLUxNuMenuItem.Text = "ux.nu";
            this.ShortenURLUxNuMenuItem.Click += new System.EventHandler(this.ShortenURLUxNuMenuItem_Click);
            // 
            // ShortenURLPTlMenuItem
            // 
            this.ShortenURLPTlMenuItem.Name = "ShortenURLPTlMenuItem";
            this.ShortenURLPTlMenuItem.Size = new System.Drawing.Size(108, 22);
            this.ShortenURLPTlMenuItem.Text = "p.tl";
            this.ShortenURLPTlMenuItem.Click += new System.EventHandler(this.ShortenURLPTlMenuItem_Click);
            // 
            // HelpMenu
            // 
            this.HelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ViewCachingDataMenuItem,
            this.CheckUpdateMenuItem,
            this.toolStripSeparator11,
            this.ShowVersionInformationMenuItem});
            this.HelpMenu.Name = "HelpMenu";
            this.HelpMenu.Size = new System.Drawing.Size(75, 22);
            this.HelpMenu.Text = "ヘルプ(&H)";
            // 
            // ViewCachingDataMenuItem
            // 
            this.ViewCachingDataMenuItem.Name = "ViewCachingDataMenuItem";
            this.ViewCachingDataMenuItem.Size = new System.Drawing.Size(214, 22);
            this.ViewCachingDataMenuItem.Text = "キャッシュ(&C)";
            this.ViewCachingDataMenuItem.Click += new System.EventHandler(this.ViewCachingDataMenuItem_Click);
            // 
            // CheckUpdateMenuItem
            // 
            this.CheckUpdateMenuItem.Name = "CheckUpdateMenuItem";
            this.CheckUpdateMenuItem.Size = new System.Drawing.Size(214, 22);
            this.CheckUpdateMenuItem.Text = "アップデートの確認(&U)";
            this.CheckUpdateMenuItem.Click += new System.EventHandler(this.CheckUpdateMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(211, 6);
            // 
            // ShowVersionInformationMenuItem
            // 
            this.ShowVersionInformationMenuItem.Name = "ShowVersionInformationMenuItem";
            this.ShowVersionInformationMenuItem.Size = new System.Drawing.Size(214, 22);
            this.ShowVersionInformationMenuItem.Text = "IronLiveTubeについて(&I)";
            this.ShowVersionInformationMenuItem.Click += new System.EventHandler(this.ShowVersionInformationMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(187, 6);
            // 
            // SaveCommentsMenuItem
            // 
            this.SaveCommentsMenuItem.Name = "SaveCommentsMenuItem";
            this.SaveCommentsMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SaveCommentsMenuItem.Text = "コメントを保存(&S)...";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.Controls.Add(this.webBrowser1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 28);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(684, 409);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(687, 4);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(23, 30);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(23, 401);
            this.webBrowser1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 4);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.MainTab);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel2);
            this.splitContainer1.Panel2.Enabled = false;
            this.splitContainer1.Size = new System.Drawing.Size(678, 401);
            this.splitContainer1.SplitterDistance = 324;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.splitContainer1_SplitterMoving);
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // MainTab
            // 
            this.MainTab.Controls.Add(this.LivetubeCommentsTab);
            this.MainTab.Controls.Add(this.BBSTab);
            this.MainTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTab.Location = new System.Drawing.Point(0, 0);
            this.MainTab.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MainTab.Name = "MainTab";
            this.MainTab.SelectedIndex = 0;
            this.MainTab.Size = new System.Drawing.Size(678, 324);
            this.MainTab.TabIndex = 0;
            // 
            // LivetubeCommentsTab
            // 
            this.LivetubeCommentsTab.Controls.Add(this.LivetubeCommentsList);
            this.LivetubeCommentsTab.Location = new System.Drawing.Point(4, 27);
            this.LivetubeCommentsTab.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.LivetubeCommentsTab.Name = "LivetubeCommentsTab";
            this.LivetubeCommentsTab.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.LivetubeCommentsTab.Size = new System.Drawing.Size(670, 293);
            this.LivetubeCommentsTab.TabIndex = 0;
            this.LivetubeCommentsTab.Text = "Livetube";
            this.LivetubeCommentsTab.UseVisualStyleBackColor = true;
            // 
            // LivetubeCommentsList
            // 
            this.LivetubeCommentsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NumberColumn,
            this.UserThumbnailColumn,
            this.TextColumn,
            this.NameColumn,
            this.PostDateColumn,
            this.IDColumn,
            this.HostColumn});
            this.LivetubeCommentsList.ContextMenuStrip = this.LivetubeCommentsListViewContextMenu;
            this.LivetubeCommentsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LivetubeCommentsList.FullRowSelect = true;
            this.LivetubeCommentsList.GridLines = true;
            this.LivetubeCommentsList.Location = new System.Drawing.Point(3, 4);
            this.LivetubeCommentsList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.LivetubeCommentsList.Name = "LivetubeCommentsList";
            this.LivetubeCommentsList.Size = new System.Drawing.Size(664, 285);
            this.LivetubeCommentsList.TabIndex = 0;
            this.LivetubeCommentsList.UseCompatibleStateImageBehavior = false;
            this.LivetubeCommentsList.View = System.Windows.Forms.View.Details;
            this.LivetubeCommentsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LivetubeCommentsList_ColumnClick);
            this.LivetubeCommentsList.SelectedIndexChanged += new System.EventHandler(this.LivetubeCommentsList_SelectedIndexChanged);
            // 
            // NumberColumn
            // 
            this.NumberColumn.Text = "番号";
            this.NumberColumn.Width = 40;
            // 
            // UserThumbnailColumn
            // 
            this.UserThumbnailColumn.Text = "";
            this.UserThumbnailColumn.Width = 32;
            // 
            // TextColumn
            // 
            this.TextColumn.Text = "投稿";
            this.TextColumn.Width = 350;
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "名前";
            this.NameColumn.Width = 90;
            // 
            // PostDateColumn
            // 
            this.PostDateColumn.Text = "日時";
            this.PostDateColumn.Width = 140;
            // 
            // IDColumn
            // 
            this.IDColumn.Text = "ID";
            this.IDColumn.Width = 80;
            // 
            // HostColumn
            // 
            this.HostColumn.Text = "書き込み元";
            this.HostColumn.Width = 80;
            // 
            // LivetubeCommentsListViewContextMenu
            // 
            this.LivetubeCommentsListViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyCommentContextMenuItem,
            this.CopyCommentTextContextMenuItem,
            this.CopyCommentURLContextMenuItem,
            this.toolStripSeparator2,
            this.MarkCommentAsNGContextMenuItem,
            this.MarkCommentAsNotNGContextMenuItem,
            this.ShowHostContextMenuItem,
            this.toolStripSeparator7,
            this.LiveAuthorContextMenuItem,
            this.toolStripSeparator9,
            this.SelectAllContextMenuItem,
            this.RefreshConnectionContextMenuItem});
            this.LivetubeCommentsListViewContextMenu.Name = "LivetubeCommentsListViewContextMenu";
            this.LivetubeCommentsListViewContextMenu.Size = new System.Drawing.Size(348, 220);
            // 
            // CopyCommentContextMenuItem
            // 
            this.CopyCommentContextMenuItem.Enabled = false;
            this.CopyCommentContextMenuItem.Name = "CopyCommentContextMenuItem";
            this.CopyCommentContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.CopyCommentContextMenuItem.Text = "選択中のコメント全体をコピー(&C)";
            this.CopyCommentContextMenuItem.Click += new System.EventHandler(this.CopyCommentContextMenuItem_Click);
            // 
            // CopyCommentTextContextMenuItem
            // 
            this.CopyCommentTextContextMenuItem.Enabled = false;
            this.CopyCommentTextContextMenuItem.Name = "CopyCommentTextContextMenuItem";
            this.CopyCommentTextContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.CopyCommentTextContextMenuItem.Text = "選択中のコメントの本文をコピー(&T)";
            this.CopyCommentTextContextMenuItem.Click += new System.EventHandler(this.CopyCommentTextContextMenuItem_Click);
            // 
            // CopyCommentURLContextMenuItem
            // 
            this.CopyCommentURLContextMenuItem.Enabled = false;
            this.CopyCommentURLContextMenuItem.Name = "CopyCommentURLContextMenuItem";
            this.CopyCommentURLContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.CopyCommentURLContextMenuItem.Text = "選択中のコメントに含まれるURLを全てコピー(&U)";
            this.CopyCommentURLContextMenuItem.Click += new System.EventHandler(this.CopyCommentURLContextMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(344, 6);
            // 
            // MarkCommentAsNGContextMenuItem
            // 
            this.MarkCommentAsNGContextMenuItem.Enabled = false;
            this.MarkCommentAsNGContextMenuItem.Name = "MarkCommentAsNGContextMenuItem";
            this.MarkCommentAsNGContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.MarkCommentAsNGContextMenuItem.Text = "NGコメントとしてマーク(&M)";
            this.MarkCommentAsNGContextMenuItem.Click += new System.EventHandler(this.MarkCommentAsNGContextMenuItem_Click);
            // 
            // MarkCommentAsNotNGContextMenuItem
            // 
            this.MarkCommentAsNotNGContextMenuItem.Enabled = false;
            this.MarkCommentAsNotNGContextMenuItem.Name = "MarkCommentAsNotNGContextMenuItem";
            this.MarkCommentAsNotNGContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.MarkCommentAsNotNGContextMenuItem.Text = "NGコメントではないとしてマーク(&N)";
            this.MarkCommentAsNotNGContextMenuItem.Click += new System.EventHandler(this.MarkCommentAsNotNGContextMenuItem_Click);
            // 
            // ShowHostContextMenuItem
            // 
            this.ShowHostContextMenuItem.Enabled = false;
            this.ShowHostContextMenuItem.Name = "ShowHostContextMenuItem";
            this.ShowHostContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.ShowHostContextMenuItem.Text = "書き込み元を表示(&H)...";
            this.ShowHostContextMenuItem.Click += new System.EventHandler(this.ShowHostContextMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(344, 6);
            // 
            // LiveAuthorContextMenuItem
            // 
            this.LiveAuthorContextMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenLiveAuthorsPageContextMenuItem,
            this.OpenLiveAuthorWikiContextMenuItem});
            this.LiveAuthorContextMenuItem.Enabled = false;
            this.LiveAuthorContextMenuItem.Name = "LiveAuthorContextMenuItem";
            this.LiveAuthorContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.LiveAuthorContextMenuItem.Text = "配信者(&A)";
            // 
            // OpenLiveAuthorsPageContextMenuItem
            // 
            this.OpenLiveAuthorsPageContextMenuItem.Name = "OpenLiveAuthorsPageContextMenuItem";
            this.OpenLiveAuthorsPageContextMenuItem.Size = new System.Drawing.Size(211, 22);
            this.OpenLiveAuthorsPageContextMenuItem.Text = "配信者ページを開く(&I)...";
            this.OpenLiveAuthorsPageContextMenuItem.Click += new System.EventHandler(this.OpenLiveAuthorsPageContextMenuItem_Click);
            // 
            // OpenLiveAuthorWikiContextMenuItem
            // 
            this.OpenLiveAuthorWikiContextMenuItem.Name = "OpenLiveAuthorWikiContextMenuItem";
            this.OpenLiveAuthorWikiContextMenuItem.Size = new System.Drawing.Size(211, 22);
            this.OpenLiveAuthorWikiContextMenuItem.Text = "配信者Wikiを開く(&W)...";
            this.OpenLiveAuthorWikiContextMenuItem.Click += new System.EventHandler(this.OpenLiveAuthorWikiContextMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(344, 6);
            // 
            // SelectAllContextMenuItem
            // 
            this.SelectAllContextMenuItem.Enabled = false;
            this.SelectAllContextMenuItem.Name = "SelectAllContextMenuItem";
            this.SelectAllContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.SelectAllContextMenuItem.Text = "全て選択(&A)";
            this.SelectAllContextMenuItem.Click += new System.EventHandler(this.SelectAllContextMenuItem_Click);
            // 
            // RefreshConnectionContextMenuItem
            // 
            this.RefreshConnectionContextMenuItem.Enabled = false;
            this.RefreshConnectionContextMenuItem.Name = "RefreshConnectionContextMenuItem";
            this.RefreshConnectionContextMenuItem.Size = new System.Drawing.Size(347, 22);
            this.RefreshConnectionContextMenuItem.Text = "コネクションの更新(&R)";
            this.RefreshConnectionContextMenuItem.Click += new System.EventHandler(this.RefreshConnectionContextMenuItem_Click);
            // 
            // BBSTab
            // 
            this.BBSTab.Controls.Add(this.BBSCommentsList);
            this.BBSTab.Location = new System.Drawing.Point(4, 22);
            this.BBSTab.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.BBSTab.Name = "BBSTab";
            this.BBSTab.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.BBSTab.Size = new System.Drawing.Size(670, 298);
            this.BBSTab.TabIndex = 2;
            this.BBSTab.Text = "したらば";
            this.BBSTab.UseVisualStyleBackColor = true;
            // 
            // BBSCommentsList
            // 
            this.BBSCommentsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BBSCommentsList.Location = new System.Drawing.Point(3, 4);
            this.BBSCommentsList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.BBSCommentsList.Name = "BBSCommentsList";
            this.BBSCommentsList.Size = new System.Drawing.Size(664, 290);
            this.BBSCommentsList.TabIndex = 0;
            this.BBSCommentsList.UseCompatibleStateImageBehavior = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.CommentTextBox, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(678, 71);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.PostCommentErrorLabel);
            this.panel1.Controls.Add(this.NameTextBox);
            this.panel1.Controls.Add(this.PostCommentButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(678, 30);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(1, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 18);
            this.label1.TabIndex = 2;
            this.label1.Text = "名前:";
            // 
            // PostCommentErrorLabel
            // 
            this.PostCommentErrorLabel.AutoSize = true;
            this.PostCommentErrorLabel.ForeColor = System.Drawing.Color.Red;
            this.PostCommentErrorLabel.Image = ((System.Drawing.Image)(resources.GetObject("PostCommentErrorLabel.Image")));
            this.PostCommentErrorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PostCommentErrorLabel.Location = new System.Drawing.Point(351, 4);
            this.PostCommentErrorLabel.Name = "PostCommentErrorLabel";
            this.PostCommentErrorLabel.Size = new System.Drawing.Size(156, 18);
            this.PostCommentErrorLabel.TabIndex = 5;
            this.PostCommentErrorLabel.Text = "    本文を入力してください";
            this.PostCommentErrorLabel.Visible = false;
            // 
            // NameTextBox
            // 
            this.NameTextBox.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.NameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.NameTextBox.Location = new System.Drawing.Point(52, 1);
            this.NameTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new System.Drawing.Size(200, 25);
            this.NameTextBox.TabIndex = 1;
            this.NameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
            // 
            // PostCommentButton
            // 
            this.PostCommentButton.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PostCommentButton.Location = new System.Drawing.Point(258, 1);
            this.PostCommentButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.PostCommentButton.Name = "PostCommentButton";
            this.PostCommentButton.Size = new System.Drawing.Size(87, 26);
            this.PostCommentButton.TabIndex = 3;
            this.PostCommentButton.Text = "書きこむ";
            this.PostCommentButton.UseVisualStyleBackColor = true;
            this.PostCommentButton.Click += new System.EventHandler(this.PostCommentButton_Click);
            // 
            // CommentTextBox
            // 
            this.CommentTextBox.ContextMenuStrip = this.CommentTextBoxContextMenu;
            this.CommentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CommentTextBox.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CommentTextBox.Location = new System.Drawing.Point(0, 30);
            this.CommentTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.CommentTextBox.MinimumSize = new System.Drawing.Size(4, 25);
            this.CommentTextBox.Multiline = true;
            this.CommentTextBox.Name = "CommentTextBox";
            this.CommentTextBox.Size = new System.Drawing.Size(678, 41);
            this.CommentTextBox.TabIndex = 0;
            this.CommentTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CommentTextBox_KeyDown);
            // 
            // CommentTextBoxContextMenu
            // 
            this.CommentTextBoxContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.切り取りTToolStripMenuItem,
            this.コピーCToolStripMenuItem,
            this.貼り付けPToolStripMenuItem,
            this.削除DToolStripMenuItem,
            this.toolStripSeparator14,
            this.すべて選択AToolStripMenuItem,
            this.toolStripMenuItem1});
            this.CommentTextBoxContextMenu.Name = "CommentTextBoxContextMenu";
            this.CommentTextBoxContextMenu.Size = new System.Drawing.Size(227, 142);
            // 
            // 切り取りTToolStripMenuItem
            // 
            this.切り取りTToolStripMenuItem.Name = "切り取りTToolStripMenuItem";
            this.切り取りTToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.切り取りTToolStripMenuItem.Text = "切り取り(&T)";
            // 
            // コピーCToolStripMenuItem
            // 
            this.コピーCToolStripMenuItem.Name = "コピーCToolStripMenuItem";
            this.コピーCToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.コピーCToolStripMenuItem.Text = "コピー(&C)";
            // 
            // 貼り付けPToolStripMenuItem
            // 
            this.貼り付けPToolStripMenuItem.Name = "貼り付けPToolStripMenuItem";
            this.貼り付けPToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.貼り付けPToolStripMenuItem.Text = "貼り付け(&P)";
            // 
            // 削除DToolStripMenuItem
            // 
            this.削除DToolStripMenuItem.Name = "削除DToolStripMenuItem";
            this.削除DToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.削除DToolStripMenuItem.Text = "削除(&D)";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(223, 6);
            // 
            // すべて選択AToolStripMenuItem
            // 
            this.すべて選択AToolStripMenuItem.Name = "すべて選択AToolStripMenuItem";
            this.すべて選択AToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.すべて選択AToolStripMenuItem.Text = "すべて選択(&A)";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(226, 22);
            this.toolStripMenuItem1.Text = "コメント欄のURLの短縮(&S)";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(108, 22);
            this.toolStripMenuItem2.Text = "bit.ly";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(108, 22);
            this.toolStripMenuItem3.Text = "j.mp";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(108, 22);
            this.toolStripMenuItem4.Text = "is.gd";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(108, 22);
            this.toolStripMenuItem5.Text = "ux.nu";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(108, 22);
            this.toolStripMenuItem6.Text = "p.tl";
            // 
            // StatusBar
            // 
            this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LiveStatusText,
            this.ProcessingText});
            this.StatusBar.Location = new System.Drawing.Point(0, 440);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(684, 23);
            this.StatusBar.TabIndex = 3;
            this.StatusBar.Text = "statusStrip1";
            // 
            // LiveStatusText
            // 
            this.LiveStatusText.Name = "LiveStatusText";
            this.LiveStatusText.Size = new System.Drawing.Size(342, 18);
            this.LiveStatusText.Text = "[視/見]?/? [流速(Livetube)]?コメ/h [流速(したらば)]?コメ/h";
            // 
            // ProcessingText
            // 
            this.ProcessingText.Name = "ProcessingText";
            this.ProcessingText.Size = new System.Drawing.Size(28, 18);
            this.ProcessingText.Text = "     ";
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 463);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.MenuBar);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuBar;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MainWindow";
            this.Text = "IronLivetube";
            this.MenuBar.ResumeLayout(false);
            this.MenuBar.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.MainTab.ResumeLayout(false);
            this.LivetubeCommentsTab.ResumeLayout(false);
            this.LivetubeCommentsListViewContextMenu.ResumeLayout(false);
            this.BBSTab.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.CommentTextBoxContextMenu.ResumeLayout(false);
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IContainer components = null;
        /// <summary>
        /// Holds viewer counts and the comment rate, set by OnInformationRefreshed and reset to
        /// placeholders by CloseLiveMenuItem_Click.
        /// </summary>
        private ToolStripStatusLabel LiveStatusText;
        private StatusStrip StatusBar;
        private System.Windows.Forms.ColumnHeader IDColumn;
        private System.Windows.Forms.ColumnHeader HostColumn;
        /// <summary>
        /// Hidden until SetPostCommentErrorText shows it; hidden again after five seconds if its
        /// text is unchanged.
        /// </summary>
        private Label PostCommentErrorLabel;
        /// <summary>
        /// Placed in the layout's second column, which has an absolute width of zero.
        /// </summary>
        private WebBrowser webBrowser1;
        private MenuStrip MenuBar;
        private ToolStripMenuItem FileMenu;
        private ToolStripMenuItem SettingsMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem OpenLiveMenuItem;
        private ToolStripMenuItem OpenLiveFromURLMenu;
        private ToolStripMenuItem OpenLiveFromLiveListMenuItem;
        private ToolStripMenuItem PlayLiveMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem SaveCommentsMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ExitApplicationMenuItem;
        private ToolStripMenuItem EditMenu;
        private ToolStripMenuItem CopyCommentMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem FindMenuItem;
        private ToolStripMenuItem FindNextMenuitem;
        private ToolStripMenuItem FindPreviousMenuItem;
        private ToolStripMenuItem ControlMenu;
        private ToolStripMenuItem OtherFeaturesMenu;
        private ToolStripMenuItem HelpMenu;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The top panel holds the comment tabs and the bottom panel the posting area; the splitter
        /// handlers manage Panel2MinSize.
        /// </summary>
        private SplitContainer splitContainer1;
        /// <summary>
        /// Styled bold and green whenever its text equals the saved user ID.
        /// </summary>
        private TextBox NameTextBox;
        /// <summary>
        /// Multiline comment input; Shift+Enter posts it, and the shortening handlers rewrite
        /// addresses in it.
        /// </summary>
        private TextBox CommentTextBox;
        private Button PostCommentButton;
        private Label label1;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem OpenBBSMenuItem;
        private ToolStripMenuItem MarkCommentAsNGMenuItem;
        private ToolStripMenuItem MarkCommentAsNotNGMenuItem;
        private ToolStripMenuItem ShowHostMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem LiveAuthorMenuItem;
        private ToolStripMenuItem OpenLiveAuthorsPageMenuItem;
        private ToolStripMenuItem OpenLiveAuthorWikiMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem SelectAllMenuItem;
        private ToolStripMenuItem RefreshConnectionMenuItem;
        private ToolStripMenuItem UseFilteringMenuItem;
        private ToolStripMenuItem UseCommandsMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem ReadingMenuItem;
        private ToolStripMenuItem StartReadingMenuItem;
        private ToolStripMenuItem StopReadingMenuItem;
        private ToolStripMenuItem SuspendReadingMenuItem;
        private ToolStripMenuItem RestartReadingMenuItem;
        private ToolStripMenuItem CheckUpdateMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem ShowVersionInformationMenuItem;
        private TabControl MainTab;
        private TabPage LivetubeCommentsTab;
        /// <summary>
        /// Columns are number, thumbnail, text, name, date, ID and host, and the handlers index
        /// subitems 0 to 6 by this order, so reordering the columns in the designer breaks them.
        /// </summary>
        private ListView LivetubeCommentsList;
        private System.Windows.Forms.ColumnHeader NumberColumn;
        private System.Windows.Forms.ColumnHeader UserThumbnailColumn;
        private System.Windows.Forms.ColumnHeader TextColumn;
        private System.Windows.Forms.ColumnHeader NameColumn;
        private System.Windows.Forms.ColumnHeader PostDateColumn;
        private TabPage BBSTab;
        private ListView BBSCommentsList;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem ShortenURLMenuItem;
        private ToolStripMenuItem ShortenURLBitlyMenuItem;
        private ToolStripMenuItem ShortenURLUxNuMenuItem;
        /// <summary>
        /// Shows transient status set through SetProcessingText, cleared after three seconds unless
        /// replaced.
        /// </summary>
        private ToolStripStatusLabel ProcessingText;
        private ToolStripMenuItem OpenLiveFromStreamIDMenuItem;
        private ToolStripMenuItem CloseLiveMenuItem;
        private ToolStripMenuItem CopyCommentTextMenuItem;
        private ToolStripMenuItem CopyCommentURLMenuItem;
        private ToolStripMenuItem ViewCachingDataMenuItem;
        private ToolStripMenuItem UseSoundEffectMenuItem;
        private ToolStripMenuItem ShortenURLJMpMenuItem;
        private ToolStripMenuItem ShortenURLIsGdMenuItem;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel1;
        private ToolStripMenuItem ShortenURLPTlMenuItem;
        private ContextMenuStrip LivetubeCommentsListViewContextMenu;
        private ToolStripMenuItem CopyCommentContextMenuItem;
        private ToolStripMenuItem CopyCommentTextContextMenuItem;
        private ToolStripMenuItem CopyCommentURLContextMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MarkCommentAsNGContextMenuItem;
        private ToolStripMenuItem MarkCommentAsNotNGContextMenuItem;
        private ToolStripMenuItem ShowHostContextMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem LiveAuthorContextMenuItem;
        private ToolStripMenuItem OpenLiveAuthorsPageContextMenuItem;
        private ToolStripMenuItem OpenLiveAuthorWikiContextMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem SelectAllContextMenuItem;
        private ToolStripMenuItem RefreshConnectionContextMenuItem;
        private ToolStripMenuItem UseReadingMenuItem;
        private ContextMenuStrip CommentTextBoxContextMenu;
        private ToolStripMenuItem 切り取りTToolStripMenuItem;
        private ToolStripMenuItem コピーCToolStripMenuItem;
        private ToolStripMenuItem 貼り付けPToolStripMenuItem;
        private ToolStripMenuItem 削除DToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem すべて選択AToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
    }
}
