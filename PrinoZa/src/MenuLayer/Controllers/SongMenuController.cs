using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.Repository;
using PrinoZa.Tutorials;
using PrinoZa.Tutorials.Sheet;
using PrinoZa.WebServices;
using DalviLia.Framework.Web;

namespace PrinoZa.MenuLayer.Controllers
{
	/// <summary>
	/// Selection of song to get the sheet
	/// </summary>
	public class SongMenuController : MenuController
	{
		private const string SongHelp = "https://support.google.com/googleplay/answer/1101500";

		private static readonly Random Random = new Random();

		/// <summary>
		/// List of tutorials available in the demo
		/// </summary>
		private List<PlayTutorial> tutorials;

		/// <summary>
		/// Gets or sets the tutorials
		/// </summary>
		/// <value>The tutorials</value>
		public List<PlayTutorial> Tutorials
		{
			get { return tutorials; }
			set
			{
				// The reference check keeps PropertyChanged from firing when the same list is
				// assigned again.
				if (tutorials != value)
				{
					tutorials = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// List of featured songs
		/// </summary>
		private List<FeaturedSong> featuredSongs;

		/// <summary>
		/// Gets or sets the featured songs
		/// </summary>
		/// <value>The featured songs</value>
		public List<FeaturedSong> FeaturedSongs
		{
			get { return featuredSongs; }
			set
			{
				if (featuredSongs != value)
				{
					featuredSongs = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// List of playable song descriptions
		/// </summary>
		private List<SongDescription> songDescriptions;

		/// <summary>
		/// Gets or sets the playable song descriptions
		/// </summary>
		/// <value>The playable song descriptions</value>
		public List<SongDescription> SongDescriptions
		{
			get { return songDescriptions; }
			set
			{
				if (songDescriptions != value)
				{
					songDescriptions = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="menu">The hosting menu.</param>
		public SongMenuController(Menu menu)
			: base(menu)
		{
			Tooltip = "Select a song to play with";
			Tutorials = new List<PlayTutorial>
			{
				new PlayTutorial("Tutorial", Difficulty.Medium,
					new SongDescription("PrinoZa", "Tutorial", "PrinoZa", TimeSpan.FromSeconds(80.5),
						"../Common/Tutorial/Tutorial"), new BasicTutorialSheet())
			};
			SongDescriptions = new List<SongDescription>();
			FeaturedSongs = new List<FeaturedSong>();
			// Any change in the song or sheet repositories invalidates this controller, so the
			// lists are rebuilt on the next load.
			Menu.Repository.SongRepository.PropertyChanged += (sender, args) => Invalidate();
			Menu.Repository.SheetRepository.PropertyChanged += (sender, args) => Invalidate();
		}

		/// <summary>
		/// Loads the assets
		/// </summary>
		/// <param name="online"><c>true</c> if you want/allow to query internet resources</param>
		/// <returns>Asynchronous task</returns>
		protected override async Task<LoadState> Load(bool online)
		{
			await Menu.Repository.SongRepository.AssertLoaded(online);
			var songDescriptions = new List<SongDescription>();
			var featuredSongs = new List<FeaturedSong>();
			foreach (var album in Menu.Repository.SongRepository.Albums)
			{
				foreach (var songDescription in album.Songs)
					if (songDescription.MatchingSongs.Count > 0)
						songDescriptions.Add(songDescription);
			}

			foreach (var featuredAlbum in Menu.Repository.SongRepository.FeaturedAlbums)
			{
				foreach (var songDescription in featuredAlbum.Songs)
					if (songDescription.MatchingSongs.Count > 0)
						featuredSongs.Add(songDescription as FeaturedSong);
			}

			// Assigning fresh lists rather than filling the old ones makes the setters see a new
			// reference and raise PropertyChanged.
			SongDescriptions = songDescriptions;
			FeaturedSongs = featuredSongs;

			var flurryEvent = new FlurryEvent("Matchmaking");
			flurryEvent.AddParameter("Songs on phone",
				Menu.Repository.SongRepository.LocalSongs.Count.ToString(CultureInfo.InvariantCulture));
			flurryEvent.AddParameter(
				"Playable songs", SongDescriptions.Count.ToString(CultureInfo.InvariantCulture));
			flurryEvent.Log();

			// The returned state comes from the song repository, so an offline-only load reports
			// whatever online state that repository holds.
			return Menu.Repository.SongRepository.OnlineLoadState;
		}

		/// <summary>
		/// Occurs when the play tutorial desired
		/// </summary>
		/// <param name="tutorial">The selected tutorial</param>
		public async Task OnTutorialSelected(PlayTutorial tutorial)
		{
			await
				Menu.Game.Play(tutorial.TutorialSheet, tutorial.SongDescription, GameScreen.GameMode.Playing,
					tutorial.Difficulty);
		}

		/// <summary>
		/// Occurs the song is selected
		/// </summary>
		/// <param name="songDescription">The song description.</param>
		public void OnSongSelected(SongDescription songDescription)
		{
			Menu.SheetListMenuController.SongDescription = songDescription;
			Menu.SheetListMenuScreen.Navigate();
		}

		/// <summary>
		/// Occurs when a featured song is selected
		/// </summary>
		/// <param name="featuredSong">The featured song.</param>
		public void OnFeaturedSongSelected(FeaturedSong featuredSong)
		{
			Menu.SheetListMenuController.SongDescription = featuredSong;
			Menu.SheetListMenuScreen.Navigate();

			GoogleAnalytics.ReportEvent(featuredSong, "Song selected for play", null, 0);
		}

		/// <summary>
		/// Occurs when a random song is selected.
		/// </summary>
		public async Task OnRandomSongSelected()
		{
			await AssertLoaded(false);
			// An empty list may mean the offline load found nothing, so a second load that may go
			// online is tried before giving up; if it is still empty, nothing is selected.
			if (SongDescriptions.Count == 0)
				await Load(true);

			if (SongDescriptions.Count != 0)
			{
				// The draw covers every playable song once and every featured song twice, so each
				// featured song is twice as likely as a playable one; e.g. 10 songs and 3 featured
				// give 16 slots, and slot 13 maps to featured index (13-10)%3 = 0. If
				// FeaturedSongs is empty the modulo is never reached because the index stays below
				// SongDescriptions.Count.
				var selectedSongIndex = Random.Next(SongDescriptions.Count + 2*FeaturedSongs.Count);
				if (selectedSongIndex >= SongDescriptions.Count)
					OnFeaturedSongSelected(FeaturedSongs[(selectedSongIndex - SongDescriptions.Count)%FeaturedSongs.Count]);
				else
					OnSongSelected(SongDescriptions[selectedSongIndex]);
			}
		}

		/// <summary>
		/// Occurs when you want more songs
		/// </summary>
		public async Task OnMoreSongsSelected()
		{
			// Returns early so a second tap cannot stack another message box on the visible one.
			if (Modal.MessageBoxController.Visible)
				return;

			var button =
				await
					Modal.MessageBoxController.ShowMessageBox("Get more songs",
						"PrinoZa works with songs you already have - we do not sell songs.\r\nTo play with more songs, you have to download the music onto your phone. You can either buy it in the store, or obtain it from somewhere else and load it to your phone just like you would with any other music.",
						"Learn more", "Not now");
			// Button 0 is "Learn more"; a null result or "Not now" leaves the browser closed.
			if (button != null && button == 0)
				WebBrowser.Show(SongHelp);
		}
	}
}
