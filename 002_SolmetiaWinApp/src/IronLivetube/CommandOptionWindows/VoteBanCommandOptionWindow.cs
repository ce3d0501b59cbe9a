/*
 * Shows a fixed-size dialog for the vote-ban command options and keeps GlobalValues.Setting in
 * step with it. The constructor builds the controls, then copies the vote count, the period and
 * the two switches from the setting into them. From then on each ValueChanged or CheckedChanged
 * handler writes its control's value straight back to the setting, so there is no separate save
 * step and OK only closes the window. The period input is enabled only while its checkbox is
 * checked.
 */
using System;
using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube.CommandOptionWindows
{
    // VoteBanCommandOptionWindow クラス
    public class VoteBanCommandOptionWindow : Form
    {
        #region フィールド
        // 投票BANコマンドが実行される投票数を入力するテキストボックス。
        private NumericUpDown ExecuteCommandBorderTextBox;
        private Label label1;
        // 同じIDおよびホスト名での投票かどうかの判定を行うかのチェックボックス。
        private CheckBox IsCheckOverlapByIDAndHostCheckBox;
        // 投票BANの有効時間を設定するかのチェックボックス。
        private CheckBox IsSetValidityPeriodCheckBox;
        private Label label2;
        // 投票BANの有効時間を入力するテキストボックス。
        private NumericUpDown VoteValidityPeriodTextBox;
        private Label label3;
        private Button OKButton;

        // オプションウィンドウのコンテナ。
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region コンストラクタ
        // オプションウィンドウを生成します。
        public VoteBanCommandOptionWindow ()
        {
            // オプションウィンドウのコントロールを初期化します。
            this.InitializeComponent ();

            // 各コントロールの状態を初期化します。
            this.ExecuteCommandBorderTextBox.Value = ( decimal ) GlobalValues.Setting.ExecuteCommandBorder;
            // Assigning Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so the
            // stored period must lie in 1 to 60 and the vote count in 1 to 100, with 100 being the
            // NumericUpDown default Maximum because none is set. A value that differs from the
            // designer default raises ValueChanged, which writes the same number back to the
            // setting.
            this.VoteValidityPeriodTextBox.Value = ( decimal ) GlobalValues.Setting.VoteValidityPeriod;
            // Assigning Checked raises CheckedChanged only when it differs from the designer
            // default of false. The handler then writes the same value back to
            // GlobalValues.Setting, so the period box is enabled here as well.
            this.IsCheckOverlapByIDAndHostCheckBox.Checked = GlobalValues.Setting.IsCheckOverlapByIDAndHost;
            this.IsSetValidityPeriodCheckBox.Checked = GlobalValues.Setting.IsSetValidityPeriod;
            // Needed for the false case: Checked stays at false, CheckedChanged never fires, and
            // without this line the period box would keep its designer default of Enabled = true.
            this.VoteValidityPeriodTextBox.Enabled = GlobalValues.Setting.IsSetValidityPeriod;
        }
        #endregion
        
        #region イベントハンドラ
        // OKボタンがクリックされたとき、オプションウィンドウを閉じます。
        private void OKButton_Click ( object sender , EventArgs e )
        {
            // Every change has already been written to the setting by the handlers below, so
            // closing keeps it. No path here restores the earlier values.
            this.Close ();
        }

        // 投票BANコマンドが実行される投票数を入力するテキストボックスの値が変更されたとき、その値を設定に格納します。
        private void ExecuteCommandBorderTextBox_ValueChanged ( object sender , EventArgs e )
        {
            // DecimalPlaces is left at its default of 0, so the value is a whole number in 1 to
            // 100 and fits the uint cast unchanged. For example, entering 3 stores 3u.
            GlobalValues.Setting.ExecuteCommandBorder = ( uint ) this.ExecuteCommandBorderTextBox.Value;
        }

        // 同じIDおよびホスト名での投票かどうかの判定を行うかのチェックボックスの値が変更されたとき、その値を設定に格納します。
        private void IsCheckOverlapByIDAndHostCheckBox_CheckedChanged ( object sender , EventArgs e )
        {
            GlobalValues.Setting.IsCheckOverlapByIDAndHost = this.IsCheckOverlapByIDAndHostCheckBox.Checked;
        }

        // 投票BANの有効時間を設定するかのチェックボックスの値が変更されたとき、その値を設定に格納、
        // 投票BANの有効時間を入力するテキストボックスの有効/無効をチェックボックスの値と連動するよう変更します。
        private void IsSetValidityPeriodCheckBox_CheckedChanged ( object sender , EventArgs e )
        {
            // The flag is stored first, then the period box follows it. Turning the flag off only
            // disables the box, and the last period value stays in the setting.
            GlobalValues.Setting.IsSetValidityPeriod = this.IsSetValidityPeriodCheckBox.Checked;

            // This is equivalent to Enabled = Checked. For example, checked gives an editable box
            // and unchecked gives a greyed box.
            if ( this.IsSetValidityPeriodCheckBox.Checked )
            {
                this.VoteValidityPeriodTextBox.Enabled = true;
            }
            else
            {
                this.VoteValidityPeriodTextBox.Enabled = false;
            }
        }
        
        // 投票BAN有効時間を入力するテキストボックスの値が変更されたとき、その値を設定に格納します。
        private void VoteValidityPeriodTextBox_ValueChanged ( object sender , EventArgs e )
        {
            // The designer limits keep this in 1 to 60 whole minutes, so the uint cast never
            // truncates or goes negative. For example, 15 stores 15u.
            GlobalValues.Setting.VoteValidityPeriod = ( uint ) this.VoteValidityPeriodTextBox.Value;
        }
        #endregion

        #region オーバーライドされているメソッド
        /// <summary>
        /// disposing is true when this is called through Dispose() rather than from the finalizer,
        /// and only then are managed components released. base.Dispose then disposes the form and
        /// its child controls.
        /// </summary>
        protected override void Dispose ( bool disposing )
        {
            if ( ( disposing ) && ( this.components != null ) )
            {
                this.components.Dispose ();
            }
            base.Dispose ( disposing );
        }
        #endregion

        #region コントロールの初期化メソッド
        /// <summary>
        /// Must run before the constructor touches any control, because every control field is null
        /// until it is assigned here.
        /// </summary>
        private void InitializeComponent ()
        {
            this.ExecuteCommandBorderTextBox = new NumericUpDown ();
            this.label1 = new Label ();
            this.IsCheckOverlapByIDAndHostCheckBox = new CheckBox ();
            this.IsSetValidityPeriodCheckBox = new CheckBox ();
            this.label2 = new Label ();
            this.VoteValidityPeriodTextBox = new NumericUpDown ();
            this.label3 = new Label ();
            this.OKButton = new Button ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.ExecuteCommandBorderTextBox ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.VoteValidityPeriodTextBox ) ).BeginInit ();
            // Layout stays suspended while the properties are set, and it is applied once by
            // ResumeLayout and PerformLayout at the end.
            this.SuspendLayout ();
            // 
            // ExecuteCommandBorderTextBox
            // 
            this.ExecuteCommandBorderTextBox.Location = new System.Drawing.Point ( 241 , 30 );
            // decimal(int[]) takes the low, middle and high 32-bit parts plus a flags word, so
            // {1,0,0,0} is the whole number 1. As a result, zero votes cannot be entered.
            this.ExecuteCommandBorderTextBox.Minimum = new decimal ( new int[] {
            1,
            0,
            0,
            0} );
            this.ExecuteCommandBorderTextBox.Name = "ExecuteCommandBorderTextBox";
            this.ExecuteCommandBorderTextBox.Size = new System.Drawing.Size ( 50 , 25 );
            this.ExecuteCommandBorderTextBox.TabIndex = 1;
            this.ExecuteCommandBorderTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // The initial Value of 1 is set before ValueChanged is attached a few lines below, so
            // it never reaches the setting. The constructor's value then replaces it.
            this.ExecuteCommandBorderTextBox.Value = new decimal ( new int[] {
            1,
            0,
            0,
            0} );
            this.ExecuteCommandBorderTextBox.ValueChanged += new EventHandler ( this.ExecuteCommandBorderTextBox_ValueChanged );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point ( 297 , 32 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size ( 20 , 18 );
            this.label1.TabIndex = 2;
            // Unit label shown after the vote count box, meaning votes.
            this.label1.Text = "票";
            // 
            // IsCheckOverlapByIDAndHostCheckBox
            // 
            this.IsCheckOverlapByIDAndHostCheckBox.AutoSize = true;
            this.IsCheckOverlapByIDAndHostCheckBox.Location = new System.Drawing.Point ( 12 , 61 );
            this.IsCheckOverlapByIDAndHostCheckBox.Name = "IsCheckOverlapByIDAndHostCheckBox";
            this.IsCheckOverlapByIDAndHostCheckBox.Size = new System.Drawing.Size ( 351 , 22 );
            this.IsCheckOverlapByIDAndHostCheckBox.TabIndex = 3;
            this.IsCheckOverlapByIDAndHostCheckBox.Text = "投票時nanashiidまたはtraceipによる個人判別を行う (推奨)";
            this.IsCheckOverlapByIDAndHostCheckBox.UseVisualStyleBackColor = true;
            // No Checked value is set in this method, so the checkbox handlers see only the
            // constructor's assignments and user clicks.
            this.IsCheckOverlapByIDAndHostCheckBox.CheckedChanged += new EventHandler ( this.IsCheckOverlapByIDAndHostCheckBox_CheckedChanged );
            // 
            // IsSetValidityPeriodCheckBox
            // 
            this.IsSetValidityPeriodCheckBox.AutoSize = true;
            this.IsSetValidityPeriodCheckBox.Location = new System.Drawing.Point ( 12 , 89 );
            this.IsSetValidityPeriodCheckBox.Name = "IsSetValidityPeriodCheckBox";
            this.IsSetValidityPeriodCheckBox.Size = new System.Drawing.Size ( 328 , 22 );
            this.IsSetValidityPeriodCheckBox.TabIndex = 4;
            this.IsSetValidityPeriodCheckBox.Text = "最初の票が入ってからの投票BANの有効時間を設定する";
            this.IsSetValidityPeriodCheckBox.UseVisualStyleBackColor = true;
            this.IsSetValidityPeriodCheckBox.CheckedChanged += new EventHandler ( this.IsSetValidityPeriodCheckBox_CheckedChanged );
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point ( 297 , 119 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size ( 20 , 18 );
            this.label2.TabIndex = 5;
            this.label2.Text = "分";
            // 
            // VoteValidityPeriodTextBox
            // 
            this.VoteValidityPeriodTextBox.Location = new System.Drawing.Point ( 241 , 117 );
            // {60,0,0,0} is 60, so the period runs from 1 to 60, shown in minutes by label2.
            this.VoteValidityPeriodTextBox.Maximum = new decimal ( new int[] {
            60,
            0,
            0,
            0} );
            this.VoteValidityPeriodTextBox.Minimum = new decimal ( new int[] {
            1,
            0,
            0,
            0} );
            this.VoteValidityPeriodTextBox.Name = "VoteValidityPeriodTextBox";
            this.VoteValidityPeriodTextBox.Size = new System.Drawing.Size ( 50 , 25 );
            this.VoteValidityPeriodTextBox.TabIndex = 6;
            this.VoteValidityPeriodTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // This default of 5 is set before the handler is attached below, so construction does
            // not overwrite the stored period with 5.
            this.VoteValidityPeriodTextBox.Value = new decimal ( new int[] {
            5,
            0,
            0,
            0} );
            this.VoteValidityPeriodTextBox.ValueChanged += new EventHandler ( this.VoteValidityPeriodTextBox_ValueChanged );
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point ( 9 , 9 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size ( 286 , 18 );
            this.label3.TabIndex = 7;
            this.label3.Text = "指定した票数に達した時にBANおよびBAN解除する";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point ( 277 , 148 );
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size ( 75 , 25 );
            this.OKButton.TabIndex = 8;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler ( this.OKButton_Click );
            // 
            // VoteBanCommandOptionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF ( 7F , 18F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size ( 364 , 180 );
            this.Controls.Add ( this.OKButton );
            this.Controls.Add ( this.label3 );
            this.Controls.Add ( this.VoteValidityPeriodTextBox );
            this.Controls.Add ( this.label2 );
            this.Controls.Add ( this.IsSetValidityPeriodCheckBox );
            this.Controls.Add ( this.IsCheckOverlapByIDAndHostCheckBox );
            this.Controls.Add ( this.label1 );
            this.Controls.Add ( this.ExecuteCommandBorderTextBox );
            this.Font = new System.Drawing.Font ( "メイリオ" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( ( byte ) ( 128 ) ) );
            // A fixed border and no maximize or minimize box keep the hand-placed coordinates
            // above valid at every window size the user can reach.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding ( 3 , 4 , 3 , 4 );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VoteBanCommandOptionWindow";
            this.ShowIcon = false;
            // With no icon and no taskbar entry, the window behaves as a subordinate dialog of the
            // main window.
            this.ShowInTaskbar = false;
            this.Text = "投票BANコマンド設定";
            ( ( System.ComponentModel.ISupportInitialize ) ( this.ExecuteCommandBorderTextBox ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.VoteValidityPeriodTextBox ) ).EndInit ();
            // ResumeLayout(false) skips the pending layout, so the PerformLayout call below runs
            // it exactly once with all controls in place.
            this.ResumeLayout ( false );
            this.PerformLayout ();

        }
        #endregion
    }
}
