using System;
using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube {
    #region SettingsWindow

    /// <summary>
    /// Window which edits the settings and logs in to and out of Livetube
    /// </summary>
    public class SettingsWindow : Form {
        private System.Windows.Forms.CheckBox IsShowWindowMostTopCheckBox;
        private System.Windows.Forms.CheckBox IsShowGridLinesCheckBox;
        private System.Windows.Forms.CheckBox IsEnableCommandCheckBox;
        private System.Windows.Forms.CheckBox IsEnableReadingCheckBox;
        private System.Windows.Forms.CheckBox IsEnableSoundEffectCheckBox;
        private System.Windows.Forms.CheckBox IsEnableFilteringCheckBox;
        private System.Windows.Forms.CheckBox IsShowAllCommentsCheckBox;
        private System.Windows.Forms.NumericUpDown ShowCommentCountUpDown;
        private System.Windows.Forms.CheckBox IsEnableAutoScrollCheckBox;
        private System.Windows.Forms.CheckBox IsLockSortOrderCheckBox;
        private System.Windows.Forms.CheckBox IsReadCommentAtFirstCheckBox;
        private System.Windows.Forms.CheckBox IsSelectServerCheckBox;
        private System.Windows.Forms.ComboBox SelectedServerComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ReadingTemplateTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox SoftalkPathTextBox;
        private System.Windows.Forms.GroupBox LoginGroupBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox UserIDTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Button LoginButton;
        private System.Windows.Forms.Button LogoutButton;
        private System.Windows.Forms.Label LoginStatusLabel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelSettingsButton;
        private System.ComponentModel.IContainer components = null;
        private readonly LivetubeCommentReader Reader;
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="reader">the reader that logs in and out</param>
        public SettingsWindow(LivetubeCommentReader reader) {
            InitializeComponent();
            Reader = reader;
            Reader.OnLoginFinished += OnLoginFinished;
            foreach (var server in Enum.GetValues(typeof(LivetubeServers))) this.SelectedServerComboBox.Items.Add(server);

            var setting = GlobalValues.Setting;
            this.IsShowWindowMostTopCheckBox.Checked = setting.IsShowWindowMostTop;
            this.IsShowGridLinesCheckBox.Checked = setting.IsShowGridLines;
            this.IsEnableCommandCheckBox.Checked = setting.IsEnableCommand;
            this.IsEnableReadingCheckBox.Checked = setting.IsEnableReading;
            this.IsEnableSoundEffectCheckBox.Checked = setting.IsEnableSoundEffect;
            this.IsEnableFilteringCheckBox.Checked = setting.IsEnableFiltering;
            this.IsShowAllCommentsCheckBox.Checked = setting.IsShowAllComments;
            this.ShowCommentCountUpDown.Value = Math.Max(this.ShowCommentCountUpDown.Minimum, Math.Min(this.ShowCommentCountUpDown.Maximum, setting.ShowCommentCount));
            this.IsEnableAutoScrollCheckBox.Checked = setting.IsEnableAutoScroll;
            this.IsLockSortOrderCheckBox.Checked = setting.IsLockSortOrder;
            this.IsReadCommentAtFirstCheckBox.Checked = setting.IsReadCommentAtFirst;
            this.IsSelectServerCheckBox.Checked = setting.IsSelectServer;
            this.SelectedServerComboBox.SelectedItem = setting.SelectedServer;
            this.ReadingTemplateTextBox.Text = setting.ReadingTemplate;
            this.SoftalkPathTextBox.Text = setting.SoftalkPath;
            this.UserIDTextBox.Text = setting.LivetubeUserID;
            ShowLoginState(null);
        }

        #region Methods

        /// <summary>
        /// Shows whether credentials are held; a message, when given, takes the place of the state.
        /// </summary>
        private void ShowLoginState(string message) {
            bool loggedIn = GlobalValues.Setting.CredentialData.Length > 0;
            this.LoginStatusLabel.Text = message ?? (loggedIn ? GlobalValues.Setting.LivetubeUserID + " でログインしています" : "ログインしていません");
            this.LoginButton.Enabled = !loggedIn;
            this.LogoutButton.Enabled = loggedIn;
            this.UserIDTextBox.ReadOnly = loggedIn;
            this.PasswordTextBox.ReadOnly = loggedIn;
        }

        private void LoginButton_Click(object sender, EventArgs e) {
            if (this.UserIDTextBox.Text == "" || this.PasswordTextBox.Text == "") {
                ShowLoginState("ユーザーIDとパスワードを入力してください");
                return;
            }
            this.LoginButton.Enabled = false;
            this.LoginStatusLabel.Text = "ログインしています...";
            Reader.LoginAsync(this.UserIDTextBox.Text, this.PasswordTextBox.Text);
        }

        private void OnLoginFinished(bool success, Exception reasonOfError) {
            if (IsDisposed) return;
            this.PasswordTextBox.Text = "";
            if (success) {
                GlobalValues.Setting.LivetubeUserID = this.UserIDTextBox.Text;
                ShowLoginState(null);
            } else {
                ShowLoginState("ログインに失敗しました: " + reasonOfError.Message);
            }
        }

        private void LogoutButton_Click(object sender, EventArgs e) {
            Reader.Logout();
            this.UserIDTextBox.Text = "";
            ShowLoginState(null);
        }

        private void OKButton_Click(object sender, EventArgs e) {
            var setting = GlobalValues.Setting;
            setting.IsShowWindowMostTop = this.IsShowWindowMostTopCheckBox.Checked;
            setting.IsShowGridLines = this.IsShowGridLinesCheckBox.Checked;
            setting.IsEnableCommand = this.IsEnableCommandCheckBox.Checked;
            setting.IsEnableReading = this.IsEnableReadingCheckBox.Checked;
            setting.IsEnableSoundEffect = this.IsEnableSoundEffectCheckBox.Checked;
            setting.IsEnableFiltering = this.IsEnableFilteringCheckBox.Checked;
            setting.IsShowAllComments = this.IsShowAllCommentsCheckBox.Checked;
            setting.ShowCommentCount = (int)this.ShowCommentCountUpDown.Value;
            setting.IsEnableAutoScroll = this.IsEnableAutoScrollCheckBox.Checked;
            setting.IsLockSortOrder = this.IsLockSortOrderCheckBox.Checked;
            setting.IsReadCommentAtFirst = this.IsReadCommentAtFirstCheckBox.Checked;
            setting.IsSelectServer = this.IsSelectServerCheckBox.Checked;
            setting.SelectedServer = (LivetubeServers)this.SelectedServerComboBox.SelectedItem;
            setting.ReadingTemplate = this.ReadingTemplateTextBox.Text;
            setting.SoftalkPath = this.SoftalkPathTextBox.Text;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        #endregion

        /// <summary>
        /// release the resources in use
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise false</param>
        protected override void Dispose(bool disposing) {
            if (Reader != null) Reader.OnLoginFinished -= OnLoginFinished;
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static CheckBox NewCheckBox(string name, string text, int x, int y) {
            return new CheckBox { AutoSize = true, Location = new System.Drawing.Point(x, y), Name = name, Text = text, UseVisualStyleBackColor = true };
        }

        private void InitializeComponent() {
            this.IsShowWindowMostTopCheckBox = NewCheckBox("IsShowWindowMostTopCheckBox", "ウィンドウを最前面に表示する", 12, 12);
            this.IsShowGridLinesCheckBox = NewCheckBox("IsShowGridLinesCheckBox", "グリッド線を表示する", 12, 38);
            this.IsEnableCommandCheckBox = NewCheckBox("IsEnableCommandCheckBox", "コマンドを使用する", 12, 64);
            this.IsEnableReadingCheckBox = NewCheckBox("IsEnableReadingCheckBox", "読み上げを使用する", 12, 90);
            this.IsEnableSoundEffectCheckBox = NewCheckBox("IsEnableSoundEffectCheckBox", "効果音を使用する", 12, 116);
            this.IsEnableFilteringCheckBox = NewCheckBox("IsEnableFilteringCheckBox", "NGワードを使用する", 12, 142);
            this.IsShowAllCommentsCheckBox = NewCheckBox("IsShowAllCommentsCheckBox", "すべてのコメントを表示する", 250, 12);
            this.ShowCommentCountUpDown = new System.Windows.Forms.NumericUpDown();
            this.IsEnableAutoScrollCheckBox = NewCheckBox("IsEnableAutoScrollCheckBox", "自動スクロールする", 250, 64);
            this.IsLockSortOrderCheckBox = NewCheckBox("IsLockSortOrderCheckBox", "並べ替えを固定する", 250, 90);
            this.IsReadCommentAtFirstCheckBox = NewCheckBox("IsReadCommentAtFirstCheckBox", "最初に取得したコメントも読み上げる", 250, 116);
            this.IsSelectServerCheckBox = NewCheckBox("IsSelectServerCheckBox", "サーバーを指定する", 250, 142);
            this.SelectedServerComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ReadingTemplateTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SoftalkPathTextBox = new System.Windows.Forms.TextBox();
            this.LoginGroupBox = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.UserIDTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.LoginButton = new System.Windows.Forms.Button();
            this.LogoutButton = new System.Windows.Forms.Button();
            this.LoginStatusLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelSettingsButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ShowCommentCountUpDown)).BeginInit();
            this.LoginGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ShowCommentCountUpDown
            // 
            this.ShowCommentCountUpDown.Location = new System.Drawing.Point(270, 36);
            this.ShowCommentCountUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.ShowCommentCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.ShowCommentCountUpDown.Name = "ShowCommentCountUpDown";
            this.ShowCommentCountUpDown.Size = new System.Drawing.Size(100, 25);
            // 
            // SelectedServerComboBox
            // 
            this.SelectedServerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectedServerComboBox.Location = new System.Drawing.Point(270, 168);
            this.SelectedServerComboBox.Name = "SelectedServerComboBox";
            this.SelectedServerComboBox.Size = new System.Drawing.Size(140, 25);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 205);
            this.label1.Name = "label1";
            this.label1.Text = "読み上げテンプレート";
            // 
            // ReadingTemplateTextBox
            // 
            this.ReadingTemplateTextBox.Location = new System.Drawing.Point(150, 202);
            this.ReadingTemplateTextBox.Name = "ReadingTemplateTextBox";
            this.ReadingTemplateTextBox.Size = new System.Drawing.Size(330, 25);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 236);
            this.label2.Name = "label2";
            this.label2.Text = "SofTalkのパス";
            // 
            // SoftalkPathTextBox
            // 
            this.SoftalkPathTextBox.Location = new System.Drawing.Point(150, 233);
            this.SoftalkPathTextBox.Name = "SoftalkPathTextBox";
            this.SoftalkPathTextBox.Size = new System.Drawing.Size(330, 25);
            // 
            // LoginGroupBox
            // 
            this.LoginGroupBox.Controls.Add(this.label3);
            this.LoginGroupBox.Controls.Add(this.UserIDTextBox);
            this.LoginGroupBox.Controls.Add(this.label4);
            this.LoginGroupBox.Controls.Add(this.PasswordTextBox);
            this.LoginGroupBox.Controls.Add(this.LoginButton);
            this.LoginGroupBox.Controls.Add(this.LogoutButton);
            this.LoginGroupBox.Controls.Add(this.LoginStatusLabel);
            this.LoginGroupBox.Location = new System.Drawing.Point(12, 268);
            this.LoginGroupBox.Name = "LoginGroupBox";
            this.LoginGroupBox.Size = new System.Drawing.Size(468, 120);
            this.LoginGroupBox.Text = "Livetube へのログイン";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 27);
            this.label3.Name = "label3";
            this.label3.Text = "ユーザーID";
            // 
            // UserIDTextBox
            // 
            this.UserIDTextBox.Location = new System.Drawing.Point(100, 24);
            this.UserIDTextBox.Name = "UserIDTextBox";
            this.UserIDTextBox.Size = new System.Drawing.Size(200, 25);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 58);
            this.label4.Name = "label4";
            this.label4.Text = "パスワード";
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(100, 55);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.Size = new System.Drawing.Size(200, 25);
            this.PasswordTextBox.UseSystemPasswordChar = true;
            // 
            // LoginButton
            // 
            this.LoginButton.Location = new System.Drawing.Point(310, 23);
            this.LoginButton.Name = "LoginButton";
            this.LoginButton.Size = new System.Drawing.Size(100, 25);
            this.LoginButton.Text = "ログイン(&L)";
            this.LoginButton.UseVisualStyleBackColor = true;
            this.LoginButton.Click += new System.EventHandler(this.LoginButton_Click);
            // 
            // LogoutButton
            // 
            this.LogoutButton.Location = new System.Drawing.Point(310, 54);
            this.LogoutButton.Name = "LogoutButton";
            this.LogoutButton.Size = new System.Drawing.Size(100, 25);
            this.LogoutButton.Text = "ログアウト";
            this.LogoutButton.UseVisualStyleBackColor = true;
            this.LogoutButton.Click += new System.EventHandler(this.LogoutButton_Click);
            // 
            // LoginStatusLabel
            // 
            this.LoginStatusLabel.AutoSize = true;
            this.LoginStatusLabel.Location = new System.Drawing.Point(10, 90);
            this.LoginStatusLabel.Name = "LoginStatusLabel";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(324, 398);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 25);
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelSettingsButton
            // 
            this.CancelSettingsButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelSettingsButton.Location = new System.Drawing.Point(405, 398);
            this.CancelSettingsButton.Name = "CancelSettingsButton";
            this.CancelSettingsButton.Size = new System.Drawing.Size(75, 25);
            this.CancelSettingsButton.Text = "キャンセル";
            this.CancelSettingsButton.UseVisualStyleBackColor = true;
            // 
            // SettingsWindow
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelSettingsButton;
            this.ClientSize = new System.Drawing.Size(492, 435);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.IsShowWindowMostTopCheckBox, this.IsShowGridLinesCheckBox, this.IsEnableCommandCheckBox,
                this.IsEnableReadingCheckBox, this.IsEnableSoundEffectCheckBox, this.IsEnableFilteringCheckBox,
                this.IsShowAllCommentsCheckBox, this.ShowCommentCountUpDown, this.IsEnableAutoScrollCheckBox,
                this.IsLockSortOrderCheckBox, this.IsReadCommentAtFirstCheckBox, this.IsSelectServerCheckBox,
                this.SelectedServerComboBox, this.label1, this.ReadingTemplateTextBox, this.label2,
                this.SoftalkPathTextBox, this.LoginGroupBox, this.OKButton, this.CancelSettingsButton });
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "設定";
            ((System.ComponentModel.ISupportInitialize)(this.ShowCommentCountUpDown)).EndInit();
            this.LoginGroupBox.ResumeLayout(false);
            this.LoginGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    #endregion
}
