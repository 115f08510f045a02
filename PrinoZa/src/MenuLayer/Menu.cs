/*
 * Builds the whole menu system and sizes its layout from the content resolution. The constructor
 * creates the user, the social client and the cloud repository, then pairs every menu controller
 * with its screen on a shared menu layer and the corner controllers with an overlay on a second
 * layer. It finally navigates to the main menu and the corner overlay. The repository reports
 * loading progress and completion through private callbacks, which drive the modal loading screen
 * on the draw dispatcher, and it fetches built-in albums through a lazily cached loader.
 */
using System;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.GameLayer;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Controllers.Corners;
using PrinoZa.MenuLayer.Screens;
using PrinoZa.Repository;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Social;
using DalviLia.Framework.Threading;
using DalviLia.Framework.Web;

namespace PrinoZa.MenuLayer
{
	public class Menu : InterfaceLayer
	{

		#region Constants

		/// <summary>
		/// Layout sizes in design units for an 800-unit-wide content area. The constructor scales
		/// them to pixels.
		/// </summary>
		private const int Margin = 3;
		private const int Spacing = 15;
		private const int Footer = 65;
		/// <summary>
		/// A space followed by one character, built once and shared as a static readonly string.
		/// </summary>
		public static readonly string CoinCharacter = " " + '\u0080';

		#endregion

		#region Properties

		/// <summary>
		/// These pixel sizes are static and set in the constructor, so constructing another Menu
		/// overwrites them for every reader.
		/// </summary>
		public static float MarginPixels { get; private set; }
		public static float SpacingPixels { get; private set; }
		public static float FooterPixels { get; private set; }
		/// <summary>
		/// Filled on the first call to LoadBuiltInAlbums and then reused by every Menu instance.
		/// </summary>
		public static Album[] BuiltInAlbums { get; private set; }

		/// <summary>
		/// Reads through to the game object rather than holding its own copy.
		/// </summary>
		public Game Game
		{
			get { return PrinoZaGame.Game; }
		}

		public User User { get; private set; }

		public FacebookClient FacebookClient { get; private set; }

		/// <summary>
		/// Unlike the other properties this one has a public setter, so outside code can swap the
		/// repository after construction.
		/// </summary>
		public CloudRepository Repository { get; set; }

		public Layer MenuLayer { get; private set; }

		public MainMenuController MainMenuController { get; private set; }
		public MainMenuScreen MainMenuScreen { get; private set; }

		public SongMenuController SongMenuController { get; private set; }
		public SongMenuScreen SongMenuScreen { get; private set; }

		public SheetListMenuController SheetListMenuController { get; private set; }
		public SheetListMenuScreen SheetListMenuScreen { get; private set; }

		public DifficultyMenuController DifficultyMenuController { get; private set; }
		public DifficultyMenuScreen DifficultyMenuScreen { get; private set; }

		public ExploreMenuController ExploreMenuFeaturedController { get; private set; }
		public ExploreMenuController ExploreMenuBestRatedController { get; private set; }
		public ExploreMenuController ExploreMenuMostPlayedController { get; private set; }
		public ExploreMenuController ExploreMenuLatestController { get; private set; }
		public ExploreMenuScreen ExploreMenuScreen { get; private set; }

		public CreateMenuController CreateMenuController { get; private set; }
		public CreateMenuScreen CreateMenuScreen { get; private set; }

		public CoinMenuController CoinMenuController { get; private set; }
		public CoinMenuScreen CoinMenuScreen { get; private set; }

		public MusicPickerMenuController MusicPickerMenuController { get; private set; }
		public MusicPickerMenuScreen MusicPickerMenuScreen { get; private set; }

		public ProfileMenuController ProfileMenuController { get; private set; }
		public ProfileMenuScreen ProfileMenuScreen { get; private set; }

		public SheetDetailsMenuController SheetDetailsMenuController { get; private set; }
		public SheetDetailsMenuScreen SheetDetailsMenuScreen { get; private set; }

		public LeaderboardMenuController LeaderboardMenuController { get; private set; }
		public LeaderboardController LeaderboardBeginnerController { get; private set; }
		public LeaderboardController LeaderboardEasyController { get; private set; }
		public LeaderboardController LeaderboardMediumController { get; private set; }
		public LeaderboardController LeaderboardHardController { get; private set; }
		public LeaderboardController LeaderboardExpertController { get; private set; }
		public LeaderboardMenuScreen LeaderboardMenuScreen { get; private set; }

		public SettingsMenuController SettingsMenuController { get; private set; }
		public SettingsMenuScreen SettingsMenuScreen { get; private set; }

		public InterstitialMenuController InterstitialMenuController { get; private set; }
		public InterstitialMenuScreen InterstitialMenuScreen { get; private set; }

