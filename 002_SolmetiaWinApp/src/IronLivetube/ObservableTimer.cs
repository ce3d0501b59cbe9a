/*
 * Produces a shared tick count whose period can change while it runs. A BehaviorSubject holds the
 * current period, and setting Interval ends the running timer and restarts the count from zero
 * with the new period. The published sequence emits nothing until Start connects it; Stop
 * disconnects it, and a later Start begins again with the due time and current period.
 */
namespace Solmetia.WinApp.IronLivetube
{
    using System;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;

    public sealed class ObservableTimer : IObservable<long>, IDisposable
    {
        readonly BehaviorSubject<TimeSpan> WhenPeriodChanges;
        readonly IConnectableObservable<long> Timer;

        public TimeSpan Interval
        {
            // BehaviorSubject replays its latest value on subscription, so First returns the
            // current period without waiting.
            get { return WhenPeriodChanges.First(); }

            set { WhenPeriodChanges.OnNext(value); }
        }

        public ObservableTimer(TimeSpan dueTime, TimeSpan period)
        {
            WhenPeriodChanges = new BehaviorSubject<TimeSpan>(period);
            Timer = Start(dueTime, WhenPeriodChanges).Publish();
        }

        static IObservable<long> Start(TimeSpan dueTime, IObservable<TimeSpan> whenPeriodChanges)
        {
            // Skip(1) drops the value replayed on subscription, so only a later period change ends
            // a running timer.
            var nextPeriod = whenPeriodChanges.Skip(1);

            // dueTime applies only to this first phase; when Concat then subscribes to the
            // subject, the latest period is replayed and Interval starts with it.
            return whenPeriodChanges.Take(1)
                                    .SelectMany(period => Observable.Timer(dueTime, period), (period, time) => time)
                                    .TakeUntil(nextPeriod)
                                    .Concat(whenPeriodChanges.SelectMany(period => Observable.Interval(period)
                                                                                             .TakeUntil(nextPeriod),
                                                                         (period, time) => time));
        }

        IDisposable Connection;

        public void Start()
        {
            if (Connection == null)
            {
                lock (Timer)
                {
                    if (Connection == null)
                    {
                        Connection = Timer.Connect();
                    }
                }
            }
        }

        public void Stop()
        {
            lock (Timer)
            {
                if (Connection != null)
                {
                    Connection.Dispose();
                    Connection = null;
                }
            }
        }

        public IDisposable Subscribe(IObserver<long> observer)
        {
            // Ticks are delivered on the synchronization context of the thread that calls Subscribe.
            return Timer.ObserveOn(System.Threading.SynchronizationContext.Current)
                        .Subscribe(observer);
        }

        void IDisposable.Dispose()
        {
            Stop();
        }
    }    
}
