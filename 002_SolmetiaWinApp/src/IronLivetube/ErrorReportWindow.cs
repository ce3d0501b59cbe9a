using System;
using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube {
    #region ErrorReportWindow

    /// <summary>
    /// Window which shows an unhandled exception and sends it as an error report
    /// </summary>
    public class ErrorReportWindow : Form {
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.TextBox ExceptionTextBox;
        private System.Windows.Forms.Label ReportResultLabel;
        private System.Windows.Forms.Button SendReportButton;
        private System.Windows.Forms.Button CloseButton;
        private System.ComponentModel.IContainer components = null;
        private readonly Exception ReportedException;
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="ex">the exception to show; null when the thrown object was not an Exception</param>
        public ErrorReportWindow(Exception ex) {
            InitializeComponent();
            ReportedException = ex;
            // With nothing to report, the send button stays disabled.
            this.ExceptionTextBox.Text = ex != null ? ex.ToString() : "(例外の情報はありません)";
            this.SendReportButton.Enabled = ex != null;
        }

        #region Methods

        private void SendReportButton_Click(object sender, EventArgs e) {
            this.SendReportButton.Enabled = false;
            this.ReportResultLabel.Text = "送信しています...";
            ErrorReportHelper.ReportExceptionFinished += OnReportExceptionFinished;
            ErrorReportHelper.ReportException(ReportedException);
        }

        private void OnReportExceptionFinished(bool success) {
            ErrorReportHelper.ReportExceptionFinished -= OnReportExceptionFinished;
            if (IsDisposed) return;
            this.ReportResultLabel.Text = success ? "エラー情報を送信しました。" : "エラー情報の送信に失敗しました。";
            this.SendReportButton.Enabled = !success;
        }

        #endregion

        /// <summary>
        /// release the resources in use
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise false</param>
        protected override void Dispose(bool disposing) {
            ErrorReportHelper.ReportExceptionFinished -= OnReportExceptionFinished;
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.MessageLabel = new System.Windows.Forms.Label();
            this.ExceptionTextBox = new System.Windows.Forms.TextBox();
            this.ReportResultLabel = new System.Windows.Forms.Label();
            this.SendReportButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.AutoSize = true;
            this.MessageLabel.Location = new System.Drawing.Point(12, 9);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.Text = "予期しないエラーが発生しました。エラー情報を送信していただけると助かります。";
            // 
            // ExceptionTextBox
            // 
            this.ExceptionTextBox.Location = new System.Drawing.Point(12, 33);
            this.ExceptionTextBox.Multiline = true;
            this.ExceptionTextBox.Name = "ExceptionTextBox";
            this.ExceptionTextBox.ReadOnly = true;
            this.ExceptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ExceptionTextBox.Size = new System.Drawing.Size(470, 200);
            this.ExceptionTextBox.TabIndex = 1;
            this.ExceptionTextBox.WordWrap = false;
            // 
            // ReportResultLabel
            // 
            this.ReportResultLabel.AutoSize = true;
            this.ReportResultLabel.Location = new System.Drawing.Point(12, 245);
            this.ReportResultLabel.Name = "ReportResultLabel";
            this.ReportResultLabel.TabIndex = 2;
            // 
            // SendReportButton
            // 
            this.SendReportButton.Location = new System.Drawing.Point(296, 240);
            this.SendReportButton.Name = "SendReportButton";
            this.SendReportButton.Size = new System.Drawing.Size(105, 25);
            this.SendReportButton.TabIndex = 3;
            this.SendReportButton.Text = "送信する(&S)";
            this.SendReportButton.UseVisualStyleBackColor = true;
            this.SendReportButton.Click += new System.EventHandler(this.SendReportButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(407, 240);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 25);
            this.CloseButton.TabIndex = 4;
            this.CloseButton.Text = "閉じる(&C)";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // ErrorReportWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(494, 277);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.ExceptionTextBox);
            this.Controls.Add(this.ReportResultLabel);
            this.Controls.Add(this.SendReportButton);
            this.Controls.Add(this.CloseButton);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorReportWindow";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "エラー報告";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    #endregion
}
