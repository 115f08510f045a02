using System.Threading;
using System.Threading.Tasks;
using RestSharp;

namespace RestSharp {
    /// <summary>
    /// These wrappers complete their task with a null result when the call is cancelled, fails with
    /// an exception or returns no response, so callers must check for null.
    /// </summary>
    public static class Extensions {
        /// <summary>Executes the specified HTTP request using timeout in milliseconds takes from RestClient</summary>
        /// <param name="client">The client to use for API calls</param>
        /// <param name="request">The request to execute asynchronously</param>
        public static Task<IRestResponse> ExecuteTaskAsyncWithTimeout(this RestClient client, RestRequest request)
        {
            return client.ExecuteTaskAsyncWithTimeout(request, CancellationToken.None);
        }

        /// <summary>Executes the specified HTTP request using timeout in milliseconds takes from RestClient</summary>
        /// <param name="client">The client to use for API calls</param>
        /// <param name="request">The request to execute asynchronously</param>
        /// <param name="token">The CancellationToken to use</param>
        public static Task<IRestResponse> ExecuteTaskAsyncWithTimeout(this RestClient client, RestRequest request, CancellationToken token)
        {
            // The result is set only from the RestSharp callback, and TrySetResult keeps any
            // second completion from throwing.
            var taskCompletionSource = new TaskCompletionSource<IRestResponse>();
            // The work is queued to the thread pool, so the caller gets the task back at once,
            // even before ExecuteAsync has started.
            ThreadPool.QueueUserWorkItem( _ =>
            {
                var waitHandle = new AutoResetEvent(false);
                // This stays default until token.Register runs below. If the callback fires first,
                // disposing the default registration does nothing.
                CancellationTokenRegistration registration = default(CancellationTokenRegistration);

                var handler = client.ExecuteAsync(request, response =>
                {
                    // Signalling the handle wakes the registered wait with timedOut false, so the
                    // timeout path does not abort a finished request.
                    waitHandle.Set();
                    // The cancel callback is dropped once a response exists, so later cancellation
                    // no longer calls Abort.
                    registration.Dispose();

                    // A response that arrives after cancellation is reported as null, the same as
                    // a missing response.
                    if (token.IsCancellationRequested || response == null) {
                        taskCompletionSource.TrySetResult(null);
                        return;
                    }

                    // Transport errors carry an ErrorException. They are turned into a null result
                    // rather than a faulted task.
                    if (!ReferenceEquals(response.ErrorException, null))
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
                });

                // Cancelling the token aborts the running request. The RestSharp callback then
                // runs and reports null because the token is cancelled.
                registration = token.Register(() => 
                    handler.Abort()
                );

                // This is declared before it is assigned so that the wait callback can unregister
                // its own registration.
                RegisteredWaitHandle registeredWaitHandle = null;
                // A timeout of zero or less becomes -1, which waits without limit. With
                // executeOnlyOnce set to true, the callback runs once.
                registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(waitHandle, (state, timedOut) =>
                {
                    var registered = registeredWaitHandle;
                    if (registered != null)
                    {
                        registered.Unregister(state as WaitHandle);
                    }
                    // The request is aborted on timeout only if no response has begun to arrive.
                    if (timedOut && !handler.WebRequest.HaveResponse)
                    {
                        handler.Abort();
                    }
                }, waitHandle, (client.Timeout > 0) ? client.Timeout : -1, true);
            });

            return taskCompletionSource.Task;
        }

        /// <summary>Executes the specified HTTP request using timeout in milliseconds takes from RestClient</summary>
        /// <typeparam name="T">Target deserialization type</typeparam>
        /// <param name="client">The client to use for API calls</param>
        /// <param name="request">The request to execute asynchronously</param>
        public static Task<IRestResponse<T>> ExecuteTaskAsyncWithTimeout<T>(this RestClient client, RestRequest request) where T : new()
        {
            return client.ExecuteTaskAsyncWithTimeout<T>(request, CancellationToken.None);
        }

        /// <summary>Executes the specified HTTP request using timeout in milliseconds takes from RestClient</summary>
        /// <typeparam name="T">Target deserialization type</typeparam>
        /// <param name="client">The client to use for API calls</param>
        /// <param name="request">The request to execute asynchronously</param>
        /// <param name="token">The CancellationToken to use</param>
        public static Task<IRestResponse<T>> ExecuteTaskAsyncWithTimeout<T>(this RestClient client, RestRequest request, CancellationToken token) where T : new()
        {
            var taskCompletionSource = new TaskCompletionSource<IRestResponse<T>>();
            ThreadPool.QueueUserWorkItem( _ =>
            {
                var waitHandle = new AutoResetEvent(false);
                var registration = default(CancellationTokenRegistration);

                var handler = client.ExecuteAsync<T>(request, response =>
                {
                    waitHandle.Set();
                    registration.Dispose();

                    if (token.IsCancellationRequested || response == null)
                    {
                        taskCompletionSource.TrySetResult(null);
                        return;
                    }

                    if (!ReferenceEquals(response.ErrorException, null))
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
                });

                registration = token.Register(() =>
                    handler.Abort()
                );

                RegisteredWaitHandle registeredWaitHandle = null;
                registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(waitHandle, (state, timedOut) =>
                {
                    var registered = registeredWaitHandle;
                    if (registered != null)
                    {
                        registered.Unregister(state as WaitHandle);
                    }
                    if (timedOut && !handler.WebRequest.HaveResponse)
                    {
                        handler.Abort();
                    }
                }, waitHandle, (client.Timeout > 0) ? client.Timeout : -1, true);
            });

            return taskCompletionSource.Task;
        }
    }
}
