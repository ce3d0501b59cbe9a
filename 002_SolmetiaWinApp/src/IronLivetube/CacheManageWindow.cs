/*
 * Shows a small fixed dialog with the cached comment count, the cached thumbnail count and the
 * process working set, and offers two actions: forcing a garbage collection and clearing the
 * caches held in GlobalValues. The constructor and both button handlers finish by calling
 * RefreshStatus, so the labels show the state after each action.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube
{
    public class CacheManageWindow : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label CachingCommentsCountLabel;
        private Label CachingThumbnailsCountLabel;
        private Label UsingMemoriesCountLabel;
        private Button CleanCachesButton;
        private Button RunGCButton;

        public CacheManageWindow()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because RefreshStatus writes to labels that are
            // created there and are null before it runs.
            this.RefreshStatus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RunGCButton_Click(object sender, EventArgs e)
        {
            // Forces a collection of all generations before the working set is read again, so the
            // memory figure can reflect what was freed.
            GC.Collect();
            this.RefreshStatus();
        }

        private void CleanCachesButton_Click(object sender, EventArgs e)
        {
            var ans = System.Windows.Forms.MessageBox.Show(
                "キャッシュのクリーンを実行すると、現在キャッシングされているデータがすべて削除されます。\nメモリ使用量は少なくなりますが、現在開発中の機能につき動作が不安定になるおそれがあります。実行しますか？",
                "警告",
                System.Windows.Forms.MessageBoxButtons.OKCancel,
                System.Windows.Forms.MessageBoxIcon.Warning,
                System.Windows.Forms.MessageBoxDefaultButton.Button2);

            // Cancel is the default button (Button2), so pressing Enter or closing the box leaves
            // the caches untouched.
            if (ans == System.Windows.Forms.DialogResult.OK)
            {
                // The counts are read again only after the clean, so the labels show what remains.
                GlobalValues.CallCleanCaches();
                this.RefreshStatus();
            }
        }

        private void RefreshStatus()
        {
            this.CachingCommentsCountLabel.Text = GlobalValues.CachingComments.ToString();
            this.CachingThumbnailsCountLabel.Text = GlobalValues.CachingThumbnails.ToString();
            // 1,536,500 bytes shows as "1500.5KB".
            using (var process = System.Diagnostics.Process.GetCurrentProcess())
                this.UsingMemoriesCountLabel.Text = string.Format("{0:f1}KB",
                                                             process.WorkingSet64 / 1024.0);
        }

        private void InitializeComponent()
        {
            
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.CachingCommentsCountLabel = new System.Windows.Forms.Label();
            this.CachingThumbnailsCountLabel = new System.Windows.Forms.Label();
            this.UsingMemoriesCountLabel = new System.Windows.Forms.Label();
            this.CleanCachesButton = new System.Windows.Forms.Button();
            this.RunGCButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Caching comments";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 18);
            this.label2.TabIndex = 1;
            this.label2.Text = "Caching thumbnails";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 18);
            this.label3.TabIndex = 2;
            this.label3.Text = "Using memories";
            // 
            // CachingCommentsCountLabel
            // 
            this.CachingCommentsCountLabel.AutoSize = true;
            this.CachingCommentsCountLabel.Location = new System.Drawing.Point(139, 9);
            this.CachingCommentsCountLabel.Name = "CachingCommentsCountLabel";
            this.CachingCommentsCountLabel.Size = new System.Drawing.Size(15, 18);
            this.CachingCommentsCountLabel.TabIndex = 3;
            this.CachingCommentsCountLabel.Text = "0";
            // 
            // CachingThumbnailsCountLabel
            // 
            this.CachingThumbnailsCountLabel.AutoSize = true;
            this.CachingThumbnailsCountLabel.Location = new System.Drawing.Point(139, 36);
            this.CachingThumbnailsCountLabel.Name = "CachingThumbnailsCountLabel";
            this.CachingThumbnailsCountLabel.Size = new System.Drawing.Size(15, 18);
            this.CachingThumbnailsCountLabel.TabIndex = 4;
            this.CachingThumbnailsCountLabel.Text = "0";
            // 
            // UsingMemoriesCountLabel
            // 
            this.UsingMemoriesCountLabel.AutoSize = true;
            this.UsingMemoriesCountLabel.Location = new System.Drawing.Point(139, 63);
            this.UsingMemoriesCountLabel.Name = "UsingMemoriesCountLabel";
            this.UsingMemoriesCountLabel.Size = new System.Drawing.Size(42, 18);
            this.UsingMemoriesCountLabel.TabIndex = 5;
            this.UsingMemoriesCountLabel.Text = "0.0KB";
            // 
            // CleanCachesButton
            // 
            this.CleanCachesButton.Location = new System.Drawing.Point(12, 94);
            this.CleanCachesButton.Name = "CleanCachesButton";
            this.CleanCachesButton.Size = new System.Drawing.Size(100, 25);
            this.CleanCachesButton.TabIndex = 7;
            this.CleanCachesButton.Text = "Clean caches";
            this.CleanCachesButton.UseVisualStyleBackColor = true;
            this.CleanCachesButton.Click += new System.EventHandler(this.CleanCachesButton_Click);
            // 
            // RunGCButton
            // 
            this.RunGCButton.Location = new System.Drawing.Point(118, 94);
            this.RunGCButton.Name = "RunGCButton";
            this.RunGCButton.Size = new System.Drawing.Size(100, 25);
            this.RunGCButton.TabIndex = 8;
            this.RunGCButton.Text = "Run GC";
            this.RunGCButton.UseVisualStyleBackColor = true;
            this.RunGCButton.Click += new System.EventHandler(this.RunGCButton_Click);
            // 
            // CacheManageWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(231, 130);
            this.Controls.Add(this.RunGCButton);
            this.Controls.Add(this.CleanCachesButton);
            this.Controls.Add(this.UsingMemoriesCountLabel);
            this.Controls.Add(this.CachingThumbnailsCountLabel);
            this.Controls.Add(this.CachingCommentsCountLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CacheManageWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "キャッシュ";
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }
    }
}
