using System.Windows.Forms;

namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// IronLivetube の設定を表します。GlobalValues が XML で保存・読み込みします。
    /// </summary>
    public class Settings
    {
        public SortOrder CommentsSortOrder { get; set; } = SortOrder.Ascending;
        /// <summary>
        /// ログイン時のクッキーです。ログアウト時は空の配列です。
        /// </summary>
        public string[] CredentialData { get; set; } = new string[0];
        public uint ExecuteCommandBorder { get; set; } = 5;
        public uint VoteValidityPeriod { get; set; } = 10;
        public LivetubeServers SelectedServer { get; set; } = LivetubeServers.Default;
        public int ShowCommentCount { get; set; } = 1000;
        public string LivetubeUserID { get; set; } = "";
        public string LivetubePassword { get; set; } = "";
        public string ReadingTemplate { get; set; } = "{ResID} {Writer[さん]} {PostText}";
        public string SoftalkPath { get; set; } = "";
        public bool IsCheckOverlapByIDAndHost { get; set; }
        public bool IsDisableCommandForShortlyString { get; set; }
        public bool IsEnableAutoScroll { get; set; } = true;
        public bool IsEnableCommand { get; set; }
        public bool IsEnableFiltering { get; set; }
        public bool IsEnableReading { get; set; }
        public bool IsEnableSoundEffect { get; set; }
        public bool IsLockSortOrder { get; set; }
        public bool IsNotifyWhenCommandExecuted { get; set; }
        public bool IsReadCommentAtFirst { get; set; }
        public bool IsReflectCommandForWordAddedByUser { get; set; }
        public bool IsSelectServer { get; set; }
        public bool IsSetValidityPeriod { get; set; }
        public bool IsShowAllComments { get; set; } = true;
        public bool IsShowGridLines { get; set; }
        public bool IsShowWindowMostTop { get; set; }
    }
}
