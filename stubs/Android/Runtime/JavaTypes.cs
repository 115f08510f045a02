// Stand-in for Mono.Android's java.util.UUID, java.nio.ByteBuffer, java.io.IOException and
// java.io.FileDescriptor peers. FileDescriptor here carries the path of the file it was opened on
// (see AssetManager.OpenFd), since there is no native descriptor table to point into.
using System;
using Android.Runtime;

namespace Java.Util
{
    public partial class UUID : Java.Lang.Object
    {
        public UUID(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }
}

namespace Java.Nio
{
    public partial class ByteBuffer : Java.Lang.Object
    {
        public ByteBuffer(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }
}

namespace Java.IO
{
    public partial class IOException : Java.Lang.Exception
    {
        public IOException()
        {
        }

        public IOException(string message)
            : base(message)
        {
        }

        public IOException(string message, System.Exception cause)
            : base(message, cause)
        {
        }

        public IOException(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }

    public partial class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message)
            : base(message)
        {
        }
    }

    public sealed partial class FileDescriptor : Java.Lang.Object
    {
        public FileDescriptor()
        {
        }

        internal FileDescriptor(string path)
        {
            Path = path;
        }

        /// <summary>The file this descriptor is open on.</summary>
        public string Path { get; private set; }

        public bool Valid()
        {
            return Path != null;
        }
    }
}
