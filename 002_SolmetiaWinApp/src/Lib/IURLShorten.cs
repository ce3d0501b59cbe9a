/*
 * Declares a disposable contract for shortening and expanding a Uri, both as a call that returns
 * the resulting Uri and as a Begin/End method pair. Each direction has its own event, whose
 * handlers receive ShortenURLFinishedEventArgs or ExpandURLFinishedEventArgs.
 */
using System;

namespace Solmetia.WinApp.Lib
{
    /// <summary>
    /// ShortenURLFinished イベントを処理するメソッドを表します。
    /// </summary>
    public delegate void ShortenURLFinishedEventHandler(object sender, ShortenURLFinishedEventArgs e);

    /// <summary>
    /// ExpandURLFinished イベントを処理するメソッドを表します。
    /// </summary>
    public delegate void ExpandURLFinishedEventHandler(object sender, ExpandURLFinishedEventArgs e);

    /// <summary>
    /// URL短縮サービスを使ってURLを短縮/展開する機能を定義します。
    /// </summary>
    public interface IURLShorten : IDisposable
    {
        event ShortenURLFinishedEventHandler ShortenURLFinished;
        event ExpandURLFinishedEventHandler ExpandURLFinished;
        Uri ShortenURL(Uri url);
        Uri ExpandURL(Uri url);
        void BeginShortenURL(Uri url);
        void BeginExpandURL(Uri url);
        void EndShortenURL();
        void EndExpandURL();
    }
}
