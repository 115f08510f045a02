/*
 * Runs RestSharp requests as tasks that end on the client timeout or on a cancellation token. Each
 * call queues work on the thread pool. That work starts the callback-based request, ties the token
 * to aborting it, and waits on an AutoResetEvent that the completion callback sets. If that wait
 * times out before any response arrives, the request is aborted. The returned task only ever gets
 * a result, never an exception: null when cancelled, when the response is null or when it carries
 * an ErrorException, otherwise the response itself. The generic pair repeats the same steps with a
 * typed response.
 */
using RestSharp;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace PrinoZa.WebServices
{
    public static class Extensions
    {
        /// <summary>
        /// Passes CancellationToken.None to the token overload, so only the client timeout can end
        /// a stalled request.
        /// </summary>
        public static Task<IRestResponse> ExecuteTaskAsyncWithTimeout(this RestClient client, RestRequest request)
        {
            return ExecuteTaskAsyncWithTimeout(client, request, CancellationToken.None);
        }

        public static Task<IRestResponse> ExecuteTaskAsyncWithTimeout(this RestClient client, RestRequest request,
            CancellationToken token)
        {
            // Completed from the RestSharp callback; TrySetResult returns false instead of
            // throwing if the task already has a result.
            var taskCompletionSource = new TaskCompletionSource<IRestResponse>();

            ThreadPool.QueueUserWorkItem(param =>
            {
                // The completion callback sets this, so the timed wait below ends with timedOut
                // false instead of aborting.
                var waitHandle = new AutoResetEvent(false);
                var registration = new CancellationTokenRegistration();

                void complete(IRestResponse response)
                {
                    waitHandle.Set();
                    registration.Dispose();

                    // Cancellation is checked before the response, so a request aborted through
                    // the token yields null even if a response object came back.
                    if(token.IsCancellationRequested || response == null)
                    {
                        taskCompletionSource.TrySetResult(null);
                        return;
                    }

                    if(response.ErrorException != null)
                    {
                        taskCompletionSource.TrySetResult(null);
                        return;
                    }

                    // Responses whose ResponseStatus is not Completed are returned as they are,
                    // which leaves callers to inspect the status.
                    if(response.ResponseStatus != ResponseStatus.Completed)
                    {
                        taskCompletionSource.TrySetResult(response);
                        return;
                    }
                    taskCompletionSource.TrySetResult(response);
                }

                var handler = client.ExecuteAsync(request, complete);
                // The abort method only works when this task is not registered for the clients' http token cancel event
                // ... and also this registration must occur after the call to ExecuteAsync.
                registration = token.Register(handler.Abort);

                // Is not needed to dispose the registered wait handle because its callback is executed only once.
                RegisteredWaitHandle registeredWaitHandle = null;
                // Waits once, since executeOnlyOnce is true. A Timeout of 5000 gives a five second
                // wait, while 0 or less becomes -1, an infinite wait that only completion ends.
                registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(waitHandle, (state, timedOut) =>
                {
                    // Release the handle
                    registeredWaitHandle?.Unregister(state as WaitHandle);

                    // This callback runs on both signal and timeout, and HaveResponse keeps it
                    // from aborting a request whose response was already received.
                    if (timedOut && !handler.WebRequest.HaveResponse)
                    {
                        handler.Abort();
                    }
                }, waitHandle, client.Timeout > 0 ? client.Timeout : -1, true);
            });

            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Generic counterpart of the overload above; T must have a public parameterless
        /// constructor.
        /// </summary>
        public static Task<IRestResponse<T>> ExecuteTaskAsyncWithTimeout<T>(this RestClient client, RestRequest request)
            where T : new()
        {
            return ExecuteTaskAsyncWithTimeout<T>(client, request, CancellationToken.None);
        }

        /// <summary>
        /// Mirrors the non-generic method step for step, with ExecuteAsync&lt;T&gt; giving a typed
        /// response, so changes to one should be made to the other as well.
        /// </summary>
        public static Task<IRestResponse<T>> ExecuteTaskAsyncWithTimeout<T>(this RestClient client, RestRequest request,
            CancellationToken token)
            where T : new()
        {
            var taskCompletionSource = new TaskCompletionSource<IRestResponse<T>>();

            ThreadPool.QueueUserWorkItem(param =>
            {
                var waitHandle = new AutoResetEvent(false);
                var registration = new CancellationTokenRegistration();

                void complete(IRestResponse<T> response)
                {
                    waitHandle.Set();
                    registration.Dispose();

                    if (token.IsCancellationRequested || response == null)
                    {
                        taskCompletionSource.TrySetResult(null);
                        return;
                    }

                    if (response.ErrorException != null)
                    {
                        taskCompletionSource.TrySetResult(null);
                        return;
                    }

                    if (response.ResponseStatus != ResponseStatus.Completed)
                    {
                        taskCompletionSource.TrySetResult(response);
                        return;
                    }
                    taskCompletionSource.TrySetResult(response);
                }

                var handler = client.ExecuteAsync<T>(request, complete);
                // The abort method only works when this task is not registered for the clients' http token cancel event
                // ... and also this registration must occur after the call to ExecuteAsync.
                registration = token.Register(handler.Abort);

                // Is not needed to dispose the registered wait handle because its callback is executed only once.
                RegisteredWaitHandle registeredWaitHandle = null; 
                registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(waitHandle, (state, timedOut) =>
                {
                     // Release the handle
                     registeredWaitHandle?.Unregister(state as WaitHandle);

                    if (timedOut && !handler.WebRequest.HaveResponse)
                    {
                        handler.Abort();
                    }
                }, waitHandle, client.Timeout > 0 ? client.Timeout : -1, true);
            });

            return taskCompletionSource.Task;
        }
    }
}
