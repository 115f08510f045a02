// Stand-in for Android's android.content.Context (Xamarin binding): the members the app calls.
// System services, files and activity starts are answered by this process instead of the OS.
using System;
using System.IO;

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string VibratorService = "vibrator";
        public const string TelephonyService = "phone";

        public virtual object GetSystemService(string name)
        {
            switch (name)
            {
                case VibratorService: return new Android.OS.Vibrator();
                case AlarmService: return Android.App.AlarmManager.Instance;
                case NotificationService: return new Android.App.NotificationManager();
                // A tablet-like device: no telephony service.
                default: return null;
            }
        }

        /// <summary>The package is named after the assembly that holds the app's activity.</summary>
        public virtual string PackageName
        {
            get { return GetType().Assembly.GetName().Name.ToLowerInvariant(); }
        }

        public virtual Android.Content.PM.PackageManager PackageManager
        {
            get { return new Android.Content.PM.PackageManager(this); }
        }

        public virtual Android.Content.Res.Resources Resources
        {
            get { return Android.Content.Res.Resources.System; }
        }

        /// <summary>The app's private files folder (Environment's Personal folder, or the working directory).</summary>
        public virtual Java.IO.File FilesDir
        {
            get
            {
                var dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                return new Java.IO.File(string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir);
            }
        }

        public virtual Stream OpenFileOutput(string name, FileCreationMode mode)
        {
            return new FileStream(GetFileStreamPath(name).AbsolutePath, (mode & FileCreationMode.Append) != 0 ? FileMode.Append : FileMode.Create, FileAccess.Write);
        }

        public virtual Java.IO.File GetFileStreamPath(string name)
        {
            return new Java.IO.File(FilesDir, name);
        }

        /// <summary>Starting another app is the OS's part: the intent is printed to the log.</summary>
        public virtual void StartActivity(Intent intent)
        {
            Console.WriteLine("[Android] StartActivity " + intent);
        }
    }
}
