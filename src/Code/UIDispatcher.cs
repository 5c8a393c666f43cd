/*
 * Lets code on any thread run an action on the UI thread's DispatcherQueue captured by Initialize.
 * The action runs inline when the caller is already on that thread and is queued otherwise,
 * through an extension that turns TryEnqueue into an awaitable Task.
 */
using Microsoft.UI.Dispatching;
using System;
using System.Threading.Tasks;

namespace WelbeTix.Code
{
    public static class UIDispatcher
    {
        private static DispatcherQueue _dispatcherQueue;

        /// <summary>
        /// Must run on the UI thread before any ExecuteAsync call; otherwise the stored queue is
        /// null or belongs to another thread.
        /// </summary>
        public static void Initialize ()
        {
            _dispatcherQueue = DispatcherQueue.GetForCurrentThread();
        }
        
        public static void ExecuteAsync(Action action)
        {
            InnerExecute(action);
        }

        static async Task InnerExecute(Action action)
        {
            if (_dispatcherQueue.HasThreadAccess)
            {
                action();
            }
            else
            {
                await _dispatcherQueue.EnqueueAsync(() => { action(); });
            }
        }
    }

    public static class DispatcherQueueExtensions
    {
        /// <summary>
        /// The returned Task completes when the action finishes, faults with the action's
        /// exception, or faults at once if TryEnqueue returns false.
        /// </summary>
        public static Task EnqueueAsync(this DispatcherQueue dispatcherQueue, Action action)
        {
            var tcs = new TaskCompletionSource<bool>();

            if (!dispatcherQueue.TryEnqueue(() =>
            {
                try
                {
                    action();
                    tcs.SetResult(true);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            })) 
            {
                tcs.SetException(new InvalidOperationException("Failed to enqueue action on the dispatcher queue."));
            }

            return tcs.Task;
        }
    }
}
