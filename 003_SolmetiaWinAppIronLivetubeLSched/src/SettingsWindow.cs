/*
 * A settings dialog that loads the current values from Settings.Setting into its controls in the
 * constructor. From then on, most handlers write each change straight back to Settings.Setting, so
 * there is no OK or Apply step. The colour buttons are the exception: they only change the preview
 * boxes, which supply the colours for favourites added later. The favourite and filtering list
 * boxes mirror Settings.Setting.FavoriteList and FilteringList entry for entry, in the same order,
 * with each entry shown as "[target label] text". The remove handlers rely on that matching order,
 * and the owner-drawn favourite list parses the label back to find a favourite's colours.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube.LSchedule
{
    public class SettingsWindow : System.Windows.Forms.Form
    {
        private TabPage tabPage4;
        private RadioButton AddFilteringByLiveTagsButton;
        private RadioButton AddFilteringByLiveTitleButton;
        private RadioButton AddFilteringByLiveAuthorButton;
        private Label label2;
        private TextBox AddFilteringTextBox;
        private Button RemoveFilteringButton;
        private Button AddFilteringButton;
        private GroupBox groupBox2;
        private ListBox FilteringList;
        private TabPage tabPage3;
        private Button ChangeTextColorButton;
        /// <summary>
        /// Its BackColor, not its text, holds the text colour given to the next favourite that is
        /// added; it starts black.
        /// </summary>
        private TextBox PreviewTextColorTextBox;
        /// <summary>
        /// Its BackColor holds the background colour for the next added favourite; it starts
        /// orange.
        /// </summary>
        private TextBox PreviewBackgroundColorTextbox;
        private TextBox AddFavoriteTextBox;
        private Button ChangeBackgroundColorButton;
        private RadioButton AddFavoriteByLiveTagsButton;
        private RadioButton AddFavoriteByLiveTitleButton;
        private RadioButton AddFavoriteByLiveAuthorButton;
        private Label label1;
        private Button RemoveFavoriteButton;
        private Button AddFavoriteButton;
        private GroupBox groupBox1;
        private ListBox FavoriteList;
        private TabPage tabPage1;
        private TabControl tabControl1;
        private ColorDialog TextColorDialog;
        private ColorDialog BackgroundColorDialog;
        private GroupBox groupBox5;
        private GroupBox groupBox4;
        private CheckBox IsLockSortCheckBox;
        private GroupBox groupBox3;
        private CheckBox IsNotifyOnPopUpCheckBox;
        private Button ChangeNotifySoundPathButton;
        private TextBox NotifySoundPathTextBox;
        private Label label3;
        private Button ChangeIronLivetubePathButton;
        private TextBox IronLivetubePathTextBox;
        private Label label4;
        private CheckBox IsStoreTaskTrayCheckBox;
        private OpenFileDialog ChangeNotifySoundPathDialog;
        private OpenFileDialog ChangeIronLivetubePathDialog;
        private Label label5;
        /// <summary>
        /// Items are matched by their display text both in the constructor and in
        /// ViewModeBox_SelectedIndexChanged, so renaming an item means changing both switches.
        /// </summary>
        private ComboBox ViewModeBox;


        /// <summary>
        /// 使用中のリソースすべてをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.AddFilteringByLiveTagsButton = new System.Windows.Forms.RadioButton();
            this.AddFilteringByLiveTitleButton = new System.Windows.Forms.RadioButton();
            this.AddFilteringByLiveAuthorButton = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.AddFilteringTextBox = new System.Windows.Forms.TextBox();
            this.RemoveFilteringButton = new System.Windows.Forms.Button();
            this.AddFilteringButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.FilteringList = new System.Windows.Forms.ListBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.ChangeTextColorButton = new System.Windows.Forms.Button();
            this.PreviewTextColorTextBox = new System.Windows.Forms.TextBox();
            this.PreviewBackgroundColorTextbox = new System.Windows.Forms.TextBox();
            this.AddFavoriteTextBox = new System.Windows.Forms.TextBox();
            this.ChangeBackgroundColorButton = new System.Windows.Forms.Button();
            this.AddFavoriteByLiveTagsButton = new System.Windows.Forms.RadioButton();
            this.AddFavoriteByLiveTitleButton = new System.Windows.Forms.RadioButton();
            this.AddFavoriteByLiveAuthorButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.RemoveFavoriteButton = new System.Windows.Forms.Button();
            this.AddFavoriteButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.FavoriteList = new System.Windows.Forms.ListBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TextColorDialog = new System.Windows.Forms.ColorDialog();
            this.BackgroundColorDialog = new System.Windows.Forms.ColorDialog();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.NotifySoundPathTextBox = new System.Windows.Forms.TextBox();
            this.ChangeNotifySoundPathButton = new System.Windows.Forms.Button();
            this.IsNotifyOnPopUpCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.IsLockSortCheckBox = new System.Windows.Forms.CheckBox();
            this.IsStoreTaskTrayCheckBox = new System.Windows.Forms.CheckBox();
            this.ChangeIronLivetubePathButton = new System.Windows.Forms.Button();
            this.IronLivetubePathTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ChangeNotifySoundPathDialog = new System.Windows.Forms.OpenFileDialog();
            this.ChangeIronLivetubePathDialog = new System.Windows.Forms.OpenFileDialog();
            this.ViewModeBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabPage4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.AddFilteringByLiveTagsButton);
            this.tabPage4.Controls.Add(this.AddFilteringByLiveTitleButton);
            this.tabPage4.Controls.Add(this.AddFilteringByLiveAuthorButton);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.AddFilteringTextBox);
            this.tabPage4.Controls.Add(this.RemoveFilteringButton);
            this.tabPage4.Controls.Add(this.AddFilteringButton);
            this.tabPage4.Controls.Add(this.groupBox2);
            this.tabPage4.Location = new System.Drawing.Point(4, 27);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(586, 342);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "除外登録";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // AddFilteringByLiveTagsButton
            // 
            this.AddFilteringByLiveTagsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFilteringByLiveTagsButton.AutoSize = true;
            this.AddFilteringByLiveTagsButton.Location = new System.Drawing.Point(533, 312);
            this.AddFilteringByLiveTagsButton.Name = "AddFilteringByLiveTagsButton";
            this.AddFilteringByLiveTagsButton.Size = new System.Drawing.Size(50, 22);
            this.AddFilteringByLiveTagsButton.TabIndex = 15;
            this.AddFilteringByLiveTagsButton.Text = "タグ";
            this.AddFilteringByLiveTagsButton.UseVisualStyleBackColor = true;
            // 
            // AddFilteringByLiveTitleButton
            // 
            this.AddFilteringByLiveTitleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFilteringByLiveTitleButton.AutoSize = true;
            this.AddFilteringByLiveTitleButton.Location = new System.Drawing.Point(465, 312);
            this.AddFilteringByLiveTitleButton.Name = "AddFilteringByLiveTitleButton";
            this.AddFilteringByLiveTitleButton.Size = new System.Drawing.Size(62, 22);
            this.AddFilteringByLiveTitleButton.TabIndex = 14;
            this.AddFilteringByLiveTitleButton.Text = "配信名";
            this.AddFilteringByLiveTitleButton.UseVisualStyleBackColor = true;
            // 
            // AddFilteringByLiveAuthorButton
            // 
            this.AddFilteringByLiveAuthorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFilteringByLiveAuthorButton.AutoSize = true;
            this.AddFilteringByLiveAuthorButton.Checked = true;
            this.AddFilteringByLiveAuthorButton.Location = new System.Drawing.Point(385, 312);
            this.AddFilteringByLiveAuthorButton.Name = "AddFilteringByLiveAuthorButton";
            this.AddFilteringByLiveAuthorButton.Size = new System.Drawing.Size(74, 22);
            this.AddFilteringByLiveAuthorButton.TabIndex = 13;
            this.AddFilteringByLiveAuthorButton.TabStop = true;
            this.AddFilteringByLiveAuthorButton.Text = "配信者名";
            this.AddFilteringByLiveAuthorButton.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 315);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 18);
            this.label2.TabIndex = 12;
            this.label2.Text = "登録対象 :";
            // 
            // AddFilteringTextBox
            // 
            this.AddFilteringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFilteringTextBox.Location = new System.Drawing.Point(79, 312);
            this.AddFilteringTextBox.Name = "AddFilteringTextBox";
            this.AddFilteringTextBox.Size = new System.Drawing.Size(295, 25);
            this.AddFilteringTextBox.TabIndex = 11;
            // 
            // RemoveFilteringButton
            // 
            this.RemoveFilteringButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoveFilteringButton.Location = new System.Drawing.Point(427, 281);
            this.RemoveFilteringButton.Name = "RemoveFilteringButton";
            this.RemoveFilteringButton.Size = new System.Drawing.Size(75, 25);
            this.RemoveFilteringButton.TabIndex = 10;
            this.RemoveFilteringButton.Text = "削除(&R)";
            this.RemoveFilteringButton.UseVisualStyleBackColor = true;
            this.RemoveFilteringButton.Click += new System.EventHandler(this.RemoveFilteringButton_Click);
            // 
            // AddFilteringButton
            // 
            this.AddFilteringButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFilteringButton.Location = new System.Drawing.Point(508, 281);
            this.AddFilteringButton.Name = "AddFilteringButton";
            this.AddFilteringButton.Size = new System.Drawing.Size(75, 25);
            this.AddFilteringButton.TabIndex = 9;
            this.AddFilteringButton.Text = "追加(&A)";
            this.AddFilteringButton.UseVisualStyleBackColor = true;
            this.AddFilteringButton.Click += new System.EventHandler(this.AddFilteringButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.FilteringList);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(580, 272);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "除外登録一覧";
            // 
            // FilteringList
            // 
            this.FilteringList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilteringList.FormattingEnabled = true;
            this.FilteringList.ItemHeight = 18;
            this.FilteringList.Location = new System.Drawing.Point(3, 21);
            this.FilteringList.Name = "FilteringList";
            this.FilteringList.Size = new System.Drawing.Size(574, 248);
            this.FilteringList.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.ChangeTextColorButton);
            this.tabPage3.Controls.Add(this.PreviewTextColorTextBox);
            this.tabPage3.Controls.Add(this.PreviewBackgroundColorTextbox);
            this.tabPage3.Controls.Add(this.AddFavoriteTextBox);
            this.tabPage3.Controls.Add(this.ChangeBackgroundColorButton);
            this.tabPage3.Controls.Add(this.AddFavoriteByLiveTagsButton);
            this.tabPage3.Controls.Add(this.AddFavoriteByLiveTitleButton);
            this.tabPage3.Controls.Add(this.AddFavoriteByLiveAuthorButton);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.RemoveFavoriteButton);
            this.tabPage3.Controls.Add(this.AddFavoriteButton);
            this.tabPage3.Controls.Add(this.groupBox1);
            this.tabPage3.Location = new System.Drawing.Point(4, 27);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(586, 342);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "通知登録";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // ChangeTextColorButton
            // 
            this.ChangeTextColorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangeTextColorButton.Location = new System.Drawing.Point(365, 312);
            this.ChangeTextColorButton.Name = "ChangeTextColorButton";
            this.ChangeTextColorButton.Size = new System.Drawing.Size(75, 25);
            this.ChangeTextColorButton.TabIndex = 11;
            this.ChangeTextColorButton.Text = "文字色";
            this.ChangeTextColorButton.UseVisualStyleBackColor = true;
            this.ChangeTextColorButton.Click += new System.EventHandler(this.ChangeTextColorButton_Click);
            // 
            // PreviewTextColorTextBox
            // 
            this.PreviewTextColorTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviewTextColorTextBox.BackColor = System.Drawing.Color.Black;
            this.PreviewTextColorTextBox.Location = new System.Drawing.Point(446, 312);
            this.PreviewTextColorTextBox.Name = "PreviewTextColorTextBox";
            this.PreviewTextColorTextBox.ReadOnly = true;
            this.PreviewTextColorTextBox.Size = new System.Drawing.Size(25, 25);
            this.PreviewTextColorTextBox.TabIndex = 10;
            // 
            // PreviewBackgroundColorTextbox
            // 
            this.PreviewBackgroundColorTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviewBackgroundColorTextbox.BackColor = System.Drawing.Color.Orange;
            this.PreviewBackgroundColorTextbox.Location = new System.Drawing.Point(558, 312);
            this.PreviewBackgroundColorTextbox.Name = "PreviewBackgroundColorTextbox";
            this.PreviewBackgroundColorTextbox.ReadOnly = true;
            this.PreviewBackgroundColorTextbox.Size = new System.Drawing.Size(25, 25);
            this.PreviewBackgroundColorTextbox.TabIndex = 8;
            // 
            // AddFavoriteTextBox
            // 
            this.AddFavoriteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFavoriteTextBox.Location = new System.Drawing.Point(79, 284);
            this.AddFavoriteTextBox.Name = "AddFavoriteTextBox";
            this.AddFavoriteTextBox.Size = new System.Drawing.Size(295, 25);
            this.AddFavoriteTextBox.TabIndex = 3;
            // 
            // ChangeBackgroundColorButton
            // 
            this.ChangeBackgroundColorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangeBackgroundColorButton.Location = new System.Drawing.Point(477, 312);
            this.ChangeBackgroundColorButton.Name = "ChangeBackgroundColorButton";
            this.ChangeBackgroundColorButton.Size = new System.Drawing.Size(75, 25);
            this.ChangeBackgroundColorButton.TabIndex = 9;
            this.ChangeBackgroundColorButton.Text = "背景色";
            this.ChangeBackgroundColorButton.UseVisualStyleBackColor = true;
            this.ChangeBackgroundColorButton.Click += new System.EventHandler(this.ChangeBackgroundColorButton_Click);
            // 
            // AddFavoriteByLiveTagsButton
            // 
            this.AddFavoriteByLiveTagsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFavoriteByLiveTagsButton.AutoSize = true;
            this.AddFavoriteByLiveTagsButton.Location = new System.Drawing.Point(533, 284);
            this.AddFavoriteByLiveTagsButton.Name = "AddFavoriteByLiveTagsButton";
            this.AddFavoriteByLiveTagsButton.Size = new System.Drawing.Size(50, 22);
            this.AddFavoriteByLiveTagsButton.TabIndex = 7;
            this.AddFavoriteByLiveTagsButton.Text = "タグ";
            this.AddFavoriteByLiveTagsButton.UseVisualStyleBackColor = true;
            // 
            // AddFavoriteByLiveTitleButton
            // 
            this.AddFavoriteByLiveTitleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFavoriteByLiveTitleButton.AutoSize = true;
            this.AddFavoriteByLiveTitleButton.Location = new System.Drawing.Point(465, 284);
            this.AddFavoriteByLiveTitleButton.Name = "AddFavoriteByLiveTitleButton";
            this.AddFavoriteByLiveTitleButton.Size = new System.Drawing.Size(62, 22);
            this.AddFavoriteByLiveTitleButton.TabIndex = 6;
            this.AddFavoriteByLiveTitleButton.Text = "配信名";
            this.AddFavoriteByLiveTitleButton.UseVisualStyleBackColor = true;
            // 
            // AddFavoriteByLiveAuthorButton
            // 
            this.AddFavoriteByLiveAuthorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFavoriteByLiveAuthorButton.AutoSize = true;
            this.AddFavoriteByLiveAuthorButton.Checked = true;
            this.AddFavoriteByLiveAuthorButton.Location = new System.Drawing.Point(385, 284);
            this.AddFavoriteByLiveAuthorButton.Name = "AddFavoriteByLiveAuthorButton";
            this.AddFavoriteByLiveAuthorButton.Size = new System.Drawing.Size(74, 22);
            this.AddFavoriteByLiveAuthorButton.TabIndex = 5;
            this.AddFavoriteByLiveAuthorButton.TabStop = true;
            this.AddFavoriteByLiveAuthorButton.Text = "配信者名";
            this.AddFavoriteByLiveAuthorButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 287);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "登録対象 :";
            // 
            // RemoveFavoriteButton
            // 
            this.RemoveFavoriteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoveFavoriteButton.Location = new System.Drawing.Point(427, 253);
            this.RemoveFavoriteButton.Name = "RemoveFavoriteButton";
            this.RemoveFavoriteButton.Size = new System.Drawing.Size(75, 25);
            this.RemoveFavoriteButton.TabIndex = 2;
            this.RemoveFavoriteButton.Text = "削除(&R)";
            this.RemoveFavoriteButton.UseVisualStyleBackColor = true;
            this.RemoveFavoriteButton.Click += new System.EventHandler(this.RemoveFavoriteButton_Click);
            // 
            // AddFavoriteButton
            // 
            this.AddFavoriteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFavoriteButton.Location = new System.Drawing.Point(508, 253);
            this.AddFavoriteButton.Name = "AddFavoriteButton";
            this.AddFavoriteButton.Size = new System.Drawing.Size(75, 25);
            this.AddFavoriteButton.TabIndex = 1;
            this.AddFavoriteButton.Text = "追加(&A)";
            this.AddFavoriteButton.UseVisualStyleBackColor = true;
            this.AddFavoriteButton.Click += new System.EventHandler(this.AddFavoriteButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.FavoriteList);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(580, 244);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "通知登録一覧";
            // 
            // FavoriteList
            // 
            this.FavoriteList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FavoriteList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.FavoriteList.ForeColor = System.Drawing.Color.Black;
            this.FavoriteList.FormattingEnabled = true;
            this.FavoriteList.ItemHeight = 18;
            this.FavoriteList.Location = new System.Drawing.Point(3, 21);
            this.FavoriteList.Name = "FavoriteList";
            this.FavoriteList.Size = new System.Drawing.Size(574, 220);
            this.FavoriteList.TabIndex = 0;
            this.FavoriteList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.FavoriteList_DrawItem);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox5);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Location = new System.Drawing.Point(4, 27);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Size = new System.Drawing.Size(586, 342);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "全般";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(594, 373);
            this.tabControl1.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.IsNotifyOnPopUpCheckBox);
            this.groupBox3.Controls.Add(this.ChangeNotifySoundPathButton);
            this.groupBox3.Controls.Add(this.NotifySoundPathTextBox);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(3, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(580, 83);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "通知設定";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 18);
            this.label3.TabIndex = 0;
            this.label3.Text = "通知音の場所";
            // 
            // NotifySoundPathTextBox
            // 
            this.NotifySoundPathTextBox.Location = new System.Drawing.Point(92, 24);
            this.NotifySoundPathTextBox.Name = "NotifySoundPathTextBox";
            this.NotifySoundPathTextBox.ReadOnly = true;
            this.NotifySoundPathTextBox.Size = new System.Drawing.Size(404, 25);
            this.NotifySoundPathTextBox.TabIndex = 1;
            // 
            // ChangeNotifySoundPathButton
            // 
            this.ChangeNotifySoundPathButton.Location = new System.Drawing.Point(502, 24);
            this.ChangeNotifySoundPathButton.Name = "ChangeNotifySoundPathButton";
            this.ChangeNotifySoundPathButton.Size = new System.Drawing.Size(75, 25);
            this.ChangeNotifySoundPathButton.TabIndex = 2;
            this.ChangeNotifySoundPathButton.Text = "参照";
            this.ChangeNotifySoundPathButton.UseVisualStyleBackColor = true;
            this.ChangeNotifySoundPathButton.Click += new System.EventHandler(this.ChangeNotifySoundPathButton_Click);
            // 
            // IsNotifyOnPopUpCheckBox
            // 
            this.IsNotifyOnPopUpCheckBox.AutoSize = true;
            this.IsNotifyOnPopUpCheckBox.Location = new System.Drawing.Point(9, 55);
            this.IsNotifyOnPopUpCheckBox.Name = "IsNotifyOnPopUpCheckBox";
            this.IsNotifyOnPopUpCheckBox.Size = new System.Drawing.Size(255, 22);
            this.IsNotifyOnPopUpCheckBox.TabIndex = 3;
            this.IsNotifyOnPopUpCheckBox.Text = "タスクトレイ上のポップアップで通知する";
            this.IsNotifyOnPopUpCheckBox.UseVisualStyleBackColor = true;
            this.IsNotifyOnPopUpCheckBox.CheckedChanged += new System.EventHandler(this.IsNotifyOnPopUpCheckBox_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.ViewModeBox);
            this.groupBox4.Controls.Add(this.IsStoreTaskTrayCheckBox);
            this.groupBox4.Controls.Add(this.IsLockSortCheckBox);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(3, 87);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(580, 122);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "表示設定";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.ChangeIronLivetubePathButton);
            this.groupBox5.Controls.Add(this.IronLivetubePathTextBox);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(3, 209);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(580, 60);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "その他設定";
            // 
            // IsLockSortCheckBox
            // 
            this.IsLockSortCheckBox.AutoSize = true;
            this.IsLockSortCheckBox.Location = new System.Drawing.Point(9, 24);
            this.IsLockSortCheckBox.Name = "IsLockSortCheckBox";
            this.IsLockSortCheckBox.Size = new System.Drawing.Size(183, 22);
            this.IsLockSortCheckBox.TabIndex = 0;
            this.IsLockSortCheckBox.Text = "リストの表示順をロックする";
            this.IsLockSortCheckBox.UseVisualStyleBackColor = true;
            this.IsLockSortCheckBox.CheckedChanged += new System.EventHandler(this.IsLockSortCheckBox_CheckedChanged);
            // 
            // IsStoreTaskTrayCheckBox
            // 
            this.IsStoreTaskTrayCheckBox.AutoSize = true;
            this.IsStoreTaskTrayCheckBox.Location = new System.Drawing.Point(9, 52);
            this.IsStoreTaskTrayCheckBox.Name = "IsStoreTaskTrayCheckBox";
            this.IsStoreTaskTrayCheckBox.Size = new System.Drawing.Size(183, 22);
            this.IsStoreTaskTrayCheckBox.TabIndex = 1;
            this.IsStoreTaskTrayCheckBox.Text = "最小化時タスクトレイへ格納";
            this.IsStoreTaskTrayCheckBox.UseVisualStyleBackColor = true;
            this.IsStoreTaskTrayCheckBox.CheckedChanged += new System.EventHandler(this.IsStoreTaskTrayCheckBox_CheckedChanged);
            // 
            // ChangeIronLivetubePathButton
            // 
            this.ChangeIronLivetubePathButton.Location = new System.Drawing.Point(502, 24);
            this.ChangeIronLivetubePathButton.Name = "ChangeIronLivetubePathButton";
            this.ChangeIronLivetubePathButton.Size = new System.Drawing.Size(75, 25);
            this.ChangeIronLivetubePathButton.TabIndex = 6;
            this.ChangeIronLivetubePathButton.Text = "参照";
            this.ChangeIronLivetubePathButton.UseVisualStyleBackColor = true;
            this.ChangeIronLivetubePathButton.Click += new System.EventHandler(this.ChangeIronLivetubePathButton_Click);
            // 
            // IronLivetubePathTextBox
            // 
            this.IronLivetubePathTextBox.Location = new System.Drawing.Point(154, 24);
            this.IronLivetubePathTextBox.Name = "IronLivetubePathTextBox";
            this.IronLivetubePathTextBox.ReadOnly = true;
            this.IronLivetubePathTextBox.Size = new System.Drawing.Size(342, 25);
            this.IronLivetubePathTextBox.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(142, 18);
            this.label4.TabIndex = 4;
            this.label4.Text = "IronLivetube本体の場所";
            // 
            // ChangeNotifySoundPathDialog
            // 
            this.ChangeNotifySoundPathDialog.Filter = ".wavファイル|*.wav";
            // 
            // ChangeIronLivetubePathDialog
            // 
            this.ChangeIronLivetubePathDialog.Filter = ".exeファイル|*.exe";
            // 
            // ViewModeBox
            // 
            this.ViewModeBox.FormattingEnabled = true;
            this.ViewModeBox.Items.AddRange(new object[] {
            "大きなアイコン",
            "小さなアイコン",
            "一覧",
            "詳細"});
            this.ViewModeBox.Location = new System.Drawing.Point(116, 80);
            this.ViewModeBox.Name = "ViewModeBox";
            this.ViewModeBox.Size = new System.Drawing.Size(150, 26);
            this.ViewModeBox.TabIndex = 2;
            this.ViewModeBox.Text = "詳細";
            this.ViewModeBox.SelectedIndexChanged += new System.EventHandler(this.ViewModeBox_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 83);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 18);
            this.label5.TabIndex = 3;
            this.label5.Text = "リストの表示方法";
            // 
            // SettingsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 373);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "設定";
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.IContainer components = null;


        public SettingsWindow()
        {
            // Must run first, because every control field is null until InitializeComponent
            // creates it.
            this.InitializeComponent();

            this.NotifySoundPathTextBox.Text = Settings.Setting.NotifySoundPath;
            // Setting Checked here can raise the CheckedChanged handler, which only writes the
            // same value back to settings.
            this.IsNotifyOnPopUpCheckBox.Checked = Settings.Setting.IsNotifyOnPopUp;
            this.IsLockSortCheckBox.Checked = Settings.Setting.IsLockSort;
            this.IsStoreTaskTrayCheckBox.Checked = Settings.Setting.IsStoreTaskTray;

            // Setting Text to an item's text selects that item, and the SelectedIndexChanged
            // handler then stores the same mode again. A View value with no case, such as Tile,
            // leaves the designer's "詳細" in the box and does not change the setting.
            switch (Settings.Setting.ViewMode)
            {
                case System.Windows.Forms.View.Details:
                    this.ViewModeBox.Text = "詳細";
                    break;

                case System.Windows.Forms.View.SmallIcon:
                    this.ViewModeBox.Text = "小さなアイコン";
                    break;

                case System.Windows.Forms.View.LargeIcon:
                    this.ViewModeBox.Text = "大きなアイコン";
                    break;

                case System.Windows.Forms.View.List:
                    this.ViewModeBox.Text = "一覧";
                    break;
            }

            this.IronLivetubePathTextBox.Text = Settings.Setting.IronLivetubePath;

            // Any Target other than Author or Title is labelled タグ. Items are added in list order,
            // so box index i is settings element i; the remove handlers depend on this.
            this.FavoriteList.Items.AddRange(Settings.Setting.FavoriteList.Select(xs => string.Format("[{0}] {1}", xs.Target == MatchTarget.Author ? "配信者名" : xs.Target == MatchTarget.Title ? "配信名" : "タグ", xs.FavoriteString)).ToArray());
            this.FilteringList.Items.AddRange(Settings.Setting.FilteringList.Select(xs => string.Format("[{0}] {1}", xs.Target == MatchTarget.Author ? "配信者名" : xs.Target == MatchTarget.Title ? "配信名" : "タグ", xs.FilteringString)).ToArray());
        }

        #region General

        private void ChangeNotifySoundPathButton_Click(object sender, EventArgs e)
        {
            var result = this.ChangeNotifySoundPathDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The file dialog's filter offers only .wav files; the chosen full path goes
                // straight into settings.
                Settings.Setting.NotifySoundPath = this.ChangeNotifySoundPathDialog.FileName;
            }
            else if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                // Cancelling the file dialog keeps the stored path, which the text box still shows.
            }
        }

        private void IsNotifyOnPopUpCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Setting.IsNotifyOnPopUp = this.IsNotifyOnPopUpCheckBox.Checked;
        }

        private void IsLockSortCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Setting.IsLockSort = this.IsLockSortCheckBox.Checked;
        }

        private void IsStoreTaskTrayCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Setting.IsStoreTaskTray = this.IsStoreTaskTrayCheckBox.Checked;
        }

        private void ViewModeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the displayed text back to a View; text matching none of the four items leaves
            // ViewMode unchanged.
            switch (this.ViewModeBox.Text)
            {
                case "詳細":
                    Settings.Setting.ViewMode = System.Windows.Forms.View.Details;
                    break;

                case "小さなアイコン":
                    Settings.Setting.ViewMode = System.Windows.Forms.View.SmallIcon;
                    break;

                case "大きなアイコン":
                    Settings.Setting.ViewMode = System.Windows.Forms.View.LargeIcon;
                    break;

                case "一覧":
                    Settings.Setting.ViewMode = System.Windows.Forms.View.List;
                    break;
            }
        }

        private void ChangeIronLivetubePathButton_Click(object sender, EventArgs e)
        {
            var result = this.ChangeIronLivetubePathDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Settings.Setting.IronLivetubePath = this.ChangeIronLivetubePathDialog.FileName;
            }
            else if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                // Cancelling the dialog keeps the stored client path, as for the notification sound.
            }
        }

        #endregion

        #region FavoriteList

        private void AddFavoriteButton_Click(object sender, EventArgs e)
        {
            // An empty text box adds nothing. Whitespace-only text is not caught here.
            if (this.AddFavoriteTextBox.Text == "")
            {
                return;
            }
            else
            {
                // The Author radio button takes priority, then Title; if neither is checked, Tags
                // is used.
                MatchTarget target = this.AddFavoriteByLiveAuthorButton.Checked ? MatchTarget.Author : (this.AddFavoriteByLiveTitleButton.Checked ? MatchTarget.Title : MatchTarget.Tags);
                // A duplicate means the same string and the same target. For example, "abc" under
                // 配信者名 and "abc" under タグ may both exist. This also keeps every label unique,
                // which the removal and drawing code rely on.
                if (Settings.Setting.FavoriteList.Any(xs => xs.FavoriteString == this.AddFavoriteTextBox.Text && xs.Target == target))
                {
                    return;
                }
                else
                {
                    // The favourite is stored before its entry is added, since the list box may
                    // draw the entry at once and FavoriteList_DrawItem looks the favourite up.
                    Settings.Setting.FavoriteList.Add(new Favorite
                    {
                        FavoriteString = this.AddFavoriteTextBox.Text,
                        Target = target,
                        TextColor = this.PreviewTextColorTextBox.BackColor,
                        BackgroundColor = this.PreviewBackgroundColorTextbox.BackColor,
                    });
                    // Clearing the box afterwards prevents the same entry from being added twice
                    // by a double click.
                    this.FavoriteList.Items.Add(string.Format("[{0}] {1}", this.AddFavoriteByLiveAuthorButton.Checked ? "配信者名" : (this.AddFavoriteByLiveTitleButton.Checked ? "配信名" : "タグ"), this.AddFavoriteTextBox.Text));
                    this.AddFavoriteTextBox.Text = "";
                }
            }
        }

        /// <summary>
        /// Removes the settings element at SelectedIndex and then the matching box item. Because
        /// labels are unique, Items.Remove removes exactly the selected entry.
        /// </summary>
        private void RemoveFavoriteButton_Click(object sender, EventArgs e)
        {
            if (!this.FavoriteList.SelectedItems.Cast<object>().Any())
            {
                return;
            }
            else
            {
                Settings.Setting.FavoriteList.RemoveAt(this.FavoriteList.SelectedIndex);
                this.FavoriteList.Items.Remove(this.FavoriteList.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Only the preview changes; favourites already in the list keep the colours they were
        /// added with.
        /// </summary>
        private void ChangeTextColorButton_Click(object sender, EventArgs e)
        {
            var result = this.TextColorDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                this.PreviewTextColorTextBox.BackColor = this.TextColorDialog.Color;
            }
        }

        private void ChangeBackgroundColorButton_Click(object sender, EventArgs e)
        {
            var result = this.BackgroundColorDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                this.PreviewBackgroundColorTextbox.BackColor = this.BackgroundColorDialog.Color;
            }
        }

        /// <summary>
        /// Draws each favourite entry in that favourite's own colours, which it finds by parsing
        /// the entry's label.
        /// </summary>
        private void FavoriteList_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index > -1)
            {
                var str = this.FavoriteList.Items[e.Index] as string;
                // The text before the first space, with its brackets stripped, gives the target.
                // For example, "[配信名] 雑談 配信" yields "配信名", which maps to Title.
                var target = str.Split(' ')[0].Trim('[').TrimEnd(']') == "配信者名" ? MatchTarget.Author : (str.Split(' ')[0].Trim('[').TrimEnd(']') == "配信名" ? MatchTarget.Title : MatchTarget.Tags);
                // Splitting into at most two parts keeps any spaces in the favourite string; the
                // example above gives "雑談 配信".
                var text = str.Split(new[] { ' ' }, 2)[1];
                // Single throws if no favourite, or more than one, matches; this is why
                // AddFavoriteButton_Click stores the favourite before adding its entry.
                var favorite = Settings.Setting.FavoriteList.Single(xs => xs.FavoriteString == text && xs.Target == target);

                Brush mybrush = null;
                Brush backbrush = null;
                // An unselected entry uses the favourite's stored colours. A selected entry uses
                // the event's fore colour on the MenuHighlight system colour.
                if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                {
                    mybrush = new SolidBrush(favorite.TextColor);
                    backbrush = new SolidBrush(favorite.BackgroundColor);
                }
                else
                {
                    mybrush = new SolidBrush(e.ForeColor);
                    backbrush = new SolidBrush(System.Drawing.SystemColors.MenuHighlight);
                }
                // The background rectangle is read through reflection from DrawItemEventArgs'
                // non-public "rect" field, while the text below is drawn in e.Bounds.
                e.Graphics.FillRectangle(backbrush, (Rectangle)typeof(DrawItemEventArgs).GetField("rect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField).GetValue(e));
                e.Graphics.DrawString(str, e.Font, mybrush, e.Bounds);
                mybrush.Dispose();
                backbrush.Dispose();
                return;
            }
            // An index of -1 happens when there is no item to draw, for example with an empty
            // list; only the default background is painted then.
            e.DrawBackground();
        }

        #endregion

        private void AddFilteringButton_Click(object sender, EventArgs e)
        {
            if (this.AddFilteringTextBox.Text == "")
            {
                return;
            }
            else
            {
                // The same target choice and duplicate rule as for favourites. Filters carry no
                // colours, and the list box is not owner-drawn, so adding its entry before the
                // settings element is harmless.
                MatchTarget target = this.AddFilteringByLiveAuthorButton.Checked ? MatchTarget.Author : (this.AddFilteringByLiveTitleButton.Checked ? MatchTarget.Title : MatchTarget.Tags);
                if (Settings.Setting.FilteringList.Any(xs => xs.FilteringString == this.AddFilteringTextBox.Text && xs.Target == target))
                {
                    return;
                }
                else
                {
                    this.FilteringList.Items.Add(string.Format("[{0}] {1}", this.AddFilteringByLiveAuthorButton.Checked ? "配信者名" : (this.AddFilteringByLiveTitleButton.Checked ? "配信名" : "タグ"), this.AddFilteringTextBox.Text));
                    Settings.Setting.FilteringList.Add(new Filtering
                    {
                        FilteringString = this.AddFilteringTextBox.Text,
                        Target = target,
                    });
                    this.AddFilteringTextBox.Text = "";
                }
            }
        }

        private void RemoveFilteringButton_Click(object sender, EventArgs e)
        {
            if (!this.FilteringList.SelectedItems.Cast<object>().Any())
            {
                return;
            }
            else
            {
                // The same parallel-index removal as for favourites: the settings element at
                // SelectedIndex, then the matching box item.
                Settings.Setting.FilteringList.RemoveAt(this.FilteringList.SelectedIndex);
                this.FilteringList.Items.Remove(this.FilteringList.SelectedItems[0]);
            }
        }
    }
}
