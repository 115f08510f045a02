// Stand-in for Mono.Android's Android.Runtime.AndroidEnvironment and ResourceIdManager. Xamarin
// raises UnhandledExceptionRaiser for an exception that leaves a Java callback; with no Java VM here
// nothing raises it. ResourceIdManager fixes up library resource ids at start, which a build without
// Android resources does not need.
using System;

namespace Android.Runtime
{
    public static partial class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;
    }

    public partial class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }

    public static partial class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
