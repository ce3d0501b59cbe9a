namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// コメントを取得する Livetube のサーバーを表します。
    /// </summary>
    public enum LivetubeServers
    {
        Default,
        H,
        Large03,
        Large04,
        Large05,
        Tes01
    }
}
