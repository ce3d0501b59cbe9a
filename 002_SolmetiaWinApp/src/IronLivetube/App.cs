/*
 * Hosts the program entry point, the shared settings and constants, and two small dialogs. Main
 * loads settings from an XML file in the working directory, runs MainWindow until it closes, then
 * saves the settings and relaunches the executable if asked to. FindWindow edits its own
 * FindConditionsData copy through its check boxes and returns the result by raising
 * OnFindConditionsChanged once a non-blank pattern is submitted. OpenLiveFromStreamIDWindow checks
 * that the typed StreamID is 13 lowercase letters or digits and returns it through Tag with
 * DialogResult.OK.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;

namespace Solmetia.WinApp.IronLivetube {
    #region FindWindow

    /// <summary>
    /// Callers get the result by reading FindConditions inside an OnFindConditionsChanged handler.
    /// The getter returns a copy of the struct, so edits made to that copy do not reach the dialog.
    /// </summary>
    public class FindWindow : Form {
        private Label label1;
        private CheckBox IsIgnoreCaseCheckBox;
        private CheckBox IsFindWithRegularExpressionsCheckBox;
        private TextBox FindPatternTextBox;
        private Button FindNextButton;
        private Label FindErrorLabel;
        /// <summary>
        /// Working copy of the conditions. The check box handlers write the flags into it as they
        /// change, and the find button writes Pattern.
        /// </summary>
        private FindConditionsData _FindConditions;
        /// <summary>
        ///  release the resources in use
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise false</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// no editing
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.IsIgnoreCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.IsFindWithRegularExpressionsCheckBox = new System.Windows.Forms.CheckBox();
            this.FindNextButton = new System.Windows.Forms.Button();
            this.FindPatternTextBox = new System.Windows.Forms.TextBox();
            this.FindErrorLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "検索する文字列";
            // 
            // IsIgnoreCaseCheckBox
            // 
            this.IsIgnoreCaseCheckBox.AutoSize = true;
            this.IsIgnoreCaseCheckBox.Location = new System.Drawing.Point(110, 43);
            this.IsIgnoreCaseCheckBox.Name = "IsIgnoreCaseCheckBox";
            this.IsIgnoreCaseCheckBox.Size = new System.Drawing.Size(123, 22);
            this.IsIgnoreCaseCheckBox.TabIndex = 2;
            this.IsIgnoreCaseCheckBox.Text = "英大小文字を無視";
            this.IsIgnoreCaseCheckBox.UseVisualStyleBackColor = true;
            this.IsIgnoreCaseCheckBox.CheckedChanged += new System.EventHandler(this.IsIgnoreCaseCheckBox_CheckedChanged);
            // 
            // IsFindWithRegularExpressionsCheckBox
            // 
            this.IsFindWithRegularExpressionsCheckBox.AutoSize = true;
            this.IsFindWithRegularExpressionsCheckBox.Location = new System.Drawing.Point(239, 43);
            this.IsFindWithRegularExpressionsCheckBox.Name = "IsFindWithRegularExpressionsCheckBox";
            this.IsFindWithRegularExpressionsCheckBox.Size = new System.Drawing.Size(111, 22);
            this.IsFindWithRegularExpressionsCheckBox.TabIndex = 3;
            this.IsFindWithRegularExpressionsCheckBox.Text = "正規表現を使用";
            this.IsFindWithRegularExpressionsCheckBox.UseVisualStyleBackColor = true;
            this.IsFindWithRegularExpressionsCheckBox.CheckedChanged += new System.EventHandler(this.IsFindWithRegularExpressionsCheckBox_CheckedChanged);
            // 
            // FindNextButton
            // 
            this.FindNextButton.Location = new System.Drawing.Point(387, 86);
            this.FindNextButton.Name = "FindNextButton";
            this.FindNextButton.Size = new System.Drawing.Size(95, 25);
            this.FindNextButton.TabIndex = 4;
            this.FindNextButton.Text = "検索(&F)";
            this.FindNextButton.UseVisualStyleBackColor = true;
            this.FindNextButton.Click += new System.EventHandler(this.FindNextButton_Click);
            // 
            // FindPatternTextBox
            // 
            this.FindPatternTextBox.Location = new System.Drawing.Point(110, 12);
            this.FindPatternTextBox.Name = "FindPatternTextBox";
            this.FindPatternTextBox.Size = new System.Drawing.Size(372, 25);
            this.FindPatternTextBox.TabIndex = 1;
            // 
            // FindErrorLabel
            // 
            this.FindErrorLabel.AutoSize = true;
            this.FindErrorLabel.ForeColor = System.Drawing.Color.Red;
            this.FindErrorLabel.Image = global::Solmetia.WinApp.IronLivetube.Properties.Resources.Error_16x16;
            this.FindErrorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.FindErrorLabel.Location = new System.Drawing.Point(107, 68);
            this.FindErrorLabel.Name = "FindErrorLabel";
            this.FindErrorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FindErrorLabel.Size = new System.Drawing.Size(216, 18);
            this.FindErrorLabel.TabIndex = 7;
            this.FindErrorLabel.Text = "    検索する文字列を入力してください";
            this.FindErrorLabel.Visible = false;
            // 
            // FindWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 123);
            this.Controls.Add(this.FindErrorLabel);
            this.Controls.Add(this.FindNextButton);
            this.Controls.Add(this.IsFindWithRegularExpressionsCheckBox);
            this.Controls.Add(this.IsIgnoreCaseCheckBox);
            this.Controls.Add(this.FindPatternTextBox);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "検索";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// raised when the find conditions are confirmed
        /// </summary>
        public event Action OnFindConditionsChanged;
        /// <summary>
        /// component variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ctor
        /// </summary>
        public FindWindow() {
            InitializeComponent();
        }
        /// <summary>
        ///  get and set find conditions
        /// </summary>
        public FindConditionsData FindConditions {
            get {
                return this._FindConditions;
            }
            set {
                // The field is assigned before the check boxes change, because setting Checked
                // raises CheckedChanged, whose handler writes the flag back into this field. For
                // example, a value with IgnoreCase true ticks the box, the handler stores true
                // again, and the stored struct still equals value.
                this._FindConditions = value;
                this.IsIgnoreCaseCheckBox.Checked = value.IgnoreCase;
                this.IsFindWithRegularExpressionsCheckBox.Checked = value.IsUseRegex;
            }
        }
        /// <summary>
        /// when "FIND NEXT" is Clicked register input data to <c ref="FindConditions"/>, invoke OnFindConditionsChanged, and close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindNextButton_Click(object sender, EventArgs e) {
            // Input made only of spaces trims to empty and is refused. Valid input is stored
            // untrimmed, so " abc " keeps its spaces.
            if (this.FindPatternTextBox.Text.Trim() == "") {
                this.FindErrorLabel.Visible = true;
                this.FindErrorLabel.Text = "    検索する文字列を入力してください";
                return;
            }
            this._FindConditions.Pattern = this.FindPatternTextBox.Text;
            // Subscribers are notified before Close, so the form is still open while they read
            // FindConditions.
            OnFindConditionsChanged();
            this.Close();
        }
        /// <summary>
        /// register "IgnoreCase"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IsIgnoreCaseCheckBox_CheckedChanged(object sender, EventArgs e) {
            this._FindConditions.IgnoreCase = this.IsIgnoreCaseCheckBox.Checked;
        }
        /// <summary>
        /// register "IsUseRegex"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IsFindWithRegularExpressionsCheckBox_CheckedChanged(object sender, EventArgs e) {
            this._FindConditions.IsUseRegex = this.IsFindWithRegularExpressionsCheckBox.Checked;
        }
    }

    #endregion

    /// <summary>
    /// Settings shared across the whole process. LoadSettings replaces Setting with a new object,
    /// so a reference taken before loading still points at the default instance.
    /// </summary>
    public static class GlobalValues {
        public const string LiveUrlPattern = @"http://(tes01.|h.|)livetube\.cc/(.+?)";
        public const string GetStreamIDPattern =
            @"http://(?:(?:(?:h|tes01|large03|large04|large05)\.|))livetube.cc/stream/([a-z0-9]{13})";
        /// <summary>
        /// The verbatim literal contains line breaks, so the HTML must break at the same points to
        /// match. Optional parts are written as (x|), so the group numbers stay the same whether or
        /// not those parts appear.
        /// </summary>
        public const string ExtractCommentDataPattern =
            @"<div style=""background-color: #eee;"">
<div style=""margin-top: 6px;"">(<span style=""float:right;font-size:60%;font-style:italic;"">(.*?)</span>|)
(<img src=""(.*?)"" width=""(.*?)"" height=""(.*?)"" align=""left"" />|)
(.*?) : (<a href=""/(.*?)""><span style=""font-size:1em;color:green; font-weight:bolder;"">(.*?)(<span style=""color:blue;"">(.*?)</span>|)</span></a>|(.*?)|) <span style="""">(.*?)</span><br />
<span style=""font-weight:bold;margin-bottom:0px; padding-bottom:0px;"">(.*?)</span><br clear=""left"" />
</div>
</div>";
        public const string BitLyUserName = "example-user";
        public const string BitLyApiKey = "YOUR_BITLY_API_KEY";
        public const string PTlApiKey = "YOUR_PTL_API_KEY";
        /// <summary>
        /// The pattern is anchored at both ends, so input must be exactly 13 lowercase letters or
        /// digits. Any uppercase letter fails.
        /// </summary>
        public static string StreamIDPattern = "^[a-z0-9]{13}$";

        /// <summary>
        /// The path is built when GlobalValues is first initialized, so it follows the working
        /// directory at that moment, not the executable's folder.
        /// </summary>
        public static readonly string SettingFilePath = System.Environment.CurrentDirectory + @"\IronLivetube.config.xml";
        public static readonly string[] SupportedShortenServices = { 
            "bit.ly",
            "j.mp",
            "is.gd",
            "ux.nu",
            "p.tl", 
        };

        public static Settings Setting = new Settings();
        public static int CachingComments = 0;
        public static int CachingThumbnails = 0;
        public static bool RestartProgramTrigger = false;

        public static event Action OnCallCleanCachesCalled;

        public static void LoadSettings() {
            // A missing file leaves the defaults. If deserializing throws, the assignment never
            // runs and the empty catch keeps the current Setting.
            if (File.Exists(GlobalValues.SettingFilePath)) {
                using (var settingFileStream = new FileStream(GlobalValues.SettingFilePath, FileMode.Open)) {
                    try {
                        var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Settings));
                        GlobalValues.Setting = xmlSerializer.Deserialize(settingFileStream) as Settings;
                    } catch {}
                }
            }
        }

        public static void SaveSettings() {
            // FileMode.Create truncates any existing file, so the whole Settings object is
            // rewritten on every save.
            using (var settingFileStream = new FileStream(SettingFilePath, FileMode.Create)) {
                var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Settings));
                xmlSerializer.Serialize(settingFileStream, Setting);
            }
        }

        public static void CallCleanCaches() {
            // The null check means raising the event with no subscribers does nothing.
            if (OnCallCleanCachesCalled != null) {
                OnCallCleanCachesCalled();
            }
        }
    }

    static class Program {

        /// <summary>
        /// program main
        /// </summary>
        [STAThread]
        public static void Main() {

            GlobalValues.LoadSettings();

            // Any unhandled exception is shown in a modal ErrorReportWindow, which is disposed
            // when the dialog closes.
            System.AppDomain.CurrentDomain.UnhandledException += (s, e) => {
                using (var errwnd = new ErrorReportWindow(e.ExceptionObject as Exception)) {
                    errwnd.ShowDialog();
                }
            };

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until MainWindow closes, and only then are the settings saved.
            System.Windows.Forms.Application.Run(new MainWindow());

            GlobalValues.SaveSettings();
            
            // The relaunch comes after SaveSettings, so the file is fully written before the new
            // instance starts.
            if (GlobalValues.RestartProgramTrigger) {
                System.Diagnostics.Process.Start(System.Windows.Forms.Application.ExecutablePath);
            }
        }
    }

    #region OpenLiveFromStreamIDWindow

    /// <summary>
    /// Window which ask StreamID
    /// </summary>
    public class OpenLiveFromStreamIDWindow : Form {
        private System.Windows.Forms.Label ErrorMessageTextBox;
        private System.Windows.Forms.Button OpenLiveButton;
        private System.Windows.Forms.TextBox StreamIDTextBox;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ctor
        /// </summary>
        public OpenLiveFromStreamIDWindow() {
            InitializeComponent();
        }

        #region Methods

        private void OpenLiveButton_Click(object sender, EventArgs e) {
            // This check only catches an empty box. Input made of spaces passes here and is then
            // rejected by the StreamID pattern below.
            if (this.StreamIDTextBox.Text == "") {
                ErrorMessageTextBox.Visible = true;
                ErrorMessageTextBox.Text = "    StreamIDを入力してください。";
                return;
            }

            if (!Regex.IsMatch(this.StreamIDTextBox.Text, GlobalValues.StreamIDPattern)) {
                ErrorMessageTextBox.Visible = true;
                ErrorMessageTextBox.Text = "    StreamIDの形式が正しくありません。";
                return;
            }
            // The accepted ID is returned through Tag. Callers should check for DialogResult.OK
            // before reading it, because Tag is left unset otherwise.
            this.Tag = this.StreamIDTextBox.Text;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        #endregion

        /// <summary>
        /// release the resources in use
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise false</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.OpenLiveButton = new System.Windows.Forms.Button();
            this.StreamIDTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ErrorMessageTextBox = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // OpenLiveButton
            // 
            this.OpenLiveButton.Location = new System.Drawing.Point(307, 60);
            this.OpenLiveButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.OpenLiveButton.Name = "OpenLiveButton";
            this.OpenLiveButton.Size = new System.Drawing.Size(75, 25);
            this.OpenLiveButton.TabIndex = 6;
            this.OpenLiveButton.Text = "開く(&O)";
            this.OpenLiveButton.UseVisualStyleBackColor = true;
            this.OpenLiveButton.Click += new System.EventHandler(this.OpenLiveButton_Click);
            // 
            // StreamIDTextBox
            // 
            this.StreamIDTextBox.Location = new System.Drawing.Point(12, 31);
            this.StreamIDTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.StreamIDTextBox.Name = "StreamIDTextBox";
            this.StreamIDTextBox.Size = new System.Drawing.Size(370, 25);
            this.StreamIDTextBox.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(344, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "13文字の英数字からなる配信のStreamIDを入力してください";
            // 
            // ErrorMessageTextBox
            // 
            this.ErrorMessageTextBox.AutoSize = true;
            this.ErrorMessageTextBox.ForeColor = System.Drawing.Color.Red;
            this.ErrorMessageTextBox.Image = global::Solmetia.WinApp.IronLivetube.Properties.Resources.Error_16x16;
            this.ErrorMessageTextBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ErrorMessageTextBox.Location = new System.Drawing.Point(12, 63);
            this.ErrorMessageTextBox.Name = "ErrorMessageTextBox";
            this.ErrorMessageTextBox.Size = new System.Drawing.Size(120, 18);
            this.ErrorMessageTextBox.TabIndex = 7;
            this.ErrorMessageTextBox.Text = "    エラーメッセージ";
            this.ErrorMessageTextBox.Visible = false;
            // 
            // OpenLiveFromStreamIDWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 93);
            this.Controls.Add(this.ErrorMessageTextBox);
            this.Controls.Add(this.OpenLiveButton);
            this.Controls.Add(this.StreamIDTextBox);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenLiveFromStreamIDWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "StreamIDから配信を開く";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    #endregion
}
