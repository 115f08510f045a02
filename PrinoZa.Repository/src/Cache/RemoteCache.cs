/*
 * Binds LookupFile to SongBase items in local storage, keyed by each song's Id, using the fixed
 * file pair cache.rmt and cache.rmd.
 */
using PrinoZa.Entities;

namespace PrinoZa.Repository.Cache
{
    public class RemoteCache : LookupFile<SongBase>
    {
        public const string RemoteLookupFileName = "cache.rmt";
        public const string RemoteDataFileName = "cache.rmd";

        public RemoteCache() : base(DalviLia.Framework.Storage.Storage.GetStorage(DalviLia.Framework.Storage.StorageType.Local), RemoteLookupFileName, RemoteDataFileName, sb => sb.Id)
        {
        }
    }
}
