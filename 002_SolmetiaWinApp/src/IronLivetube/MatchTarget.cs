namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// ルールを照合する対象を表します。
    /// </summary>
    public enum MatchTarget
    {
        Author,
        Title,
        Tags
    }
}
