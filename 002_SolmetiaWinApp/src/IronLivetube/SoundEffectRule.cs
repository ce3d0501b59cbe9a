/*
 * Holds one rule that pairs a sound file path with a condition text and two flags for how the
 * condition is matched. The properties only store and return their fields; nothing here reads the
 * file or tests comments.
 */
namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// サウンドエフェクトを再生するルールを表すクラスです
    /// </summary>
    public class SoundEffectRule
    {
        private string _SoundFilePath;
        private string _PlaySoundEffectCondition;
        /// <summary>
        /// ExactMatch and IsUseRegularExpression are separate flags, so both can be true at once;
        /// this class does not choose between them.
        /// </summary>
        private bool _ExactMatch;
        private bool _IsUseRegularExpression;

        /// <summary>
        /// ルールに沿ったコメントがあったときに鳴らす音のファイルパスを取得/設定します
        /// </summary>
        public string SoundFilePath
        {
            get { return _SoundFilePath; }
            set { _SoundFilePath = value; }
        }
        /// <summary>
        /// サウンドエフェクトを鳴らす条件を取得/設定します
        /// </summary>
        public string PlaySoundEffectCondition
        {
            get { return _PlaySoundEffectCondition; }
            set { _PlaySoundEffectCondition = value; }
        }
        /// <summary>
        /// サウンドエフェクトの条件に、完全に一致するかどうかを取得/設定します
        /// </summary>
        public bool ExactMatch
        {
            get { return _ExactMatch; }
            set { _ExactMatch = value; }
        }
        /// <summary>
        /// 正規表現を使用するかどうかを取得/設定します
        /// </summary>
        public bool IsUseRegularExpression
        {
            get { return _IsUseRegularExpression; }
            set { _IsUseRegularExpression = value; }
        }
    }
}
