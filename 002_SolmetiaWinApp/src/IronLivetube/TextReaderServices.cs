/*
 * Turns comments into spoken lines: Read fills a shared queue with text built from a settings
 * template, and a timer started by Start or Restart takes one item every three seconds and
 * launches the configured speech program with it. One lock guards the queue because Read and the
 * timer callback can run on different threads. Stop clears the queue but Suspend keeps it, so
 * Restart resumes the backlog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// コメントの読み上げAPIとして動作するクラスです
    /// </summary>
    public class TextReaderServices
    {
        #region フィールド宣言

        /// <summary>
        /// 読み上げ中かどうかを表します
        /// </summary>
        public bool IsEnable = false;
        /// <summary>
        /// 読み上げ文字列を一時的に格納するのに使用されるQueue(FIFO)型オブジェクトです
        /// </summary>
        private Queue<string> TextQueue = new Queue<string>();
        /// <summary>
        /// 読み上げタイマーを表すIDisposable型オブジェクトです
        /// </summary>
        private IDisposable ReadTimer = System.Reactive.Disposables.Disposable.Empty;
        /// <summary>
        /// ロック用
        /// </summary>
        private object SyncObj = new object();
        /// <summary>
        /// 読み上げを開始するにあたってはじめの一回目かどうかを表します
        /// </summary>
        private bool FirstPush = true;
        #endregion

        #region メソッド宣言

        /// <summary>
        /// 読み上げを開始します
        /// </summary>
        public void Start()
        {
            // With FirstPush reset, the next Read batch is dropped unless reading comments at
            // first is enabled.
            this.FirstPush = true;
            IsEnable = true;
            // A zero due time makes the first tick immediate; later ticks come every three
            // seconds.
            ReadTimer = Observable.Timer(TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(3)).Subscribe(_ =>
            {
                this.Elapsed();
            });
        }

        /// <summary>
        /// 読み上げを現在行っている場合に、停止を試行します
        /// </summary>
        public void Stop()
        {
            IsEnable = false;
            // IsEnable is cleared first, so a tick that starts after this returns at once.
            ReadTimer.Dispose();
            lock (SyncObj)
            {
                TextQueue.Clear();
            }
        }

        /// <summary>
        /// 読み上げが停止されている場合に、読み上げを開始します
        /// </summary>
        public void Restart()
        {
            this.IsEnable = true;
            ReadTimer = Observable.Timer(TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(3)).Subscribe(_ =>
            {
                this.Elapsed();
            });
        }

        /// <summary>
        /// 読み上げを停止します
        /// </summary>
        public void Suspend()
        {
            // Unlike Stop, the queue is kept, so Restart carries on with the waiting lines.
            IsEnable = false;
            ReadTimer.Dispose();
        }

        /// <summary>
        /// 読み上げに使用されるタイマーの定期的な実行メソッドです
        /// </summary>
        private void Elapsed()
        {
            if (!IsEnable) return;

            lock (SyncObj)
            {
                if (TextQueue.Count == 0)
                {
                    return;
                }

                // Speed grows with the backlog: 50 plus 50 per queued item, counting the one about
                // to be spoken, so 1 item gives 100, 3 give 200, and 5 or more reach the cap of
                // 300.
                int SpeakingSpeed = 50 + (int)(100 * TextQueue.Count * 0.5);
                if (SpeakingSpeed > 300)
                {
                    SpeakingSpeed = 300;
                }
                string parameter = string.Format("/T:0 /S:{0} /W:{1}", SpeakingSpeed, ToSpeechArgument(TextQueue.Dequeue()));

                try
                {
                    Process.Start(GlobalValues.Setting.SoftalkPath, parameter);
                }
                catch
                {
                    // A failed launch, such as a wrong program path, stops reading and clears the
                    // queue; Stop takes the same lock again, which C# locks allow on one thread.
                    this.Stop();
                }
            }
        }

        /// <summary>
        /// 読み上げ文字列を、読み上げソフトのスイッチとして解釈されない形に変換します
        /// </summary>
        private static string ToSpeechArgument(string text)
        {
            // Removing double quotes and turning slashes into full-width ones keeps the text from
            // adding quoting or being read as another switch; line breaks become spaces, so "a/b"
            // becomes a／b on one line.
            if (text == null) return "";
            return text.Replace("\"", "").Replace("/", "／").Replace("\r", " ").Replace("\n", " ");
        }

        /// <summary>
        /// 指定された一連のテキストの読み上げ文章キューへの登録を準備します
        /// </summary>
        /// <param name="text">読み上げを行うコメントの一覧を表す、IEnumerable(of LivetubeCommentData)型オブジェクトです</param>
        public void Read(IEnumerable<LivetubeCommentData> text)
        {
            // FirstPush is cleared only on a skipped batch; later batches are queued sorted by
            // Number, so lower numbers are spoken first.
            if (this.FirstPush && !GlobalValues.Setting.IsReadCommentAtFirst)
            {
                this.FirstPush = false;
            }
            else
            {
                (from d in text orderby d.Number ascending select d).ForEach(s => this.Read(s));
            }
        }

        public void Read(LivetubeCommentData comment)
        {
            if(!GlobalValues.Setting.IsEnableReading) return;
            lock (SyncObj)
            {
                string Template = GlobalValues.Setting.ReadingTemplate;
                Template = Template.Replace("{ResID}", comment.Number.ToString()).Replace("{NanashiID}", comment.ID);

                if (comment.Name != "")
                {
                    // Every {Writer[x]} becomes the poster's name followed by x, so name A with
                    // {Writer[さん]} gives Aさん; an empty name removes the whole token, suffix
                    // included.
                    Template = Regex.Replace(Template, "{Writer\\[(.*?)\\]}", m => comment.Name + m.Groups[1].Value);
                }
                else
                {
                    Template = Regex.Replace(Template, "{Writer\\[(.*?)\\]}", "");
                }

                if (Regex.IsMatch(Template, "{PostDate\\[(.*?)\\]}"))
                {
                    // Only the first token's format is used, and it fills every {PostDate[...]},
                    // so {PostDate[HH:mm]} gives a time such as 21:05.
                    var Format = Regex.Match(Template, "{PostDate\\[(.*?)\\]}").Groups[1].Value;
                    Template = Regex.Replace(Template, "{PostDate\\[(.*?)\\]}", comment.PostedDate.ToString(Format));
                }

                // The text goes in last, so tokens written in a comment are read as they are.
                Template = Template.Replace("{PostText}", comment.Text);
                TextQueue.Enqueue(Template);
            }
        }
        #endregion
    }
}
