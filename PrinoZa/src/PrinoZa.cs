/*
 * Hosts the game. The constructor picks a content folder and a virtual screen size from the device
 * width, wires input and screen management, registers save-box types and builds the five layer
 * controllers. LoadContent queues asset loading behind a loading screen, and that screen's Loaded
 * event reveals the first layers. Every Update and Draw pass runs inside an exception reporter,
 * and Draw can route the whole frame through the highest-priority enabled post effect. Activation
 * opens analytics sessions; deactivation pauses play, saves user, monetization and sheet data,
 * logs the settings and closes the sessions.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework;
using DalviLia.Framework.Audio;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Info;
using DalviLia.Framework.Input;
using DalviLia.Framework.IO;
using DalviLia.Framework.Web;
using DalviLia.Framework.Store;
using DalviLia.Framework.Threading;
using Box = DalviLia.Framework.IO.Box;
using Color = Microsoft.Xna.Framework.Color;
using PrinoZa.AgreementLayer;
using PrinoZa.BackgroundLayer;
using PrinoZa.Entities;
using PrinoZa.Entities.Save;
using PrinoZa.Flurry;
using PrinoZa.GameLayer;
using PrinoZa.MenuLayer;
using PrinoZa.ModalLayer;
using PrinoZa.Save;
using PrinoZa.WebServices;

namespace PrinoZa
{
	public class PrinoZa : Microsoft.Xna.Framework.Game
	{
		private GraphicsDeviceManager graphics;
		/// <summary>
		/// Offscreen target for post-effect frames; created in LoadContent, set to null when the
		/// window size changes, and recreated lazily by Draw at the current viewport size.
		/// </summary>
		private RenderTarget2D renderTarget;

		public ScreenManager ScreenManager { get; private set; }

		public Background Background { get; private set; }
		public Agreement Agreement { get; private set; }
		public Menu Menu { get; private set; }
		/// <summary>
		/// Fully qualified because the class itself derives from the framework's Game type.
		/// </summary>
		public global::PrinoZa.GameLayer.Game Game { get; private set; }
		public Modal Modal { get; private set; }

		public Layer GameLayer { get; private set; }

		/// <summary>
		/// Name of the content pack chosen in the constructor, which also selects the content root
		/// folder.
		/// </summary>
		private static string ResolutionPack { get; set; }

		public PrinoZa()
		{
			// Process-wide and task-level failures go to the same reporter as per-frame
			// exceptions; the returned task is not awaited here.
			AppDomain.CurrentDomain.UnhandledException += (sender, e) => ReportException(e.ExceptionObject as Exception);
			TaskScheduler.UnobservedTaskException += (sender, e) => ReportException(e.Exception);

			graphics = new GraphicsDeviceManager(this)
			{
				IsFullScreen = true,
				PreferredDepthStencilFormat = DepthFormat.None,
				SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight
			};

			graphics.PreparingDeviceSettings += (sender, e) =>
			{
				// A present interval of one ties each present to the display refresh.
				e.GraphicsDeviceInformation.PresentationParameters.PresentationInterval = PresentInterval.One;
			};

			// Chosen by strict thresholds on device width: a width of 1920 gives 1080p with a
			// 1920x1152 virtual size, 1280 gives 768p (1280 is not above 1280), and 800 or less
			// gives 480p.
			Size resolution;
			if (DeviceInfo.Resolution.Width > 1280)
			{
				ResolutionPack = "1080p";
				resolution = new Size(1920, 1152);
			}
			else if (DeviceInfo.Resolution.Width > 800)
			{
				ResolutionPack = "768p";
				resolution = new Size(1280, 768);
			}
			else
			{
				ResolutionPack = "480p";
				resolution = new Size(800, 480);
			}

			// For example, the 768p pack gives the root "Content/768p"; asset paths starting with
			// "../Common" then resolve to the shared Content/Common folder for every pack.
			Content.RootDirectory = "Content/" + ResolutionPack;

			// 166667 ticks is about 16.67 ms, one frame at 60 Hz; with IsFixedTimeStep false,
			// Update is called once per frame with the real elapsed time rather than stepped at
			// this interval.
			TargetElapsedTime = TimeSpan.FromTicks(166667L);
			IsFixedTimeStep = false;

			InputManager inputManager = new InputManager(new Dispatcher(this));
			// The resolution passed here is the virtual size the screen manager lays content out
			// in, centered horizontally and aligned to the top.
			ScreenManager = new ScreenManager(inputManager, null, resolution);
			ScreenManager.HorizontalAlignment = HorizontalAlignment.Center;
			ScreenManager.VerticalAlignment = VerticalAlignment.Top;
			ScreenManager.InputManager.GestureListener.EnabledGestures = GestureType.Tap | GestureType.Flick | GestureType.FreeDrag | GestureType.Hold;

			if (ScreenManager.DeviceManager.Accelerometer.IsAvailable)
				ScreenManager.DeviceManager.Accelerometer.Enabled = true;

			// Registering these as game components lets base.Update and base.Draw drive the
			// dispatcher, input and screen manager each frame.
			Components.Add(ScreenManager.Dispatcher);
			Components.Add(ScreenManager.InputManager);
			Components.Add(ScreenManager);

			// Each four-character tag is turned into a numeric key by ToUInt32 and mapped to the
			// box class that Box uses for that key, so every tag must be unique.
			Box.RegisterType("shit".ToUInt32(), typeof(SheetBox));
			Box.RegisterType("note".ToUInt32(), typeof(NoteBox));
			Box.RegisterType("desc".ToUInt32(), typeof(DescriptionBox));
			Box.RegisterType("song".ToUInt32(), typeof(SongBox));
			Box.RegisterType("user".ToUInt32(), typeof(UserBox));
			Box.RegisterType("opts".ToUInt32(), typeof(SettingsBox));
			Box.RegisterType("penz".ToUInt32(), typeof(MonetizationBox));
			Box.RegisterType("mset".ToUInt32(), typeof(MonetizationSettingsBox));
			Box.RegisterType("prod".ToUInt32(), typeof(InAppProductBox));
			Box.RegisterType("stor".ToUInt32(), typeof(StoreBox));
			Box.RegisterType("mtch".ToUInt32(), typeof(MatchBox));
			Box.RegisterType("ftal".ToUInt32(), typeof(FeaturedAlbumBox));
			Box.RegisterType("ftso".ToUInt32(), typeof(FeaturedSongBox));
			Box.RegisterType("ftch".ToUInt32(), typeof(FeaturedCacheBox));

			// Each layer is a child of the screen manager's root layer and is handed to the
			// controller that owns it; the game layer is also kept in a property.
			Layer bg = new Layer(ScreenManager.Layer, false);
			Layer sa = new Layer(ScreenManager.Layer, false);
			Layer me = new Layer(ScreenManager.Layer, false);
			GameLayer = new Layer(ScreenManager.Layer, false);
			Layer mo = new Layer(ScreenManager.Layer, false);

			Background = new Background(this, bg);
			Agreement = new Agreement(this, sa);
			Menu = new Menu(this, me);
			Game = new global::PrinoZa.GameLayer.Game(this, GameLayer);
			Modal = new Modal(this, mo);
		}

		protected override async void OnActivated(object sender, EventArgs args)
		{
			// Analytics sessions start each time the app is activated; the user id comes from the
			// menu's user object.
			base.OnActivated(sender, args);

			FlurryHelper.StartSession();
			GoogleAnalytics.StartSession(Menu.User.Id);
		}

		protected override void OnDeactivated(object sender, EventArgs args)
		{
			base.OnDeactivated(sender, args);

			// Play is paused before saving so the saved state is not changing underneath the
			// writes.
			Game.Pause();
			Menu.User.Save();
			Menu.Repository.Monetization.Save();
			Menu.Repository.SheetRepository.Save();

			// Records the two menu toggles as On or Off on every deactivation, before the
			// analytics session is closed.
			FlurryEvent settingsEvent = new FlurryEvent("Settings");
			settingsEvent.AddParameter("Accelerometer", Menu.SettingsMenuController.AccelerometerEnabled ? "On" : "Off");
			settingsEvent.AddParameter("Notification", Menu.SettingsMenuController.NotificationEnabled ? "On" : "Off");
			settingsEvent.Log();

			FlurryHelper.EndSession();
			GoogleAnalytics.EndSession();
		}

		protected override void Initialize()
		{
			// Set before base.Initialize because, in this framework, base.Initialize initializes
			// the components and then calls LoadContent.
			Album.GraphicsDevice = ScreenManager.GraphicsDevice;

			if (ScreenManager.DeviceManager.VibrateController.IsAvailable)
				ScreenManager.DeviceManager.VibrateController.Enabled = true;

			base.Initialize();
		}

		protected override void LoadContent()
		{
			base.LoadContent();

			// Sized from the viewport at load; Draw recreates it after the resize handler clears
			// it.
			renderTarget = new RenderTarget2D(GraphicsDevice, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
			Window.ClientSizeChanged += (sender, e) => renderTarget = null;

			LoadingScreen loadingScreen = ScreenManager.LoadingScreen;
			// The loading screen shows the splash logo while its callbacks run the queued loads.
			loadingScreen.Fade = false;

			SpriteSheet splashSheet = Content.Load<SpriteSheet>("Load/Splash");

			loadingScreen.Logos.Add(splashSheet["Splash"]);

			// First batch: toast assets, shared effects, fonts and game animations; the content
			// manager caches each asset, so later loads of the same path return the already loaded
			// object.
			loadingScreen.Callbacks.Add(() =>
			{
				ScreenManager.Toast.Sound = Content.Load<SoundEffect>("../Common/Audio/Effects/Toast").CreateInstance();
				Content.Load<Texture2D>("Toast/Invite");
				Content.Load<Texture2D>("Toast/Rate");
				Content.Load<Texture2D>("Toast/Hint");
				Content.Load<Effect>("../Common/Effects/Colorize");
				Content.Load<Effect>("../Common/Effects/Displacement");
				Content.Load<Effect>("../Common/Effects/Hue");
				Content.Load<Effect>("../Common/Effects/RgbSplit");
				Content.Load<SpriteFont>("Fonts/Large");
				Content.Load<SpriteFont>("Fonts/Medium");
				// The small font and the toast sound are kept directly on the toast; the other
				// loads only warm the cache.
				ScreenManager.Toast.Font = Content.Load<SpriteFont>("Fonts/Small");
				Content.Load<Animation>("Animations/Cursor");
				Content.Load<Animation>("Animations/Drum");
				Content.Load<Animation>("Animations/DrumHit");
				Content.Load<Animation>("Animations/DrumMiss");
				// Runs for i = 2 through 7, loading Hit2 to Hit7 and Miss2 to Miss7, twelve
				// animations in all.
				for (int i = 2; i <= 7; i++)
				{
					Content.Load<Animation>("Animations/Hit" + i);
					Content.Load<Animation>("Animations/Miss" + i);
				}
			});

			// Second batch: sound effects, backgrounds, menu and game screen textures, the
			// particle sprite sheet and badges, followed by a forced collection.
			loadingScreen.Callbacks.Add(() =>
			{
				/*Sounds */
				Content.Load<SoundEffect>("../Common/Audio/Effects/Beep");
				Content.Load<SoundEffect>("../Common/Audio/Effects/Blast");
				Content.Load<SoundEffect>("../Common/Audio/Effects/Cheer");
				Content.Load<SoundEffect>("../Common/Audio/Effects/Lost");
				Content.Load<SoundEffect>("../Common/Audio/Effects/Scratch");

				/*Menu Backgrounds */
				Content.Load<Texture2D>("BackgroundEditor");
				Content.Load<Texture2D>("BackgroundGrid");
				Content.Load<Texture2D>("BackgroundMenu");

				/*Menu Materials */
				Content.Load<Texture2D>("Menu/Logo");
				Content.Load<Texture2D>("Menu/CoinMenu/Bought");
				Content.Load<Texture2D>("Menu/CoinMenu/BuyDoubler");
				Content.Load<Texture2D>("Menu/CoinMenu/coins100");
				Content.Load<Texture2D>("Menu/CoinMenu/coins1000");
				Content.Load<Texture2D>("Menu/CoinMenu/coins300");
				Content.Load<Texture2D>("Menu/CoinMenu/coins500");
				Content.Load<Texture2D>("Menu/CoinMenu/DailyBonus");
				Content.Load<Texture2D>("Menu/CoinMenu/difficulty");
				Content.Load<Texture2D>("Menu/CoinMenu/doubler");
				Content.Load<Texture2D>("Menu/CoinMenu/Facebook");
				Content.Load<Texture2D>("Menu/CoinMenu/fanpack");
				Content.Load<Texture2D>("Menu/CoinMenu/Restore");
				Content.Load<Texture2D>("Menu/CoinMenu/Twitter");
				Content.Load<Texture2D>("Menu/Common/AlbumArtPlaceholder");
				Content.Load<Texture2D>("Menu/Common/BackButton");
				Content.Load<Texture2D>("Menu/Common/ConnectionFailed");
				Content.Load<Texture2D>("Menu/Common/Loading");
				Content.Load<Texture2D>("Menu/Common/LoadingLarge");
				Content.Load<Texture2D>("Menu/Common/LoadMore");
				Content.Load<Texture2D>("Menu/Common/NoIAP");
				Content.Load<Texture2D>("Menu/Common/NoSheet");
				Content.Load<Texture2D>("Menu/Common/NoSong");
				Content.Load<Texture2D>("Menu/Common/Rating");
				Content.Load<Texture2D>("Menu/Common/Search");
				Content.Load<Texture2D>("Menu/Common/SearchClear");
				Content.Load<Texture2D>("Menu/Common/SheetPlaceholder");
				Content.Load<Texture2D>("Menu/Common/SheetPlaceholderPlayable");
				Content.Load<Texture2D>("Menu/Common/Tooltip");
				Content.Load<Texture2D>("Menu/CreateMenu/SheetTutorial0");
				Content.Load<Texture2D>("Menu/CreateMenu/SheetTutorial1");
				Content.Load<Texture2D>("Menu/CreateMenu/SheetTutorial2");
				Content.Load<Texture2D>("Menu/CreateMenu/SheetTutorial3");
				Content.Load<Texture2D>("Menu/DifficultyMenu/Difficulty1");
				Content.Load<Texture2D>("Menu/DifficultyMenu/Difficulty2");
				Content.Load<Texture2D>("Menu/DifficultyMenu/Difficulty3");
				Content.Load<Texture2D>("Menu/DifficultyMenu/Difficulty4");
				Content.Load<Texture2D>("Menu/DifficultyMenu/Difficulty4Locked");
				Content.Load<Texture2D>("Menu/DifficultyMenu/Difficulty5");
				Content.Load<Texture2D>("Menu/DifficultyMenu/Difficulty5Locked");
				Content.Load<Texture2D>("Menu/DifficultyMenu/Unlock");
				Content.Load<Texture2D>("Menu/MainMenu/CreateMain");
				Content.Load<Texture2D>("Menu/MainMenu/ExploreMain");
				Content.Load<Texture2D>("Menu/MainMenu/PlayMain");
				Content.Load<Texture2D>("Menu/MainMenu/ProfileMain");
				Content.Load<Texture2D>("Menu/MainMenu/SettingsMain");
				Content.Load<Texture2D>("Menu/MusicPickerMenu/SearchSong");
				Content.Load<Texture2D>("Menu/ProfileMenu/Coins");
				Content.Load<Texture2D>("Menu/ProfileMenu/Name");
				Content.Load<Texture2D>("Menu/SettingsMenu/ClearCache");
				Content.Load<Texture2D>("Menu/SettingsMenu/ContactUs");
				Content.Load<Texture2D>("Menu/SettingsMenu/OnOffBack");
				Content.Load<Texture2D>("Menu/SettingsMenu/OnOffFront");
				Content.Load<Texture2D>("Menu/SettingsMenu/ReloadMusic");
				Content.Load<Texture2D>("Menu/SettingsMenu/Website");
				Content.Load<Texture2D>("Menu/SheetDetailsMenu/AuthorDetails");
				Content.Load<Texture2D>("Menu/SheetDetailsMenu/DeleteDetails");
				Content.Load<Texture2D>("Menu/SheetDetailsMenu/EditDetails");
				Content.Load<Texture2D>("Menu/SheetDetailsMenu/LeaderboardDetails");
				Content.Load<Texture2D>("Menu/SheetDetailsMenu/PlayDetails");
				Content.Load<Texture2D>("Menu/SheetDetailsMenu/RatingDetails");
				Content.Load<Texture2D>("Menu/SheetDetailsMenu/UploadDetails");
				Content.Load<Texture2D>("Menu/SheetListMenu/RecordSheet");
				Content.Load<Texture2D>("Menu/SongMenu/Featured");
				Content.Load<Texture2D>("Menu/SongMenu/RandomSong");
				Content.Load<Texture2D>("Menu/SongMenu/Tutorial");

				/*Game Materials*/
				Content.Load<Texture2D>("GameScreen/CalibrateMenu/CalibrateArrow");
				Content.Load<Texture2D>("GameScreen/Common/BackIcon");
				Content.Load<Texture2D>("GameScreen/Common/MenuButton");
				Content.Load<Texture2D>("GameScreen/Common/PauseButton");
				Content.Load<Texture2D>("GameScreen/Common/ProgressIndicator");
				Content.Load<Texture2D>("GameScreen/Common/QuitIcon");
				Content.Load<Texture2D>("GameScreen/Common/RateIcon");
				Content.Load<Texture2D>("GameScreen/Common/RestartIcon");
				Content.Load<Texture2D>("GameScreen/Common/ResumeIcon");
				Content.Load<Texture2D>("GameScreen/Common/ShareIcon");
				Content.Load<Texture2D>("GameScreen/Common/StarScoreButton");
				Content.Load<Texture2D>("GameScreen/Cursor/Fingerprint");
				Content.Load<Texture2D>("GameScreen/Editor/Circle");
				Content.Load<Texture2D>("GameScreen/Editor/Clear");
				Content.Load<Texture2D>("GameScreen/Editor/Clone");
				Content.Load<Texture2D>("GameScreen/Editor/Delete");
				Content.Load<Texture2D>("GameScreen/Editor/Edit");
				Content.Load<Texture2D>("GameScreen/Editor/End");
				Content.Load<Texture2D>("GameScreen/Editor/Forward");
				Content.Load<Texture2D>("GameScreen/Editor/Move");
				Content.Load<Texture2D>("GameScreen/Editor/Play");
				Content.Load<Texture2D>("GameScreen/Editor/Record");
				Content.Load<Texture2D>("GameScreen/Editor/Redo");
				Content.Load<Texture2D>("GameScreen/Editor/Restart");
				Content.Load<Texture2D>("GameScreen/Editor/Rewind");
				Content.Load<Texture2D>("GameScreen/Editor/Start");
				Content.Load<Texture2D>("GameScreen/Editor/Trash");
				Content.Load<Texture2D>("GameScreen/Editor/TrashActive");
				Content.Load<Texture2D>("GameScreen/Editor/Undo");
				Content.Load<Texture2D>("GameScreen/EditorMenu/DiscardIcon");
				Content.Load<Texture2D>("GameScreen/EditorMenu/SaveIcon");
				Content.Load<SpriteSheet>("GameScreen/Emitter/Particles");
				Content.Load<Texture2D>("GameScreen/Lines/Line1");
				Content.Load<Texture2D>("GameScreen/Lines/Line10");
				Content.Load<Texture2D>("GameScreen/Lines/Line11");
				Content.Load<Texture2D>("GameScreen/Lines/Line12");
				Content.Load<Texture2D>("GameScreen/Lines/Line13");
				Content.Load<Texture2D>("GameScreen/Lines/Line2");
				Content.Load<Texture2D>("GameScreen/Lines/Line3");
				Content.Load<Texture2D>("GameScreen/Lines/Line4");
				Content.Load<Texture2D>("GameScreen/Lines/Line5");
				Content.Load<Texture2D>("GameScreen/Lines/Line6");
				Content.Load<Texture2D>("GameScreen/Lines/Line7");
				Content.Load<Texture2D>("GameScreen/Lines/Line8");
				Content.Load<Texture2D>("GameScreen/Lines/Line9");
				Content.Load<Texture2D>("GameScreen/PauseMenu/CalibrateIcon");
				Content.Load<Texture2D>("GameScreen/PauseMenu/Star");
				Content.Load<Texture2D>("GameScreen/RateMenu/RateStar");
				Content.Load<Texture2D>("GameScreen/ScoreSystem/HealthBar");
				Content.Load<Texture2D>("GameScreen/ScoreSystem/HealthBarInside");
				Content.Load<Texture2D>("GameScreen/ScoreSystem/StarBar");
				Content.Load<Texture2D>("GameScreen/ScoreSystem/StarBarInside");
				Content.Load<Texture2D>("GameScreen/ScoreSystem/Top");

				/*Badges*/
				Content.Load<Texture2D>("Badges/GooglePlay");

				/*Forcefully trigger GC*/
				GC.Collect();
			});

			// The background is always shown, then either the agreement or the menu, and the modal
			// layer last; the game layer is not shown at this point.
			loadingScreen.Loaded += (sender, e) =>
			{
				Background.Layer.Show();
				// The agreement layer appears while the user's AgreementAccepted value is below 5,
				// and the menu appears once it is 5 or more.
				if (5 > Menu.User.AgreementAccepted)
					Agreement.Layer.Show();
				else
					Menu.Layer.Show();
				Modal.Layer.Show();
			};
		}

		protected override void UnloadContent()
		{
		}

		protected override void Update(GameTime gameTime)
		{
			// Routing through the reporter keeps a thrown exception from ending the frame loop
			// when no debugger is attached.
			ReportedExecution(base.Update, gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			// Picks the enabled effect with the highest Priority; with equal priorities the first
			// one in the list wins because the comparison is strict, so enabled priorities 1, 3
			// and 3 select the first effect with priority 3.
			EffectControl effect = null;
			for (int i = 0; i < EffectControl.Effects.Count; i++)
			{
				EffectControl e = EffectControl.Effects[i];
				if (e.Enabled && (effect == null || effect.Priority < e.Priority))
					effect = e;
			}

			if (effect != null)
			{
				// Null after a resize or before content is loaded, so a target matching the
				// current viewport is made here.
				if (renderTarget == null)
					renderTarget = new RenderTarget2D(GraphicsDevice, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

				// The whole frame is drawn into the target so it can be passed through the effect
				// afterwards.
				GraphicsDevice.SetRenderTarget(renderTarget);
			}

			ReportedExecution(base.Draw, gameTime);

			if (effect != null)
			{
				// Switches back to the back buffer, clears it white and draws the captured frame
				// once at the origin using the effect's shader and blend state.
				GraphicsDevice.SetRenderTarget(null);
				GraphicsDevice.Clear(Color.White);
				ScreenManager.SpriteBatch.Begin(SpriteSortMode.Deferred, effect.BlendState, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone, effect.Effect);
				ScreenManager.SpriteBatch.Draw(renderTarget, Vector2.Zero, Color.White);
				ScreenManager.SpriteBatch.End();
			}
		}

		/// <summary>
		/// Runs one framework Update or Draw pass. With a debugger attached, exceptions propagate
		/// so the debugger stops on them; without one, they are caught and reported and the loop
		/// carries on.
		/// </summary>
		private void ReportedExecution(Action<GameTime> function, GameTime gameTime)
		{
			if (!System.Diagnostics.Debugger.IsAttached)
			{
				try
				{
					function(gameTime);
				} catch (Exception e)
				{
					ReportException(e);
				}
			} else
				function(gameTime);
		}

		/// <summary>
		/// Writes the exception dump to the log and sends it to Flurry before any dialog, so the
		/// error is recorded even when no dialog is shown.
		/// </summary>
		public async Task ReportException(Exception ex)
		{
			Logger.WriteLine(ex.Dump());
			FlurryHelper.Error(ex);

			// Returns early if a message box is already open, so repeated errors do not stack
			// dialogs.
			if (Modal.MessageBoxController.Visible)
				return;

			int? o = await Modal.MessageBoxController.ShowMessageBox("Ooops... PrinoZa encountered an error...", "We are terribly sorry, we know how inconvenient this is.\r\nYou can help us prevent this error from happening in the future, by sending an error report.", new string[] { "Send", "Cancel" });
			// Index 0 is the Send button; Cancel or a null result from closing the dialog sends
			// nothing. The email body includes the user id, app version, device and the
			// accumulated log.
			if (o == 0)
				EmailCompose.Show("report@errors.example", null, null, "Error report", "Please describe what happened when this error occured:\r\n\r\n\r\nUserID: " + Menu.User.Id + "\r\nSent using " + ApplicationData.Version + " using " + DeviceInfo.Device + "\r\n\r\n" + Logger.GetLog());
		}
	}
}
