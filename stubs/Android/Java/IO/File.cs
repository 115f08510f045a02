// Stand-in for Java's java.io.File: a path in this machine's file system.
namespace Java.IO
{
    public partial class File
    {
        private readonly string path;

        public File(string path) { this.path = path; }

        public File(File parent, string child) { path = System.IO.Path.Combine(parent.path, child); }

        /// <summary>
        /// GetFullPath also removes . and .. parts, which Java's getAbsolutePath keeps.
        /// </summary>
        public string AbsolutePath { get { return System.IO.Path.GetFullPath(path); } }
        public string Path { get { return path; } }
        public string Name { get { return System.IO.Path.GetFileName(path); } }

        public bool Exists() { return System.IO.File.Exists(path) || System.IO.Directory.Exists(path); }

        public override string ToString() { return path; }
    }
}
