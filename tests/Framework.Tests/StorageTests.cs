/*
 * Runs the framework's file storage against a fresh temporary folder. The constructor creates the
 * folder for each test, and Dispose deletes it with all its contents. The test creates, lists,
 * opens and deletes files and folders through paths separated by '/'. It then checks the results
 * both through the storage and directly on disk.
 */
using System;
using System.IO;
using System.Linq;
using DalviLia.Framework.Storage;
using Xunit;

namespace Framework.Tests
{
    public class StorageTests : IDisposable
    {
        /// <summary>The framework's file storage, rooted in a fresh temporary folder.</summary>
        private class TemporaryStorage : XamarinStorage
        {
            /// <summary>
            /// The storage is local, with '/' as its path separator, and RootDirectory points it at
            /// the temporary folder.
            /// </summary>
            public TemporaryStorage(string root) : base(StorageType.Local, '/')
            {
                RootDirectory = root;
            }
        }

        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each test instance gets its own
        /// folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "dalvilia-storage-" + Guid.NewGuid().ToString("N"));
        private readonly Storage storage;

        public StorageTests()
        {
            Directory.CreateDirectory(root);
            storage = new TemporaryStorage(root);
        }

        public void Dispose()
        {
            // The recursive delete also removes anything a failed test left behind.
            Directory.Delete(root, true);
        }

        [Fact]
        public void FilesAndFoldersUnderTheRoot()
        {
            storage.CreateDirectory("Songs");
            using (var stream = storage.CreateFile("Songs/a.sheet"))
                stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
            // Empty files are created and closed at once.
            using (storage.CreateFile("Songs/b.sheet")) { }
            using (storage.CreateFile("Songs/c.txt")) { }

            Assert.True(File.Exists(Path.Combine(root, "Songs", "a.sheet")));
            Assert.True(storage.FileExists("Songs/a.sheet"));
            Assert.True(storage.DirectoryExists("Songs"));
            // An empty path lists the folders at the root.
            Assert.Equal(new[] { "Songs" }, storage.GetDirectoryNames(""));
            // The pattern leaves out c.txt, and the names are sorted because the test does not
            // depend on listing order.
            Assert.Equal(new[] { "a.sheet", "b.sheet" }, storage.GetFileNames("Songs", "*.sheet").OrderBy(n => n));
            using (var stream = storage.OpenFile("Songs/a.sheet"))
                Assert.Equal(3, stream.Length);

            // A folder that still holds files is not deleted.
            Assert.Throws<IOException>(() => storage.DeleteDirectory("Songs"));
            // Without a pattern, all three files are listed, including c.txt.
            foreach (var name in storage.GetFileNames("Songs"))
                storage.DeleteFile("Songs/" + name);
            storage.DeleteDirectory("Songs");
            Assert.False(storage.DirectoryExists("Songs"));
            // ThrowsAny also accepts subclasses of IOException for the missing file or folder.
            Assert.ThrowsAny<IOException>(() => storage.OpenFile("Songs/a.sheet"));
        }
    }
}
