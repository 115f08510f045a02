// Stand-in for Mono.Android's Java.Lang peer types (java.lang.Object, Throwable, Exception) and
// Java.Interop's type registration. Peers here are plain managed objects: without a Java VM their
// Handle stays zero and nothing is looked up through JNI.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object : IJavaObject
    {
        private IntPtr handle;

        public Object()
        {
        }

        /// <summary>
        /// The transfer argument is ignored and the handle is stored as given, where Mono.Android
        /// takes a global reference and frees a transferred local one.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return GetType(); }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the handle is cleared; Mono.Android also deletes the peer's global reference.
            handle = IntPtr.Zero;
        }

        /// <summary>Wraps a Java reference in its managed peer; only the null reference can be had here.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            throw new NotSupportedException("No Java VM: Java references cannot be wrapped.");
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }
    }

    public partial class Throwable : System.Exception, IJavaObject
    {
        private IntPtr handle;

        public Throwable()
        {
        }

        public Throwable(string message)
            : base(message)
        {
        }

        public Throwable(string message, System.Exception cause)
            : base(message, cause)
        {
        }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return GetType(); }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            handle = IntPtr.Zero;
        }
    }

    public partial class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message)
            : base(message)
        {
        }

        public Exception(string message, System.Exception cause)
            : base(message, cause)
        {
        }

        public Exception(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }
}

namespace Java.Interop
{
    /// <summary>Java-to-managed type mapping. Nothing is registered without a Java VM.</summary>
    public static class TypeManager
    {
        /// <summary>
        /// The lookups are dropped, so no package's Java types are registered with managed ones.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
        }

        /// <summary>Finds "java/Name:Managed.Name" in the table and returns the managed name, or null.</summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
            {
                int colon = mapping.IndexOf(':');
                if (colon == javaType.Length && mapping.StartsWith(javaType, StringComparison.Ordinal))
                    return mapping.Substring(colon + 1);
            }
            return null;
        }
    }
}
