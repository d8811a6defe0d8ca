// Stand-in for a phone's main (UI) thread: one thread that runs posted work in order, with a
// SynchronizationContext so awaits in the app come back to it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Host
{
    public static class UiThread
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static Thread _thread;
        private static int _busy;
        private static DateTime _lastWork = DateTime.UtcNow;

        public static bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>
        /// Exceptions that reached the loop unhandled; on a phone each would end the app.
        /// </summary>
        public static List<Exception> Unhandled { get; } = new List<Exception>();

        public static void Start()
        {
            if (_thread != null)
                return;

            _thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            _thread.Start();
        }

        public static void Post(Action action)
        {
            Interlocked.Increment(ref _busy);
            Queue.Add(action);
        }

        /// <summary>
        /// Runs the work on the UI thread and waits for it, awaits included.
        /// </summary>
        public static T Invoke<T>(Func<Task<T>> work)
        {
            var done = new TaskCompletionSource<T>();
            Post(async () =>
            {
                try
                {
                    done.SetResult(await work());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public static void Invoke(Action work) => Invoke<bool>(() => { work(); return Task.FromResult(true); });

        public static void Invoke(Func<Task> work) => Invoke<bool>(async () => { await work(); return true; });

        /// <summary>
        /// Waits until the UI thread has had no work for quietMs, or timeoutMs has passed.
        /// </summary>
        public static void WaitIdle(int quietMs = 300, int timeoutMs = 15000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < end)
            {
                if (Volatile.Read(ref _busy) == 0 && (DateTime.UtcNow - _lastWork).TotalMilliseconds >= quietMs)
                    return;
                Thread.Sleep(20);
            }
        }

        private static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext());
            foreach (var action in Queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    lock (Unhandled)
                        Unhandled.Add(e);
                    Console.WriteLine($"[UI] unhandled: {e}");
                }
                finally
                {
                    _lastWork = DateTime.UtcNow;
                    Interlocked.Decrement(ref _busy);
                }
            }
        }

        private class UiSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => UiThread.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsCurrent)
                    d(state);
                else
                    UiThread.Invoke(() => d(state));
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