		public Layer MenuCornerLayer { get; private set; }

		public BackCornerController BackCornerController { get; private set; }
		public CoinCornerController CoinCornerController { get; private set; }
		public CornerOverlay MenuCornerOverlay { get; private set; }

		#endregion

		#region Constructor

		/// <summary>
		/// All controllers receive this Menu while it is still being built, so anything they read
		/// from it is limited to what has been assigned above them.
		/// </summary>
		public Menu( PrinoZa prinoZa, Layer layer )
			: base( prinoZa, layer )
		{
			// sizes
			float factor = ScreenManager.ContentResolution.Width / 800f;
			// Scale factor worked through: with a content width of 1600, factor is 2, giving
			// MarginPixels 6, SpacingPixels 30 and FooterPixels 130.
			Menu.MarginPixels = Menu.Margin * factor;
			Menu.SpacingPixels = Menu.Spacing * factor;
			Menu.FooterPixels = Menu.Footer * factor;

			// create the user
			this.User = new User();

            this.FacebookClient = new FacebookClient("YOUR_FACEBOOK_APP_ID", null);
            // Tags analytics with the id of the user just created, so the user must exist before
            // this call.
            FlurryHelper.SetUser(this.User.Id);

            // the cloud repository
            this.Repository = new CloudRepository(this.User, this.LoadBuiltInAlbums, this.ProgressCallback, this.FinishedCallback, this.LongCallback);
            
			// The repository reaches the menu only through the four delegates passed above and
			// through this update event.
			this.Repository.CloudInterface.UpdateRequired += ( sender, args ) => this.OnUpdateRequired();

			// the different layers
			this.MenuLayer = new Layer(this.Layer, true);
			// Created after MenuLayer, under the same parent layer, and kept separate so the
			// corner overlay is not mixed with the menu screens.
			this.MenuCornerLayer = new Layer(this.Layer, true);
			
			// main
			this.MainMenuController = new MainMenuController( this );
			this.MainMenuScreen = new MainMenuScreen( this.MainMenuController, this.MenuLayer );

			// song
			this.SongMenuController = new SongMenuController( this );
			this.SongMenuScreen = new SongMenuScreen( this.SongMenuController, this.MenuLayer );

			// sheet list
			this.SheetListMenuController = new SheetListMenuController( this );
			this.SheetListMenuScreen = new SheetListMenuScreen( this.SheetListMenuController, this.MenuLayer );

			// difficulty
			this.DifficultyMenuController = new DifficultyMenuController( this );
			this.DifficultyMenuScreen = new DifficultyMenuScreen( this.DifficultyMenuController, this.MenuLayer );

			// explore
			this.ExploreMenuFeaturedController = new ExploreMenuController( this, "Featured", TopListType.Featured );
			this.ExploreMenuBestRatedController = new ExploreMenuController( this, "Best rated", TopListType.BestRated );
			this.ExploreMenuMostPlayedController = new ExploreMenuController( this, "Most played", TopListType.MostPlayed );
			this.ExploreMenuLatestController = new ExploreMenuController( this, "Latest", TopListType.Recent );

			// One screen hosts all four explore controllers, in the order given in this array.
			this.ExploreMenuScreen = new ExploreMenuScreen( new []
			{
				this.ExploreMenuFeaturedController,
				this.ExploreMenuBestRatedController,
				this.ExploreMenuMostPlayedController,
				this.ExploreMenuLatestController
			}, this.MenuLayer );


			// create
			this.CreateMenuController = new CreateMenuController( this );
			this.CreateMenuScreen = new CreateMenuScreen( this.CreateMenuController, this.MenuLayer );

			// coins
			this.CoinMenuController = new CoinMenuController( this );
			this.CoinMenuScreen = new CoinMenuScreen( this.CoinMenuController, this.MenuLayer );

			// music picker
			this.MusicPickerMenuController = new MusicPickerMenuController( this );
			this.MusicPickerMenuScreen = new MusicPickerMenuScreen( this.MusicPickerMenuController, this.MenuLayer );

			// profile
			this.ProfileMenuController = new ProfileMenuController( this );
			this.ProfileMenuScreen = new ProfileMenuScreen( this.ProfileMenuController, this.MenuLayer );

			// sheet details
			this.SheetDetailsMenuController = new SheetDetailsMenuController( this );
			this.SheetDetailsMenuScreen = new SheetDetailsMenuScreen( this.SheetDetailsMenuController, this.MenuLayer );


			// leaderboard
			this.LeaderboardMenuController = new LeaderboardMenuController( this );

			// One leaderboard controller for each of five difficulties, each bound to the shared
			// leaderboard menu controller.
			this.LeaderboardBeginnerController = new LeaderboardController( this.LeaderboardMenuController, Difficulty.Beginner );
			this.LeaderboardEasyController = new LeaderboardController( this.LeaderboardMenuController, Difficulty.Easy );
			this.LeaderboardMediumController = new LeaderboardController( this.LeaderboardMenuController, Difficulty.Medium );
			this.LeaderboardHardController = new LeaderboardController( this.LeaderboardMenuController, Difficulty.Hard );
			this.LeaderboardExpertController = new LeaderboardController( this.LeaderboardMenuController, Difficulty.Expert );

			this.LeaderboardMenuScreen = new LeaderboardMenuScreen( this.LeaderboardMenuController, new[]
				{
					this.LeaderboardBeginnerController,
					this.LeaderboardEasyController,
					this.LeaderboardMediumController,
					this.LeaderboardHardController,
					this.LeaderboardExpertController
				},
				this.MenuLayer );

			// settings
			this.SettingsMenuController = new SettingsMenuController( this );
			this.SettingsMenuScreen = new SettingsMenuScreen( this.SettingsMenuController, this.MenuLayer );

			// interstitial
			this.InterstitialMenuController = new InterstitialMenuController( this );
			this.InterstitialMenuScreen = new InterstitialMenuScreen( this.InterstitialMenuController, this.MenuLayer );



			// corners
			this.BackCornerController = new BackCornerController( this );
			this.CoinCornerController = new CoinCornerController( this );
			// Both corner controllers are placed on the corner layer, not on the menu layer.
			this.MenuCornerOverlay = new CornerOverlay( new CornerController[]
			{
				this.BackCornerController,
				this.CoinCornerController
			}, this.MenuCornerLayer );

			// Runs only after every screen and the overlay exist, so navigation can reach any of
			// them.
			this.MainMenuScreen.Navigate();
			this.MenuCornerOverlay.Navigate();
		}

