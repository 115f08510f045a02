/*
 * Android storage that maps each StorageType to its own subfolder of the Personal folder and makes
 * sure that folder exists before use.
 */
using System;
using System.IO;
using DalviLia.Framework;

namespace DalviLia.Framework.Storage
{
	public class AndroidStorage : XamarinStorage
	{
		public AndroidStorage (StorageType type) : base(type, '/')
		{
			switch (type) {
				case StorageType.Local:
					this.RootDirectory = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "Local");
				break;

				case StorageType.Roaming:
					this.RootDirectory = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "Roaming");
				break;

				case StorageType.Temporary:
					this.RootDirectory = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "Temporary");
				break;

				default:
					// Any type other than Local, Roaming or Temporary is rejected here, before a
					// root is set.
					throw new NotSupportedException ();
			}

			if (!Directory.Exists (this.RootDirectory)) {
				Directory.CreateDirectory (this.RootDirectory);
			}
		}

	}

}
