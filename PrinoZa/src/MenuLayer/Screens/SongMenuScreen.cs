/*
 * Builds the song selection grid from the controller's tutorials, featured songs and song list,
 * and rebuilds it from scratch each time the controller raises PropertyChanged, with the rebuild
 * deferred through the dispatcher to the Update phase. The grid gets three sections in fixed
 * order: Tutorial, Featured and a searchable Play now section, which the Search and Clear search
 * items reach by index 2. Four fixed items (Search, Clear search, Random song, More songs) are
 * created once in the constructor and reused across rebuilds. LoadContent fills in their icons
 * later. Item selections are forwarded to the controller.
 */
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Entities;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Tutorials;
using System;
using System.Collections.Generic;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens
{
	public class SongMenuScreen : GridMenuScreen<SongMenuController>
	{
		/// <summary>
		/// The four fixed menu items outlive each rebuild, so the same controller instances are put
		/// into every new grid.
		/// </summary>
		private TwoLineItemModel searchModel;
		private TwoLineItemController searchController;
		private TwoLineItemModel searchClearModel;
		private TwoLineItemController searchClearController;
		private TwoLineItemModel randomSongModel;
		private TwoLineItemController randomSongController;
		private TwoLineItemModel moreSongsModel;
		private TwoLineItemController moreSongsController;

		public override string Title
		{
			get
			{
				return "Select a song";
			}
		}

		public SongMenuScreen(SongMenuController controller, Layer layer)
			: base(controller, layer)
		{
			// The models are kept in fields because their icons are set in LoadContent.
			searchModel = new TwoLineItemModel(null, "Search", "Artist or title", ColorCollection.GetBackgroundColor(0));
			searchController = new TwoLineItemController();
			searchController.Model = searchModel;
			searchController.Selected += SearchController_Selected;

			searchClearModel = new TwoLineItemModel(null, "Clear search", "Show all songs", ColorCollection.GetBackgroundColor(0));
			searchClearController = new TwoLineItemController();
			searchClearController.Model = searchClearModel;
			searchClearController.Selected += SearchClearController_Selected;

			randomSongModel = new TwoLineItemModel(null, "Random song", "Surprise me", ColorCollection.GetBackgroundColor(11));
			randomSongController = new TwoLineItemController();
			randomSongController.Model = randomSongModel;
			randomSongController.Selected += RandomSongController_Selected;

			moreSongsModel = new TwoLineItemModel(null, "More songs", "How to get them", ColorCollection.GetBackgroundColor(5));
			moreSongsController = new TwoLineItemController();
			moreSongsController.Model = moreSongsModel;
			moreSongsController.Selected += MoreSongsController_Selected;

			// The dispatched handler is the one subscribed, so the grid is rebuilt later on the
			// Update queue rather than inside the call that raised the event.
			Controller.PropertyChanged += Controller_PropertyChangedDispatched;
		}

		/// <summary>
		/// Rebuilds every section from the controller's current lists. The order of the Add calls
		/// sets the section indices that SearchController_Selected and
		/// SearchClearController_Selected depend on.
		/// </summary>
		private void SongMenuController_PropertyChanged()
		{
			var tutorialControllers = new List<Controller>();
			foreach (var tut in Controller.Tutorials)
			{
				// Each lambda below captures its own loop item, so selecting a tile reports that
				// tile's tutorial.
				var tutorial = tut;
				var tutorialController = new TwoLineItemController();
				tutorialController.Model = new TwoLineItemModel(
					new Sprite(Game.Content.Load<Texture2D>("Menu/SongMenu/Tutorial")), tut.Name, null, ColorCollection.GetBackgroundColor(0));
				tutorialController.Selected += (o, args) => Controller.OnTutorialSelected(tutorial);
				tutorialControllers.Add(tutorialController);
			}

			var featuredSongControllers = new List<Controller>();
			foreach (var featured in Controller.FeaturedSongs)
			{
				var featuredSong = featured;
				var featuredSongController = new SongItemController();
				featuredSongController.Model = featured;
				featuredSongController.Selected += (o, args) => Controller.OnFeaturedSongSelected(featuredSong);
				featuredSongControllers.Add(featuredSongController);
			}

			var songControllers = new List<Controller>();
			foreach (var song in Controller.SongDescriptions)
			{
				var track = song;
				var songController = new SongItemController();
				songController.Model = song;
				songController.Selected += (o, args) => Controller.OnSongSelected(track);
				songControllers.Add(songController);
			}
			// The More songs tile is only appended to short lists: 9 songs give 10 tiles including
			// it, while 10 or more songs get none.
			if (songControllers.Count < 10)
			{
				songControllers.Add(moreSongsController);
			}

			var sheetsController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);
			var featuredController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Song);
			var songsController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Song);
			// Clearing first keeps repeated rebuilds from stacking duplicate sections.
			Grid.Sections.Clear();
			Grid.Sections.Add(new GridSection("Tutorial", tutorialControllers, sheetsController, null, 4, 4));
			Grid.Sections.Add(new GridSection("Featured", featuredSongControllers, featuredController, null, 4, 4));
			var searchSection = Grid.Sections;
			var grid = Grid;
			var titleSearch = "Play now";
			var songSources = songControllers;
			var songsControllers = songsController;
			// Search and Random song are passed as the unfiltered extras and Clear search as the
			// filtered one. The section decides when each set appears.
			var unfilteredItems = new List<Controller>
			{
				searchController,
				randomSongController
			};
			var filteredItems = new List<Controller>
			{
				searchClearController
			};
			searchSection.Add(new SearchableGridSection(grid, titleSearch, songSources, songsControllers, unfilteredItems, filteredItems, SearchFunction));
		}

		/// <summary>
		/// Matches a case-insensitive substring of the artist or title, so the keyword "BEAT"
		/// matches the title "Beat It". Tiles whose model is not a SongDescription, such as More
		/// songs, never match. An empty keyword matches every song, since IndexOf with an empty
		/// string returns 0.
		/// </summary>
		private bool SearchFunction(string keyword, Controller controller)
		{
			var song = controller.Model as SongDescription;
			if (song == null)
			{
				return false;
			}
			return song.Artist.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0 ||
				song.Title.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private async void RandomSongController_Selected(object sender, EventArgs e)
		{
			await Controller.OnRandomSongSelected();
		}

		private async void MoreSongsController_Selected(object sender, EventArgs e)
		{
			await Controller.OnMoreSongsSelected();
		}

		/// <summary>
		/// The fixed models were built with null icons in the constructor because their textures
		/// are loaded here.
		/// </summary>
		protected override void LoadContent()
		{
			base.LoadContent();

			searchModel.Icon = new Sprite(Game.Content.Load<Texture2D>("Menu/Common/Search"));
			searchClearModel.Icon = new Sprite(Game.Content.Load<Texture2D>("Menu/Common/SearchClear"));
			randomSongModel.Icon = new Sprite(Game.Content.Load<Texture2D>("Menu/SongMenu/RandomSong"));
			moreSongsModel.Icon = new Sprite(Game.Content.Load<Texture2D>("Menu/Common/AlbumArtPlaceholder"));
		}

		/// <summary>
		/// Index 2 is the searchable section that the rebuild adds last.
		/// </summary>
		private void SearchController_Selected(object sender, EventArgs args)
		{
			(Grid.Sections[2] as SearchableGridSection).Search();
		}

		private void SearchClearController_Selected(object sender, EventArgs args)
		{
			(Grid.Sections[2] as SearchableGridSection).ClearSearch();
		}

		private void Controller_PropertyChanged(object sender, EventArgs args)
		{
			SongMenuController_PropertyChanged();
		}

		private void Controller_PropertyChangedDispatched(object sender, EventArgs args)
		{
			Dispatcher.BeginInvoke(DispatcherType.Update, new Action(SongMenuController_PropertyChanged));
		}
	}
}
