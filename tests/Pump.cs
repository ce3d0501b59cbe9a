using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The calling thread's context while it lives: what WebClient and Rx post back waits until
    /// Until runs it on this thread. (Mono's WindowsFormsSynchronizationContext posts to the thread
    /// that made the process's first control, which a test thread need not be.)
    /// </summary>
    sealed class Pump : SynchronizationContext, IDisposable
    {
        readonly SynchronizationContext Saved = Current;
        readonly ConcurrentQueue<Action> Posted = new ConcurrentQueue<Action>();

        public Pump() { SetSynchronizationContext(this); }
        public void Dispose() { SetSynchronizationContext(Saved); }
        public override void Post(SendOrPostCallback d, object state) { Posted.Enqueue(() => d(state)); }

        void Run()
        {
            Action posted;
            while (Posted.TryDequeue(out posted)) posted();
        }

        /// <summary>
        /// Runs what was posted to the pump (by default the current context, if a pump) and the
        /// window messages until done holds, 20 seconds at the most.
        /// </summary>
        public static void Until(Func<bool> done, Pump pump = null)
        {
            var end = DateTime.UtcNow.AddSeconds(20);
            while (!done() && DateTime.UtcNow < end)
            {
                (pump ?? Current as Pump)?.Run();
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>
        /// A private field of a form.
        /// </summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Calls a private handler; with no arguments, as a click (null, EventArgs.Empty).
        /// </summary>
        public static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }
    }
}
