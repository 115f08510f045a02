using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using PrinoZa.Host;
using Xunit;

namespace Start.Tests
{
    /// <summary>
    /// The program started as the host starts it (stubs/Host: the MainLauncher activity, the
    /// Handler queue, the game activity running its game), headless, on a thread of its own. The
    /// test reads and acts on the game inside its frames, through the game's dispatcher.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        /// <summary>
        /// MonoGame takes the first thread that uses it as its UI thread, so every start runs on
        /// this one thread (the process's "main thread" for the program).
        /// </summary>
        private static readonly BlockingCollection<Action> mainThreadQueue = StartMainThread();

        private readonly TaskCompletionSource<PrinoZa.PrinoZa> started = new TaskCompletionSource<PrinoZa.PrinoZa>(TaskCreationOptions.RunContinuationsAsynchronously);
        private readonly ManualResetEventSlim ended = new ManualResetEventSlim();

        private static BlockingCollection<Action> StartMainThread()
        {
            var queue = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                foreach (Action action in queue.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.Start();
            return queue;
        }

        public RunningProgram()
        {
            Phone.WhenGameRuns(game => started.TrySetResult(game));
            mainThreadQueue.Add(() =>
            {
                try
                {
                    Program.Launch();
                }
                catch (Exception e)
                {
                    started.TrySetException(e);
                }
                ended.Set();
            });
            Assert.True(started.Task.Wait(Timeout), "the game activity did not run its game");
            Game = started.Task.Result;
        }

        public PrinoZa.PrinoZa Game { get; private set; }

        /// <summary>Runs the function in the game's next frame and returns its result.</summary>
        public T InFrame<T>(Func<PrinoZa.PrinoZa, T> function)
        {
            var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Game.ScreenManager.Dispatcher.BeginInvoke(DalviLia.Framework.Threading.DispatcherType.Update, () =>
            {
                try
                {
                    result.SetResult(function(Game));
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            Assert.True(result.Task.Wait(Timeout), "the game ran no frame");
            return result.Task.Result;
        }

        public void WaitFor(Func<PrinoZa.PrinoZa, bool> condition, string what)
        {
            DateTime deadline = DateTime.UtcNow + Timeout;
            while (!InFrame(condition))
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        /// <summary>Closes the game; the host's Launch returns once its Handler queue is empty.</summary>
        public void Dispose()
        {
            InFrame(game => { game.Exit(); return true; });
            Assert.True(ended.Wait(Timeout), "the program did not end");
        }

        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int NativeSetEnv(string name, string value, int overwrite);

        /// <summary>
        /// Headless (SDL offscreen, OpenAL null device; set natively too, where SDL and OpenAL
        /// read them), a fresh app data folder, and the stand-in server the host starts.
        /// </summary>
        public static string PrepareMachine()
        {
            foreach (var setting in new[] { "SDL_VIDEODRIVER=offscreen", "ALSOFT_DRIVERS=null" })
            {
                string[] pair = setting.Split('=');
                Environment.SetEnvironmentVariable(pair[0], pair[1]);
                NativeSetEnv(pair[0], pair[1], 1);
            }
            string dataDir = Path.Combine(Path.GetTempPath(), "prinoza-start-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(Program.DataDirVariable, dataDir);
            Program.UseDataDir();
            return dataDir;
        }
    }
}
