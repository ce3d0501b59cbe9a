namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// コマンド機能を提供するクラスです。
    /// </summary>
    public class CommandHelper
    {
    }
}
