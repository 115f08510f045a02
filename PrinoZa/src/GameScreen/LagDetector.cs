/*
 * Measures the gap between consecutive Update calls and raises Lag when a gap exceeds 60 ms.
 */
using System;
using System.Diagnostics;

namespace PrinoZa.GameScreen
{
    public class LagDetector
    {
        public static readonly TimeSpan Tolerance = TimeSpan.FromMilliseconds(60);

        private Stopwatch stopwatch = new Stopwatch();

        public event EventHandler Lag;

        public void Update()
        {
            // The first call sees zero elapsed time, because a new stopwatch starts stopped.
            stopwatch.Stop();
            TimeSpan diff = stopwatch.Elapsed;

            if (diff > Tolerance)
                Lag(this, EventArgs.Empty);

            stopwatch.Reset();
            stopwatch.Start();
        }
    }
}
