// Stand-in for Android's android.os.Vibrator: this device has no vibrator motor.
namespace Android.OS
{
    public partial class Vibrator
    {
        public virtual bool HasVibrator { get { return false; } }

        public virtual void Vibrate(long milliseconds) { }

        public virtual void Cancel() { }
    }
}
