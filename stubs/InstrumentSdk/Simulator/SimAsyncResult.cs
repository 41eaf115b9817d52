// Stand-in for the instrument SDK: the asynchronous result of the simulated instruments. Its work
// and its callback run on the SynchronizationContext of the caller of Begin (the UI thread in the
// program), so the simulated state is only touched from there.
using System;
using System.Threading;

namespace InstrumentSdk.Simulator
{
    public sealed class SimAsyncResult : IAsyncResult
    {
        private readonly AsyncCallback _callback;
        private readonly SynchronizationContext _context;
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private object _result;
        private Exception _error;
        private Timer _timer;

        public SimAsyncResult(AsyncCallback callback, object state)
        {
            _callback = callback;
            _context = SynchronizationContext.Current;
            AsyncState = state;
        }

        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle { get { return _done; } }

        public bool CompletedSynchronously { get { return false; } }

        public bool IsCompleted { get; private set; }

        /// <summary>
        /// Runs the work on the caller's context after the delay, then completes with its result
        /// or with the exception it threw.
        /// </summary>
        public static SimAsyncResult Run(Func<object> work, AsyncCallback callback, object state, int delayMs = 0)
        {
            var asyncResult = new SimAsyncResult(callback, state);
            asyncResult.After(delayMs, () =>
            {
                object result;
                try
                {
                    result = work();
                }
                catch (Exception ex)
                {
                    asyncResult.Fail(ex);
                    return;
                }

                asyncResult.Complete(result);
            });
            return asyncResult;
        }

        public static SimAsyncResult Run(Action work, AsyncCallback callback, object state = null, int delayMs = 0)
        {
            return Run(() => { work(); return null; }, callback, state, delayMs);
        }

        /// <summary>Waits for the operation and returns its result, or throws its exception.</summary>
        public static T End<T>(IAsyncResult asyncResult)
        {
            var simResult = asyncResult as SimAsyncResult;
            if (simResult == null)
            {
                throw new ArgumentException("The result does not belong to this sensor.", "asyncResult");
            }

            simResult._done.WaitOne();
            if (simResult._error != null)
            {
                throw simResult._error;
            }

            return (T)simResult._result;
        }

        public static void End(IAsyncResult asyncResult)
        {
            End<object>(asyncResult);
        }

        /// <summary>Runs the action on the caller's context once the delay has passed.</summary>
        public void After(int delayMs, Action action)
        {
            if (delayMs <= 0)
            {
                Post(_context, action);
                return;
            }

            _timer = new Timer(_ => { _timer.Dispose(); Post(_context, action); }, null, Timeout.Infinite, Timeout.Infinite);
            _timer.Change(delayMs, Timeout.Infinite);
        }

        public void Complete(object result)
        {
            Finish(result, null);
        }

        public void Fail(Exception error)
        {
            Finish(null, error);
        }

        /// <summary>Posts to the context, or runs on the thread pool where there is none.</summary>
        public static void Post(SynchronizationContext context, Action action)
        {
            if (context != null)
            {
                context.Post(_ => action(), null);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(_ => action());
            }
        }

        /// <summary>Fails with the error if there is one, else completes with the result.</summary>
        public void Finish(object result, Exception error)
        {
            if (IsCompleted)
            {
                return;
            }

            _result = result;
            _error = error;
            IsCompleted = true;
            _done.Set();
            if (_callback != null)
            {
                Post(_context, () => _callback(this));
            }
        }
    }
}
