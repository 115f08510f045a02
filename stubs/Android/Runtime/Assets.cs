// Stand-in for Android's android.content.res.AssetManager and AssetFileDescriptor: the app's
// assets are the files under the app's folder (AppContext.BaseDirectory), where the build puts
// Content/. An asset is one whole file, so its descriptor starts at offset 0.
using System;
using System.IO;

namespace Android.Content.Res
{
    public sealed partial class AssetManager : Java.Lang.Object
    {
        internal AssetManager()
        {
        }

        public AssetFileDescriptor OpenFd(string fileName)
        {
            var path = Path.Combine(AppContext.BaseDirectory, fileName);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(fileName);
            return new AssetFileDescriptor(new Java.IO.FileDescriptor(path), 0, new FileInfo(path).Length);
        }
    }

    public partial class AssetFileDescriptor : Java.Lang.Object
    {
        internal AssetFileDescriptor(Java.IO.FileDescriptor fd, long startOffset, long length)
        {
            FileDescriptor = fd;
            StartOffset = startOffset;
            Length = length;
        }

        public Java.IO.FileDescriptor FileDescriptor { get; private set; }

        public long StartOffset { get; private set; }

        public long Length { get; private set; }

        public long DeclaredLength
        {
            get { return Length; }
        }

        public void Close()
        {
        }
    }
}

namespace Android.Content
{
    public abstract partial class Context
    {
        private static readonly Android.Content.Res.AssetManager assets = new Android.Content.Res.AssetManager();

        public virtual Android.Content.Res.AssetManager Assets
        {
            get { return assets; }
        }
    }
}
