/*
 * File operations for Storage that resolve each path under RootDirectory with Path.Combine and
 * call straight into System.IO. RootDirectory is left unset here and must be assigned by the
 * subclass constructor before any call.
 */
using System;
using System.IO;
using System.Linq;

namespace DalviLia.Framework.Storage
{
	public abstract class XamarinStorage : Storage
	{
		protected String RootDirectory { get; set; }

		protected XamarinStorage (StorageType type, char separator) : base(type, separator) {

		}

		public override string[] GetFileNames(string path)
		{
			// Returns bare file names rather than full paths, and only from this one folder.
			return Directory.GetFiles(Path.Combine(this.RootDirectory, path)).Select(Path.GetFileName).ToArray();
		}

		public override string[] GetDirectoryNames(string path)
		{
			return Directory.GetDirectories(Path.Combine(this.RootDirectory, path)).Select(Path.GetFileName).ToArray(); 
		}

		public override bool FileExists(string path)
		{
			return File.Exists(Path.Combine(this.RootDirectory, path));
		}

		public override bool DirectoryExists(string path)
		{
			return Directory.Exists(Path.Combine(this.RootDirectory, path));
		}

		public override void CreateDirectory(string path)
		{
			Directory.CreateDirectory(Path.Combine(this.RootDirectory, path));
		}

		public override void DeleteFile(string path)
		{
			File.Delete(Path.Combine(this.RootDirectory, path));
		}

		public override void DeleteDirectory(string path)
		{
			// This non-recursive overload throws if the folder is not empty.
			Directory.Delete(Path.Combine(this.RootDirectory, path));
		}

		public override Stream OpenFile(string path, FileMode mode, FileAccess access)
		{
			return new FileStream(Path.Combine(this.RootDirectory, path), mode, access);
		}

		/// <summary>
		/// As with the other members, an absolute path replaces the root rather than being joined
		/// to it.
		/// </summary>
		public string GetFullPath(string path) {
			return Path.Combine(this.RootDirectory, path);
		}
	}
}
