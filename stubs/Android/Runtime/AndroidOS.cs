// Stand-in for Android's android.os.Handler, Looper and Message: one main looper whose queue of
// posted callbacks the host program runs (Looper.Loop) in place of the OS's main thread loop.
// Also android.view.View/SurfaceView as Java objects (the rest of View is in Game/ActivityWindow.cs)
// and android.util.AttributeSet, which the ExoPlayer binding names.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public partial class Looper : Java.Lang.Object
    {
        private readonly List<KeyValuePair<DateTime, Action>> queue = new List<KeyValuePair<DateTime, Action>>();

        public static Looper MainLooper { get; } = new Looper();

        public static Looper MyLooper()
        {
            return MainLooper;
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (queue)
            {
                var due = DateTime.UtcNow.AddMilliseconds(Math.Max(0, delayMillis));
                int i = queue.Count;
                while (i > 0 && queue[i - 1].Key > due)
                    i--;
                queue.Insert(i, new KeyValuePair<DateTime, Action>(due, action));
            }
        }

        /// <summary>
        /// Runs the main looper's callbacks in the order they fall due, waiting for each, until
        /// none is left (Android's loop never ends; here the host's loop ends with its queue).
        /// </summary>
        public static void Loop()
        {
            var looper = MainLooper;
            while (true)
            {
                Action next;
                TimeSpan wait;
                lock (looper.queue)
                {
                    if (looper.queue.Count == 0)
                        return;
                    wait = looper.queue[0].Key - DateTime.UtcNow;
                    next = wait <= TimeSpan.Zero ? looper.queue[0].Value : null;
                    if (next != null)
                        looper.queue.RemoveAt(0);
                }
                if (next != null)
                    next();
                else
                    Thread.Sleep(wait);
            }
        }
    }

    public partial class Message : Java.Lang.Object
    {
        public int What { get; set; }

        public Java.Lang.Object Obj { get; set; }
    }

    public partial class Handler : Java.Lang.Object
    {
        private readonly Looper looper;

        public Handler()
            : this(Looper.MyLooper())
        {
        }

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public Looper Looper
        {
            get { return looper; }
        }

        public bool Post(Action action)
        {
            return PostDelayed(action, 0);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Enqueue(action, delayMillis);
            return true;
        }

        public partial interface ICallback : Android.Runtime.IJavaObject
        {
            bool HandleMessage(Message msg);
        }
    }
}

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    public partial class SurfaceView : View
    {
        protected SurfaceView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Util
{
    public partial interface IAttributeSet : Android.Runtime.IJavaObject
    {
    }
}
