/*
 * Base for per-type file storage. A fixed table holds one shared instance per StorageType, and
 * subclasses supply the file operations that the pattern filters and open helpers here build on.
 * Patterns use * and ? wildcards and are matched against the names a subclass returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;

namespace DalviLia.Framework.Storage
{
	public abstract class Storage
	{
		private static readonly Dictionary<StorageType, Storage> storages;

		public long Quota { get; protected set; }

		public StorageType Type { get; private set; }

		public char Separator { get; private set; }

		/// <summary>
		/// Runs once, on first use of Storage. Each AndroidStorage constructor creates its root
		/// folder, so all three folders exist after this.
		/// </summary>
		static Storage() {
			storages = new Dictionary<StorageType, Storage>();

			storages[StorageType.Roaming] = new AndroidStorage(StorageType.Roaming);
			storages[StorageType.Local] = new AndroidStorage(StorageType.Local);
			storages[StorageType.Temporary] = new AndroidStorage(StorageType.Temporary);
		}

		public Storage(StorageType type, char separator) {
			this.Type = type;
			this.Separator = separator;
		}

		public static Storage GetStorage(StorageType type) {
			if (storages.ContainsKey(type))
			{
				return storages[type];
			}
			else {
				// Unregistered types fall back to the shared Local instance instead of throwing.
				return storages[StorageType.Local];
			}
		}

		public abstract string[] GetFileNames(string path);

		public string[] GetFileNames(string path, string pattern)
		{
			var regex = this.CreateRegex(pattern);

			return this.GetFileNames(path).Where(file => regex.IsMatch(file)).ToArray();
		}

		public abstract string[] GetDirectoryNames(string path);

		public string[] GetDirectoryNames(string path, string pattern)
		{
			var regex = this.CreateRegex(pattern);

			return this.GetDirectoryNames(path).Where(directory => regex.IsMatch(directory)).ToArray();
		}

		public abstract bool FileExists(string path);

		public abstract bool DirectoryExists(string path);

		public abstract void CreateDirectory(string path);

		public abstract void DeleteFile(string path);

		public abstract void DeleteDirectory(string path);

		public Stream CreateFile(string path)
		{
			return this.OpenFile(path, FileMode.Create, FileAccess.ReadWrite);
		}

		public Stream OpenFile(string path)
		{
			return this.OpenFile(path, FileMode.Open, FileAccess.Read);
		}

		public abstract Stream OpenFile(string path, FileMode mode, FileAccess access);

		protected string NormalizePath(string path) {
			return new Uri("file:///" + path).LocalPath.Substring(1).Replace(this.Separator == '/' ? '\\' : '/', this.Separator);
		}

		/// <summary>
		/// The regex is anchored to the whole name, so "*.txt" does not match "a.txt.bak"; '?' matches
		/// exactly one character.
		/// </summary>
		protected Regex CreateRegex(string pattern) {
			// Escape turns * and ? into \* and \?, which the replaces turn into wildcards while
			// other characters stay literal: "a.b*" becomes "^a\.b.*$".
			return new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$");
		}
	}
}
