using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube {
    #region OpenLiveFromURLWindow

    /// <summary>
    /// Window which ask URL of the live
    /// </summary>
    public class OpenLiveFromURLWindow : Form {
        private System.Windows.Forms.Label ErrorMessageTextBox;
        private System.Windows.Forms.Button OpenLiveButton;
        private System.Windows.Forms.TextBox URLTextBox;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ctor
        /// </summary>
        public OpenLiveFromURLWindow() {
            InitializeComponent();
        }

        #region Methods

        private void OpenLiveButton_Click(object sender, EventArgs e) {
            if (this.URLTextBox.Text == "") {
                ErrorMessageTextBox.Visible = true;
                ErrorMessageTextBox.Text = "    URLを入力してください。";
                return;
            }

            if (!Regex.IsMatch(this.URLTextBox.Text, GlobalValues.LiveUrlPattern)) {
                ErrorMessageTextBox.Visible = true;
                ErrorMessageTextBox.Text = "    URLの形式が正しくありません。";
                return;
            }
            // Callers read the URL from Tag once ShowDialog returns OK.
            this.Tag = this.URLTextBox.Text;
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
            this.URLTextBox = new System.Windows.Forms.TextBox();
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
            // URLTextBox
            // 
            this.URLTextBox.Location = new System.Drawing.Point(12, 31);
            this.URLTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.URLTextBox.Name = "URLTextBox";
            this.URLTextBox.Size = new System.Drawing.Size(370, 25);
            this.URLTextBox.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(344, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "配信ページのURLを入力してください";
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
            // OpenLiveFromURLWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 93);
            this.Controls.Add(this.ErrorMessageTextBox);
            this.Controls.Add(this.OpenLiveButton);
            this.Controls.Add(this.URLTextBox);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenLiveFromURLWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "URLから配信を開く";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    #endregion
}
