// Stand-in for the parts of android.app.Activity, android.view.Window and android.view.View that the
// game's activities call: starting an activity of this app (the OS would create it and call its
// OnCreate; here StartActivity does that at once), the window's decor view with its system UI
// flags, and the requested orientation. Transitions and content views have nothing to show here.
using System;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public partial class Activity
    {
        private Window window;

        public Window Window
        {
            get { return window ?? (window = new Window()); }
        }

        public virtual Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        public bool IsFinishing { get; private set; }

        /// <summary>Creates an activity of this app and calls its OnCreate, as the OS does.</summary>
        public virtual void StartActivity(Type type)
        {
            Console.WriteLine("[Android] StartActivity " + type.FullName);
            var activity = (Activity)Activator.CreateInstance(type);
            activity.OnCreate(null);
        }

        public virtual void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public virtual void Finish()
        {
            IsFinishing = true;
        }

        public virtual void SetContentView(View view)
        {
        }

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }
    }
}

namespace Android.Views
{
    public partial class Window
    {
        private readonly View decorView = new View();

        public View DecorView
        {
            get { return decorView; }
        }
    }

    public partial class View
    {
        public View()
        {
        }

        public virtual StatusBarVisibility SystemUiVisibility { get; set; }
    }

    /// <summary>android.view.View.STATUS_BAR_* values.</summary>
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1
    }

    /// <summary>android.view.View.SYSTEM_UI_FLAG_* flags.</summary>
    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        LayoutStable = 256,
        LayoutHideNavigation = 512,
        LayoutFullscreen = 1024,
        Immersive = 2048,
        ImmersiveSticky = 4096
    }
}

namespace Android
{
    /// <summary>The platform's own resources (android.R), as far as the app names them.</summary>
    public partial class Resource
    {
        public partial class Animation
        {
            public const int FadeIn = 17432576;
            public const int FadeOut = 17432577;
        }
    }
}
