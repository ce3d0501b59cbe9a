/*
 * Starts the application by loading settings and the shared loading image, running the main window
 * until it closes, then writing the settings back. Settings keeps these as static fields. It
 * stores SettingObject with BinaryFormatter in Settings.dat under the current directory, reading
 * it through SettingsBinder, which lets only a short list of type names through. Favorite,
 * Filtering and SettingObject are the serialized setting data. SendersWiki separately downloads a
 * web page and maps the sender names found in its links to their URLs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Solmetia.WinApp.IronLivetube.LSchedule;

namespace Solmetia.WinApp.IronLivetube.LSchedule
{
    internal static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Load runs before the window is created so both static fields are set; Save runs only
            // after Application.Run returns.
            Settings.Load();
            Application.Run(new MainWindow());
            // Save also disposes LoadingImage, so nothing may use it afterwards.
            Settings.Save();
        }
    }

    /// <summary>
    /// 設定固有のデータを保存し、必要に応じて読み込むクラスです。
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Lスケで使用される設定を表すオブジェクトを取得・設定します。
        /// </summary>
        public static SettingObject Setting;
        /// <summary>
        /// Lスケのリストビューで使用されるLoading画像を取得・設定します。
        /// </summary>
        public static System.Drawing.Image LoadingImage;


        /// <summary>
        /// 設定を読み込みます。
        /// </summary>
        public static void Load()
        {
            // Environment.CurrentDirectory is the process working directory, not necessarily the
            // executable's folder. On a first run OpenOrCreate makes an empty file; deserializing
            // it throws, and the catch falls back to defaults.
            using (var fs = new FileStream(Environment.CurrentDirectory + @"\Settings.dat", FileMode.OpenOrCreate, FileAccess.Read))
            {
                try
                {
                    var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter() { Binder = new SettingsBinder() };
                    Setting = (SettingObject)bf.Deserialize(fs);
                    if (Setting == null) Setting = new SettingObject();
                }
                catch
                {
                    // Any failure, including a type refused by SettingsBinder or a corrupt file,
                    // yields a fresh SettingObject.
                    Setting = new SettingObject();
                }
            }
            // This is outside the try, so a missing Loading.png makes Load throw.
            LoadingImage = System.Drawing.Image.FromFile(Path.Combine(Environment.CurrentDirectory, "Loading.png"));
        }

        /// <summary>
        /// 設定を保存します。
        /// </summary>
        public static void Save()
        {
            // FileMode.Create truncates the existing file before anything is written.
            using (var fs = new FileStream(Environment.CurrentDirectory + @"\Settings.dat", FileMode.Create, FileAccess.Write))
            {
                try
                {
                    var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bf.Serialize(fs, Setting);
                }
                catch (IOException)
                {
                    // An IOException ends Save early, skipping the LoadingImage disposal; other
                    // exceptions propagate to Main.
                    return;
                }
            }
            LoadingImage.Dispose();
        }
    }

    /// <summary>
    /// 設定ファイルの読み込み時に、設定で使用される型だけを復元するバインダーです。
    /// </summary>
    internal sealed class SettingsBinder : System.Runtime.Serialization.SerializationBinder
    {
        private const string OwnNamespace = "Solmetia.WinApp.IronLivetube.";

        /// <summary>
        /// BinaryFormatter asks the binder for each type it reads. Returning null keeps the
        /// formatter's own lookup for the listed names, and any other name throws, which Load's
        /// catch turns into default settings. The List`1 prefix admits the favorite and filter
        /// lists, whose element types lie in the application namespace.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName.StartsWith(OwnNamespace, StringComparison.Ordinal)
                || typeName.StartsWith("System.Collections.Generic.List`1[[" + OwnNamespace, StringComparison.Ordinal)
                || typeName == "System.Drawing.Color"
                || typeName == "System.Windows.Forms.View")
            {
                return null;
            }
            throw new System.Runtime.Serialization.SerializationException(typeName);
        }
    }

    /// <summary>
    /// お気に入り設定を表します。
    /// </summary>
    [Serializable]
    public class Favorite
    {
        /// <summary>
        /// お気に入りとして登録する文字列を表すstringを取得・設定します。
        /// </summary>
        public string FavoriteString { get; set; }
        /// <summary>
        /// マッチング対象を表すMatchTargetオブジェクトを取得・設定します。
        /// </summary>
        public MatchTarget Target { get; set; }
        /// <summary>
        /// マッチした場合に表示するテキストの色を表すColorオブジェクトを取得・設定します。
        /// </summary>
        public System.Drawing.Color TextColor { get; set; }
        /// <summary>
        /// マッチした場合にリストビューで表示される背景の色を表すColorオブジェクトを取得・設定します。
        /// </summary>
        public System.Drawing.Color BackgroundColor { get; set; }
        public Favorite() { }
    }

    /// <summary>
    /// 放送リストの配信フィルタ設定を表します。
    /// </summary>
    [Serializable]
    public class Filtering
    {
        /// <summary>
        /// フィルタリングとして登録する文字列を表すstringを取得・設定します。
        /// </summary>
        public string FilteringString { get; set; }
        /// <summary>
        /// マッチング対象を表すMatchTargetオブジェクトを取得・設定します。
        /// </summary>
        public MatchTarget Target { get; set; }
        public Filtering() { }
    }

    /// <summary>
    /// Lスケ固有の設定を保存するオブジェクトです。シリアライズ可能(バイナリ)です。
    /// </summary>
    [Serializable]
    public class SettingObject
    {
        /// <summary>
        /// 配信通知時の音声ファイルのパスを表すstringを取得・設定します。
        /// </summary>
        public string NotifySoundPath;
        /// <summary>
        /// 配信通知時のポップアップメッセージを表示するかどうかを示すboolを格納します。
        /// </summary>
        public bool IsNotifyOnPopUp;
        /// <summary>
        /// リストビューのソートをロックするかどうかを示すboolを格納します。
        /// </summary>
        public bool IsLockSort;
        /// <summary>
        /// リストビューの表示形式を表すViewを格納します。
        /// </summary>
        public View ViewMode = View.Details;
        /// <summary>
        /// タスクトレイに収納するかどうかを表すboolを格納します。
        /// </summary>
        public bool IsStoreTaskTray;
        /// <summary>
        /// IronLivetubeの実行ファイルのパスを格納したstringを格納します。
        /// </summary>
        public string IronLivetubePath;

        /// <summary>
        /// お気に入りを保存したListオブジェクトを取得・設定します。
        /// </summary>
        public List<Favorite> FavoriteList = new List<Favorite>();

        /// <summary>
        /// フィルタリングを保存したListオブジェクトを取得・設定します。
        /// </summary>
        public List<Filtering> FilteringList = new List<Filtering>();
    }
}

namespace Solmetia.WinApp.IronLivetube
{
    /// <summary>
    /// ニコ生ウィキから取得した配信者とチャンネルのリストを格納するためのクラスです。
    /// </summary>
    public class SendersWiki
    {
        /// <summary>
        /// 配信者名とチャンネルのリストを取得します。
        /// </summary>
        public Dictionary<string, Uri> SendersWikiList = new Dictionary<string,Uri>();

        /// <summary>
        /// ニコ生ウィキの配信者-チャンネルページの取得と解析を開始します。
        /// </summary>
        public SendersWiki()
        {
            // The download starts from the constructor, so SendersWikiList stays empty until it
            // completes, and stays empty if it fails.
            WebClient client = new WebClient() { Encoding = Encoding.UTF8 };
            client.DownloadStringCompleted += OnFinishedGetSendersWiki;
            client.DownloadStringAsync(new Uri("http://www30.atwiki.jp/livetube/pages/11.html"));
        }

        private void OnFinishedGetSendersWiki(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A match needs four spaces between the href and title attributes. Group 1 is the
                // link target and group 2 the title text before the space and parenthesised part,
                // so title="Name (x)" gives Name.
                var regex = new Regex("<a href=\"(.*?)\"    title=\"(.*?) \\((?:.*?)\\)\">(?:.*?)</a>");
                // The dictionary is replaced as a whole. ToDictionary keys on the sender name, so
                // the sequence it receives must not repeat a name.
                this.SendersWikiList = regex.Matches(e.Result).Cast<Match>()
                .Select(m => new { url = m.Groups[1].Value, sender = m.Groups[2].Value })
                .Distinct(xs => xs.sender)
                .ToDictionary(i => i.sender, i => new Uri(i.url));
            }
        }
    }
}
