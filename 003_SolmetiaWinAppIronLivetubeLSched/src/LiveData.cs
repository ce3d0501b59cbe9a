/*
 * Holds one broadcast's feed values and can fetch its thumbnail image in the background.
 * BeginGetThumbnail downloads on the thread pool. It then raises OnGetThumbnailFinished on the
 * synchronization context that was current when it was called. Two instances are equal when Title
 * and Author match, whatever their other values.
 */
using System;
using System.Drawing;
using System.Net;
using System.IO;
using System.Threading;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
namespace Solmetia.WinApp.IronLivetube.LSchedule
{
    public class LiveData
    {
        public event Action OnGetThumbnailFinished;
        public string Title { get; set; }
        public string Author { get; set; }
        public DateTime Start { get; set; }
        public Uri Url { get; set; }
        public string[] Tags { get; set; }
        public int Listeners { get; set; }
        public int Visitors { get; set; }
        public int Comments { get; set; }
        public Uri ThumbnailUrl { get; set; }
        public Image Thumbnail { get; set; }
        public void BeginGetThumbnail()
        {
            // Observable.Start yields one value whenever the action returns normally, including
            // the early return on WebException, so the event still fires when Thumbnail was not
            // set.
            Observable.Start(() =>
            {
                using (WebClient client = new WebClient())
                {
                    try
                    {
                        // Copied: an image read from a stream needs the stream open while used.
                        using (Stream st = client.OpenRead(ThumbnailUrl))
                        using (Image image = Image.FromStream(st))
                        {
                            Thumbnail = new Bitmap(image);
                        }
                    }
                    catch (WebException)
                    {
                        return;
                    }
                }
            }, Scheduler.ThreadPool)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(_ => NotifyOnGetThumbnailFinished());
        }
        protected virtual void NotifyOnGetThumbnailFinished()
        {
            if (OnGetThumbnailFinished != null) OnGetThumbnailFinished.Invoke();
        }

        public override bool Equals(object obj)
        {
            LiveData live = obj as LiveData;
            if (live == null) return false;
            // Counts, start time and URLs are ignored, so a broadcast whose counts changed between
            // polls still equals its earlier instance; LiveDataBase's Except calls rely on this
            // together with GetHashCode.
            return this.Title == live.Title && this.Author == live.Author;
        }
        public override int GetHashCode()
        {
            return Title.GetHashCode() ^ Author.GetHashCode(); 
        }
    }
}
