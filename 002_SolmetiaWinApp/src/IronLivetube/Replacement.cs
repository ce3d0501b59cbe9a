/*
 * Holds the settings of one text replacement rule as plain mutable values and does no matching or
 * replacing itself. Each property passes straight through to its private field with no checks, so
 * until set the strings are null, the flags false and the target the default MatchTarget value.
 */
namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// 置換ルールを表すクラス
    /// </summary>
    public class Replacement
    {
        /// <summary>
        /// Nothing here checks that Before is non-empty or, with IsUseRegex set, that it is a valid
        /// pattern.
        /// </summary>
        private string _Before;
        private string _After;
        private bool _AddedByUser;
        private MatchTarget _ReplacementTarget;
        private bool _IsApplyToListView;
        private bool _IsUseRegex;

        /// <summary>
        /// 置換対象の文字列を取得/設定します
        /// </summary>
        public string Before
        {
            get { return _Before; }
            set { _Before = value; }
        }
        /// <summary>
        /// 置換後の文字列を取得/設定します
        /// </summary>
        public string After
        {
            get { return _After; }
            set { _After = value; }
        }
        /// <summary>
        /// ユーザーが設定したかどうかを取得/設定します
        /// </summary>
        public bool AddedByUser
        {
            get { return _AddedByUser; }
            set { _AddedByUser = value; }
        }
        /// <summary>
        /// 置換ルールの適用対象を取得/設定します
        /// </summary>
        public MatchTarget ReplacementTarget
        {
            get { return _ReplacementTarget; }
            set { _ReplacementTarget = value; }
        }
        /// <summary>
        /// リストに適用するかどうかを取得/設定します
        /// </summary>
        public bool IsApplyToListView
        {
            get { return _IsApplyToListView; }
            set { _IsApplyToListView = value; }
        }
        /// <summary>
        /// 正規表現を使用するかどうかを取得/設定します
        /// </summary>
        public bool IsUseRegex
        {
            get { return _IsUseRegex; }
            set { _IsUseRegex = value; }
        }

    }
}
