using System;
using System.Drawing;

namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// コメントデータを表すクラスです
    /// </summary>
    public class LivetubeCommentData
    {
        private Image _UserThumbnail;
        private int _Number;
        private bool _ContributorCanBroadcasting;
        private string _Name;
        private string _ID;
        private string _Text;
        private DateTime _PostedDate;
        private string _Host;
        private bool _IsBanned;

        /// <summary>
        /// ユーザーのサムネイルを取得/設定します
        /// </summary>
        public Image UserThumbnail
        {
            get { return _UserThumbnail; }
            set { _UserThumbnail = value; }
        }
        /// <summary>
        /// レス番号を取得/設定します
        /// </summary>
        public int Number
        {
            get { return _Number; }
            set { _Number = value; }
        }
        /// <summary>
        /// コントリビュータからのコメントであるかどうかを取得/設定します
        /// </summary>
        public bool ContributorCanBroadcasting
        {
            get { return _ContributorCanBroadcasting; }
            set { _ContributorCanBroadcasting = value; }
        }
        /// <summary>
        /// コメント投稿者の名前を取得/設定します
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// IDを取得/設定します
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// コメント内容を取得/設定します
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        /// <summary>
        /// 投稿日時を取得/設定します
        /// </summary>
        public DateTime PostedDate
        {
            get { return _PostedDate; }
            set { _PostedDate = value; }
        }
        public string Host
        {
            get { return _Host; }
            set { _Host = value; }
        }
        public bool IsBanned
        {
            get { return _IsBanned; }
            set { _IsBanned = value; }
        }

        /// <summary>
        /// Two comments are equal when number, name and text match. The thumbnail, ID, date, host
        /// and ban flag are ignored, so two posts with the same number, name and text count as
        /// duplicates even if their IDs or dates differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            LivetubeCommentData other;
            if (!(obj is LivetubeCommentData))
            {
                return false;
            }
            other = obj as LivetubeCommentData;
            // The "is" check above guarantees that other is not null. Strings are compared by value
            // and are case-sensitive.
            return other.Number == this.Number && other.Name == this.Name && other.Text == this.Text;
        }

        /// <summary>
        /// Made of the same number, name and text as Equals, so equal comments hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Number.GetHashCode() ^ (Name ?? "").GetHashCode() ^ (Text ?? "").GetHashCode();
        }
    }
}