		#endregion

		#region Public implementation

		/// <summary>
		/// async void, so the caller is not made to wait and exceptions are not returned to it.
		/// </summary>
		public async void OnUpdateRequired()
		{
			// Polls once a millisecond until any message box already on screen closes, so this
			// prompt never replaces one that is showing.
			while ( this.PrinoZaGame.Modal.MessageBoxController.Visible )
			{
				await Task.Delay( 1 );
			}

			int? result = await this.PrinoZaGame.Modal.MessageBoxController.ShowMessageBox( "Please update", "An update is required to connect to the server. Would you like to update now?", new[] { "Yes", "Later" } );
			// The result is the index of the pressed button: 0 is "Yes" and opens the marketplace.
			// "Later" (1) or a null result does nothing.
			if ( result == 0 )
			{
				Marketplace.Show();
			}
		}

		#endregion

		#region Private implementation

		/// <summary>
		/// Called by the repository, possibly off the draw thread, so all loading-screen changes
		/// are queued on the draw dispatcher.
		/// </summary>
		private void ProgressCallback( string text, int progress, bool cancellable )
		{
			// update the loading screen
			ScreenManager.Dispatcher.BeginInvoke( DispatcherType.Draw, () =>
			{
				this.PrinoZaGame.Modal.LoadingScreenController.Show( text );
				this.PrinoZaGame.Modal.LoadingScreenController.Progress = progress;
				// A non-cancellable step sets the cancel callback to null, clearing one left by an
				// earlier cancellable step. A cancellable one aborts every repository request.
				this.PrinoZaGame.Modal.LoadingScreenController.CancelCallback = cancellable ? (Action) (() => this.Repository.AbortAll()) : null;
			} );
		}

		private void FinishedCallback( string text )
		{
			ScreenManager.Dispatcher.BeginInvoke( DispatcherType.Draw, () =>
			{
				// A null or empty text hides the loading screen at once. Any other text is shown
				// as a timed message instead.
				if ( String.IsNullOrEmpty( text ) )
				{
					this.PrinoZaGame.Modal.LoadingScreenController.Hide();
				}
				else
				{
					this.PrinoZaGame.Modal.LoadingScreenController.ShowTimed( text );
				}
			} );
		}

		private void LongCallback()
		{
			// Sets the flag directly, without going through the dispatcher.
			this.PrinoZaGame.Modal.LoadingScreenController.LongLoad = true;
		}

		/// <summary>
		/// Handed to the repository as a delegate. The album array is loaded from content once and
		/// cached in the static property.
		/// </summary>
		private Album[] LoadBuiltInAlbums()
		{
			if ( BuiltInAlbums == null )
			{
				BuiltInAlbums = new[]
				{
					this.PrinoZaGame.Content.Load<Album>( "../Common/Albums/Collection1/Collection1" ),
				};
			}

			return BuiltInAlbums;
		}

		#endregion
	}
}
