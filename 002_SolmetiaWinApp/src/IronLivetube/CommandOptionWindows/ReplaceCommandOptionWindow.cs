/*
 * Edits three replace-command options in the shared GlobalValues.Setting object. The constructor
 * copies the current values into the check boxes, and each CheckedChanged handler writes its box
 * straight back, so a change applies at once; the OK button only closes the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube.CommandOptionWindows {
    public class ReplaceCommandOptionWindow : Form {
        private CheckBox IsDisableCommandForShortlyStringCheckBox;
        private CheckBox IsNotifyWhenCommandExecutedCheckBox;
        private CheckBox IsReflectCommandForWordAddedByUserCheckBox;
        private Button OKButton;
        private System.ComponentModel.IContainer components = null;

        public ReplaceCommandOptionWindow() {
            this.InitializeComponent();

            // Load Data
            this.IsDisableCommandForShortlyStringCheckBox.Checked = GlobalValues.Setting.IsDisableCommandForShortlyString;
            // The CheckedChanged handlers are already attached here, so a value that changes the
            // box raises the handler, which writes the same value back to Setting.
            this.IsNotifyWhenCommandExecutedCheckBox.Checked = GlobalValues.Setting.IsNotifyWhenCommandExecuted;
            this.IsReflectCommandForWordAddedByUserCheckBox.Checked = GlobalValues.Setting.IsReflectCommandForWordAddedByUser;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.IsDisableCommandForShortlyStringCheckBox = new System.Windows.Forms.CheckBox();
            this.IsNotifyWhenCommandExecutedCheckBox = new System.Windows.Forms.CheckBox();
            this.IsReflectCommandForWordAddedByUserCheckBox = new System.Windows.Forms.CheckBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // IsDisableCommandForShortlyStringCheckBox
            // 
            this.IsDisableCommandForShortlyStringCheckBox.AutoSize = true;
            this.IsDisableCommandForShortlyStringCheckBox.Location = new System.Drawing.Point(12, 12);
            this.IsDisableCommandForShortlyStringCheckBox.Name = "IsDisableCommandForShortlyStringCheckBox";
            this.IsDisableCommandForShortlyStringCheckBox.Size = new System.Drawing.Size(322, 22);
            this.IsDisableCommandForShortlyStringCheckBox.TabIndex = 0;
            this.IsDisableCommandForShortlyStringCheckBox.Text = "3文字以下の文字列に対する読み替えコマンドの無効化";
            this.IsDisableCommandForShortlyStringCheckBox.UseVisualStyleBackColor = true;
            this.IsDisableCommandForShortlyStringCheckBox.CheckedChanged += new System.EventHandler(this.IsDisableCommandForShortlyStringCheckBox_CheckedChanged);
            // 
            // IsNotifyWhenCommandExecutedCheckBox
            // 
            this.IsNotifyWhenCommandExecutedCheckBox.AutoSize = true;
            this.IsNotifyWhenCommandExecutedCheckBox.Location = new System.Drawing.Point(12, 40);
            this.IsNotifyWhenCommandExecutedCheckBox.Name = "IsNotifyWhenCommandExecutedCheckBox";
            this.IsNotifyWhenCommandExecutedCheckBox.Size = new System.Drawing.Size(363, 22);
            this.IsNotifyWhenCommandExecutedCheckBox.TabIndex = 2;
            this.IsNotifyWhenCommandExecutedCheckBox.Text = "ユーザーによって読み替えコマンドが実行された時に通知する";
            this.IsNotifyWhenCommandExecutedCheckBox.UseVisualStyleBackColor = true;
            this.IsNotifyWhenCommandExecutedCheckBox.CheckedChanged += new System.EventHandler(this.IsNotifyWhenCommandExecutedCheckBox_CheckedChanged);
            // 
            // IsReflectCommandForWordAddedByUserCheckBox
            // 
            this.IsReflectCommandForWordAddedByUserCheckBox.AutoSize = true;
            this.IsReflectCommandForWordAddedByUserCheckBox.Location = new System.Drawing.Point(12, 68);
            this.IsReflectCommandForWordAddedByUserCheckBox.Name = "IsReflectCommandForWordAddedByUserCheckBox";
            this.IsReflectCommandForWordAddedByUserCheckBox.Size = new System.Drawing.Size(363, 22);
            this.IsReflectCommandForWordAddedByUserCheckBox.TabIndex = 3;
            this.IsReflectCommandForWordAddedByUserCheckBox.Text = "コマンドの反映対象をユーザーによって追加されたものに限る";
            this.IsReflectCommandForWordAddedByUserCheckBox.UseVisualStyleBackColor = true;
            this.IsReflectCommandForWordAddedByUserCheckBox.CheckedChanged += new System.EventHandler(this.IsReflectCommandForWordAddedByUserCheckBox_CheckedChanged);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(287, 96);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 25);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // ReplaceCommandOptionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 128);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.IsReflectCommandForWordAddedByUserCheckBox);
            this.Controls.Add(this.IsNotifyWhenCommandExecutedCheckBox);
            this.Controls.Add(this.IsDisableCommandForShortlyStringCheckBox);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReplaceCommandOptionWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "読み替え設定コマンド設定";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Nothing is saved or rolled back here, because every change was already written when its
        /// box was toggled.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Writes on every toggle, so other code reading Setting sees the new value before the
        /// window closes.
        /// </summary>
        private void IsDisableCommandForShortlyStringCheckBox_CheckedChanged(object sender, EventArgs e) {
            GlobalValues.Setting.IsDisableCommandForShortlyString = this.IsDisableCommandForShortlyStringCheckBox.Checked;
        }

        private void IsNotifyWhenCommandExecutedCheckBox_CheckedChanged(object sender, EventArgs e) {
            GlobalValues.Setting.IsNotifyWhenCommandExecuted = this.IsNotifyWhenCommandExecutedCheckBox.Checked;
        }

        private void IsReflectCommandForWordAddedByUserCheckBox_CheckedChanged(object sender, EventArgs e) {
            GlobalValues.Setting.IsReflectCommandForWordAddedByUser = this.IsReflectCommandForWordAddedByUserCheckBox.Checked;
        }


    }

}
