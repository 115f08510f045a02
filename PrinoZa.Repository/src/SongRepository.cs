/*
 * Builds a song catalogue from the device music library and built-in albums, then links those
 * songs to remote songs fetched page by page from the cloud service. AssertLoaded funnels every
 * load through one shared task, so concurrent callers wait for the same run. Load refreshes
 * featured albums when online is requested, loads the local and remote caches, and does the
 * offline pass: library, stored sheets, then matchmaking of local songs against remote ones. It
 * then runs the online pass, saves the local cache and unloads both caches. Albums, LocalAlbums,
 * LocalSongs and the cacheChanged flag are shared across these steps, including the background
 * tasks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Matchmaker;
using PrinoZa.Repository.Cache;
using PrinoZa.WebServices;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Storage;

namespace PrinoZa.Repository
{
	/// <summary>
	/// PropertyChanged is raised with EventArgs.Empty once a load has fetched all remote pages, not
	/// per property.
	/// </summary>
	public class SongRepository : INotifyPropertyChanged
	{
		private readonly Storage storage = Storage.GetStorage(StorageType.Local);
		public event EventHandler CacheSizeChanged;
		/// <summary>
		/// Guards assertAwaiter so that two callers cannot start separate loads at once.
		/// </summary>
		private object lockObject = new object();
		/// <summary>
		/// Set by either matchmaking pass when matches were computed, and consumed and cleared by
		/// SaveCache.
		/// </summary>
		private bool cacheChanged;

		public SongRepository(CloudRepository cloudRepository, Func<Entities.Album[]> builtInAlbumsFunc)
		{
			CloudRepository = cloudRepository;
			BuiltInAlbumsFunc = builtInAlbumsFunc;
			Albums = new List<Entities.Album>();
			LocalAlbums = new Dictionary<string, List<SongDescription>>();
			LocalSongs = new Dictionary<Guid, SongDescription>();
			LocalCache = new LocalCache(this);
			RemoteCache = new RemoteCache();
			FeaturedCache = new FeaturedCache(this);
		}
		public Func<PrinoZa.Entities.Album[]> BuiltInAlbumsFunc { get; private set; }
		public bool OfflineLoaded { get; private set; }
		public LoadState OnlineLoadState { get; private set; }
		public LocalCache LocalCache { get; private set; }
		public RemoteCache RemoteCache { get; private set; }
		public FeaturedCache FeaturedCache { get; private set; }
		public List<Entities.Album> Albums { get; private set; }
		public Dictionary<string, List<SongDescription>> LocalAlbums { get; private set; }
		public Dictionary<Guid, SongDescription> LocalSongs { get; private set; }

		public List<FeaturedAlbum> FeaturedAlbums
		{
			get { return FeaturedCache.Albums; }
		}

		public CloudRepository CloudRepository { get; private set; }
		
		public event EventHandler PropertyChanged;

		/// <summary>
		/// The running or last finished load; a finished task is replaced on the next call that
		/// needs loading.
		/// </summary>
		private Task<LoadState> assertAwaiter;

		/// <summary>
		/// Returns at once when fully loaded. It also returns at once when offline data is loaded
		/// and the last online attempt failed, unless online is true. Example: OfflineLoaded with
		/// LoadFailed and online=false returns, while online=true starts a new load with
		/// loadOnline=true.
		/// </summary>
		public async Task AssertLoaded(bool online = false)
		{
			if (OfflineLoaded && OnlineLoadState == LoadState.LoadedOnline) return;
			if (OfflineLoaded && OnlineLoadState == LoadState.LoadFailed && !online) return;
			
			// Online is attempted unless the last online load failed; a caller passing online=true
			// retries even after a failure. The state is read here, before it is set to Loading below.
			bool loadOnline = online || OnlineLoadState != LoadState.LoadFailed;
			Func<Task<LoadState>> loadState = () => Load(loadOnline);
			lock (lockObject)
			{
				// A caller arriving while a load runs awaits that load, even if it asked for a
				// different online flag.
				if (assertAwaiter == null || assertAwaiter.IsCompleted)
				{
					Logger.WriteLine("Begin SongRepository AssertLoaded...");
					assertAwaiter = Task.Run(loadState);
					OnlineLoadState = LoadState.Loading;
				}
				else
				{
					Logger.WriteLine("SongRepository AssertLoaded already running, awaiting it...");
				}
			}

			// Overwrites the Loading state set above with the result of the shared task.
			OnlineLoadState = await assertAwaiter;
		}

		/// <summary>
		/// Clearing OfflineLoaded gets past AssertLoaded's early returns and makes Load clear and
		/// rebuild the library collections.
		/// </summary>
		public async Task ReloadLocal()
		{
			OfflineLoaded = false;

			await AssertLoaded();
		}

		/// <summary>
		/// The online song pass runs whenever FeaturedCache reports an online load. That report may
		/// come from an earlier call, so the pass can run even when online is false. Without it,
		/// the result is LoadFailed after the offline pass.
		/// </summary>
		private async Task<LoadState> Load(bool online)
		{
			// When offline data is already loaded, the existing library collections are kept and
			// reused.
			if (!OfflineLoaded)
			{
				Albums.Clear();
				LocalAlbums.Clear();
				LocalSongs.Clear();
			}

			if (online)
			{
				// wait for new featured albums to come down so they can
				// be included in the matchmaking
				await FeaturedCache.LoadOnline();
			}
			
			// Both matchmaking passes read LocalCache and RemoteCache, so they are loaded before
			// either runs.
			LoadCache();

			// Prevents running offline matchmaking twice when LoadOffline has just done it.
			bool offlineMatchmakingDone = false;
			if (!OfflineLoaded)
			{
				await LoadOffline();
				offlineMatchmakingDone = true;
			}

			if (!FeaturedCache.LoadedOnline)
			{
				if (online)
				{
					CloudRepository.FinishedCallback("Connection failed");
				}
				return LoadState.LoadFailed;
			}

			// Offline data came from an earlier load, so matchmaking is rerun against the caches
			// just loaded.
			if (!offlineMatchmakingDone)
			{
				await Task.Factory.StartNew(OfflineMatchmaking);
			}

			var state = await LoadOnline();

			// notify listener that the load is complete
			if (PropertyChanged != null)
				PropertyChanged(this, EventArgs.Empty);

			// SaveCache runs before UnloadCache, while the caches are still loaded.
			await SaveCache();
			UnloadCache();

			CloudRepository.FinishedCallback(state == LoadState.LoadFailed ? "Connection failed" : null);

			return state;
		}

		/// <summary>
		/// Album lists are keyed by name, so library albums with equal names share one LocalAlbums
		/// list. Each song is filed under its own Album value.
		/// </summary>
		private async Task LoadAlbums()
		{
			var songsFound = 0;

			var total = new Stopwatch();
			total.Start();

			CloudRepository.ProgressCallback("Loading your music library...", 0, false);

			using (var mediaLibrary = new Microsoft.Xna.Framework.Media.MediaLibrary())
			{
				await Task.Run(() => mediaLibrary.Load(progress => CloudRepository.ProgressCallback("Loading your music library...", progress, false)));

				// Library albums are sorted, then built-in albums are appended after the sort, so
				// built-ins always come last.
				// A platform without a music library (DesktopGL) has no Albums: only the built-in
				// albums follow.
				Entities.Album.CheckAlbumLimit(mediaLibrary.Albums != null ? mediaLibrary.Albums.Count : 0);
				for (int i = 0; mediaLibrary.Albums != null && i < mediaLibrary.Albums.Count; ++i)
				{
					var album = new Entities.Album(mediaLibrary.Albums[i]);
					Albums.Add(album);
					
					if (!LocalAlbums.ContainsKey(album.Name))
					{
						LocalAlbums.Add(album.Name, new List<SongDescription>());
					}

					foreach (var song in album.Songs)
					{
						LocalAlbums[song.Album].Add(song);
						songsFound++;
					}
				}
			}

			total.Stop();
			Logger.WriteLine(songsFound + " MediaLibrary songs loaded in " + total.Elapsed);
			
			songsFound = 0;
			total.Reset();
			total.Start();

			Albums.Sort();
			var builtInAlbums = await Task.Factory.StartNew(BuiltInAlbumsFunc);

			foreach (var album in builtInAlbums)
			{
				Albums.Add(album);

				if (!LocalAlbums.ContainsKey(album.Name))
				{
					LocalAlbums.Add(album.Name, new List<SongDescription>());
				}

				foreach (var song in album.Songs)
				{
					LocalAlbums[song.Album].Add(song);
					songsFound++;
				}
			}

			total.Stop();
			Logger.WriteLine(songsFound + " built in songs loaded in " + total.Elapsed);
		}

		/// <summary>
		/// Adds the SongBase of every stored sheet to RemoteCache, unless its Id is already there.
		/// This lets offline matchmaking link library songs to those sheets without online data.
		/// </summary>
		private async Task LoadOffline()
		{
			await LoadAlbums();

			CloudRepository.ProgressCallback("Loading local songs...", 0, false);
			var stopwatch = new Stopwatch();
			stopwatch.Start();

			// ensure that sheet descriptions always get matched in any order of loading
			await CloudRepository.SheetRepository.AssertLoaded();

			var sheets = CloudRepository.SheetRepository.SheetDescriptions;
			foreach (var sheet in sheets)
			{
				if (!RemoteCache.Contains(sheet.SongBase.Id))
				{
					RemoteCache.Add(sheet.SongBase);
				}
			}

			stopwatch.Stop();
			Logger.WriteLine(sheets.Count + " stored sheets loaded in " + stopwatch.Elapsed);

			await Task.Factory.StartNew(OfflineMatchmaking);
			OfflineLoaded = true;
		}

		/// <summary>
		/// Rebuilds the local cache from the current library. A library song that matches a cached
		/// song of the same album name, by duration, title and artist, takes over the cached Id and
		/// MatchingSongs. Other songs are matched against every remote cache entry. Example: cached
		/// album "A" has three songs and the library has two of them plus one new song.
		/// newAlbums["A"] then gets two cached entries and the new one, only the new one is
		/// matched, and the third cached song is dropped.
		/// </summary>
		private void OfflineMatchmaking()
		{
			CloudRepository.ProgressCallback("Updating cache...", 0, false);
			var totalMatchmakeTime = new Stopwatch();
			totalMatchmakeTime.Start();

			var newLocalSongs = new List<SongDescription>();
			var newAlbums = new Dictionary<string, List<SongBase>>();
			foreach (var album in LocalAlbums)
			{
				if (!newAlbums.ContainsKey(album.Key))
				{
					newAlbums.Add(album.Key, new List<SongBase>());
				}

				// if we don't have a cached album in the local cache, just record this as album to 
				// take it in the local cache - there's no more song information to obtain
				if (!LocalCache.Albums.ContainsKey(album.Key))
				{
					newLocalSongs.AddRange(album.Value);
					newAlbums[album.Key].AddRange(album.Value);
					continue;
				}

				foreach (var songDescription in album.Value)
				{
					var foundSong = false;

					// we have a cached album, go through its content
					foreach (var songBase in LocalCache.Albums[album.Key])
					{
						// album song already registered in local cache, transfer cached local information to the fresh
						// album song description
						if (songBase.Duration == songDescription.Duration &&
							songBase.Title == songDescription.Title &&
							songBase.Artist == songDescription.Artist)
						{
							songDescription.Id = songBase.Id;
							songDescription.MatchingSongs = songBase.MatchingSongs;
							LocalSongs[songDescription.Id] = songDescription;
							// The cached SongBase, not the fresh description, is what goes back
							// into the local cache.
							newAlbums[album.Key].Add(songBase);
							foundSong = true;
							break;
						}
					}

					// no matching song information on the local album - this is a song to be matched
					if (!foundSong)
					{
						newLocalSongs.Add(songDescription);
						newAlbums[album.Key].Add(songDescription);
					}
				}
			}

			totalMatchmakeTime.Stop();
			Logger.WriteLine(newLocalSongs.Count + " new local songs found in " + totalMatchmakeTime.Elapsed);
			totalMatchmakeTime.Reset();
			totalMatchmakeTime.Start();

			// Matchmaking and the cacheChanged flag are skipped when either side is empty, but
			// LocalCache.Update still runs below.
			if (newLocalSongs.Count > 0 && RemoteCache.Count > 0)
			{
				Logger.WriteLine("Updating cache...");

				foreach (var remote in RemoteCache.Values())
				{
					Matchmaker.Matchmaker.Make(newLocalSongs, remote);
				}

				cacheChanged = true;
			}

			totalMatchmakeTime.Stop();
			Logger.WriteLine("Local matchmaking completed in " + totalMatchmakeTime.Elapsed);

			// Registered after matchmaking, using each song's Id as it stands then.
			foreach (var newLocalSong in newLocalSongs)
			{
				LocalSongs[newLocalSong.Id] = newLocalSong;
			}

			LocalCache.Update(newAlbums);
		}

		/// <summary>
		/// Captures the time before the first request and stores it as RemoteCache.TimeStamp only
		/// after every page succeeds. After a failed page, the next load asks again from the older
		/// timestamp.
		/// </summary>
		private async Task<LoadState> LoadOnline()
		{
			// check in the moment we know the user wants some online data
			if (!CloudRepository.Monetization.CheckedIn)
			{
				CloudRepository.ProgressCallback("Connecting...", 0, true);
				var checkedIn = await CloudRepository.CheckIn();
				if (!checkedIn)
					return LoadState.LoadFailed;
			}

			var time = DateTime.UtcNow;

			CloudRepository.ProgressCallback("Loading songs...", 0, true);
			var songPage = await CloudRepository.GetAllSongs(RemoteCache.TimeStamp, 0);

			if (songPage == null)
				return LoadState.LoadFailed;

			// A page date of DateTime.MinValue triggers CloudRepository.LongCallback.
			if (songPage.Date == DateTime.MinValue)
				CloudRepository.LongCallback();

			// The songs of the first page are matched like those of every later page.
			Task matchMake = Task.Factory.StartNew(() => OnlineMatchmaking(songPage.Songs));

			while (songPage.NextPage != 0)
			{
				// The next page is requested before awaiting the previous page's matchmaking, so
				// download and matching overlap, with at most one matchmaking task running.
				var songPageTask = CloudRepository.GetAllSongs(songPage.Date, songPage.NextPage);

				if (matchMake != null)
				{
					await matchMake;
				}

				songPage = await songPageTask;

				if (songPage == null)
					return LoadState.LoadFailed;

				if (songPage.TotalPages > 0)
				{
					// Percent progress in integer math; page 3 of 12 gives 300 / 12 = 25.
					CloudRepository.ProgressCallback("Loading songs...", (songPage.Page * 100) / songPage.TotalPages, false);
				}

				matchMake = Task.Factory.StartNew(() => OnlineMatchmaking(songPage.Songs));
			}

			if (matchMake != null)
			{
				await matchMake;
			}

			RemoteCache.TimeStamp = time;

			// done
			return LoadState.LoadedOnline;
		}

		/// <summary>
		/// Only songs whose Id is not yet in RemoteCache are matched against all local songs and
		/// then added to it. Songs with an Id already in RemoteCache are not matched again here.
		/// </summary>
		private void OnlineMatchmaking(List<SongBase> newRemoteSongs)
		{
			var remoteMatchMakeStopwatch = new Stopwatch();
			remoteMatchMakeStopwatch.Start();
			
			var unmatched = newRemoteSongs.Where(song => !RemoteCache.Contains(song.Id)).ToList();
			if (unmatched.Count > 0 && LocalSongs.Count > 0)
			{
				Matchmaker.Matchmaker.Make(LocalSongs.Values, unmatched);
				cacheChanged = true;
			}

			remoteMatchMakeStopwatch.Stop();
			Logger.WriteLine("Remote matchmaking of " + unmatched.Count + " songs completed in " + remoteMatchMakeStopwatch.Elapsed);
			
			RemoteCache.Add(unmatched);
		}

		/// <summary>
		/// Sums the byte lengths of the three cache files that exist. Any exception ends the sum
		/// and returns what was counted so far.
		/// </summary>
		public int GetCacheSize()
		{
			var cacheSize = 0;
			try
			{
				var filenames = new[] {"cache.lcl", "cache.rmd", "cache.rmt"};
				foreach (var filename in filenames)
				{
					if (storage.FileExists(filename))
					{
						using (var file = storage.OpenFile(filename))
							cacheSize += (int) file.Length;
					}
				}
			}
			catch
			{
			}

			return cacheSize;
		}

		/// <summary>
		/// Resetting both load flags makes the next AssertLoaded do a full offline and online load.
		/// </summary>
		public void DeleteCache()
		{
			LocalCache.Delete();
			RemoteCache.Delete();
			FeaturedCache.Delete();

			OfflineLoaded = false;
			OnlineLoadState = LoadState.NotLoaded;

			if (CacheSizeChanged != null)
			{
				CacheSizeChanged(this, EventArgs.Empty);
			}
		}

		private void LoadCache()
		{
			LocalCache.Load();
			RemoteCache.Load();
			// featured cache is not loaded, because it would not match up with the state of the other caches
		}

		/// <summary>
		/// GC.Collect follows so the memory of the unloaded caches is reclaimed right away.
		/// </summary>
		private void UnloadCache()
		{
			LocalCache.Unload();
			RemoteCache.Unload();
			GC.Collect();
		}

		/// <summary>
		/// The flag is cleared before the background save, and only LocalCache is written here.
		/// </summary>
		private async Task SaveCache()
		{
			if (!cacheChanged) return;
			cacheChanged = false;

			await Task.Factory.StartNew(() =>
			{
				LocalCache.Save();
				if (CacheSizeChanged != null)
					CacheSizeChanged(this, EventArgs.Empty);
			});
		}
		
		/// <summary>
		/// Picks the highest-scoring match above 0.95 that RemoteCache holds. Example: matches
		/// {x:0.99, y:0.97, z:0.90} with x missing from the cache give y at 0.97, and z is never
		/// tried. With no hit, a new SongBase is built from the description with value 1.0, and
		/// both sides record the match.
		/// </summary>
		public async Task<SongBase> GetRemoteSong(SongDescription songDescription)
		{
			await AssertLoaded(true); // someone needs the remote cache, so load it

			CloudRepository.ProgressCallback("Creating sheet...", 0, false);
			
			SongBase songBase = null;
			var matchValue = 1.0f;

			await Task.Factory.StartNew(() =>
			{
				RemoteCache.Load();

				foreach (var pair in songDescription.MatchingSongs.OrderByDescending(pair => pair.Value).TakeWhile(pair => pair.Value > 0.95f))
				{
					if (RemoteCache.TryGetValue(pair.Key, out songBase))
					{
						matchValue = pair.Value;
						break;
					}
				}
				
				RemoteCache.Unload();
			});

			if (songBase == null)
			{
				songBase = new SongBase(songDescription);
			}

			songBase.MatchingSongs[songDescription.Id] = matchValue;
			songDescription.MatchingSongs[songBase.Id] = matchValue;
			CloudRepository.FinishedCallback(null);
			return songBase;
		}

		/// <summary>
		/// Returns the thumbnail of the highest-scoring matching local song that has one, or null
		/// when no matched song is in LocalSongs or none has a thumbnail.
		/// </summary>
		public DalviLia.Framework.Graphics.Sprite TryGetSheetAlbumArt(SheetDescription sheetDescription)
		{
			var matchingSongs = new List<Tuple<float, SongDescription>>();
			foreach (var pair in sheetDescription.SongBase.MatchingSongs)
			{
				SongDescription songDescription;
				if (LocalSongs.TryGetValue(pair.Key, out songDescription))
				{
					matchingSongs.Add(new Tuple<float, SongDescription>(pair.Value, songDescription));
				}
			}
			
			// the first song with a matching album art is the song we're taking an image from
			var result = matchingSongs.OrderByDescending(pair => pair.Item1).FirstOrDefault(pair => pair.Item2.Thumbnail != null);

			return result != null ? result.Item2.Thumbnail : null;
		}
	}
}
