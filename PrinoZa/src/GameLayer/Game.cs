/*
 * Builds the in-game layers, controllers and overlays, runs one play or edit session of a sheet
 * against a song, and keeps the game state and the media player in step. Play queues StartPlay on
 * the Update dispatcher and waits for it; StartPlay resets the session, stores the descriptions
 * and starts the player, then moves GameState to Countdown or Paused. Every GameState change
 * raises GameStateChanged, whose handler shows the pause, lost or won screens, pauses, resumes or
 * stops the player, and releases it when a play run ends or stops. Media player events are queued
 * back onto the Update dispatcher and feed GameState in turn. AssertFeaturedSongDownloaded
 * downloads a featured song behind a cancellable loading screen before it is played.
 */
#region References

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using PrinoZa.BackgroundLayer.Screens;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.GameLayer.Controllers.Corners;
using PrinoZa.GameLayer.Screens;
using PrinoZa.GameScreen;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Controllers.Corners;
using PrinoZa.MenuLayer.Screens;
using PrinoZa.Tutorials;
using PrinoZa.Tutorials.Section;
using PrinoZa.Tutorials.Sheet;
using PrinoZa.WebServices;

using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;
using DalviLia.Framework.Web;

using CornerOverlay = PrinoZa.MenuLayer.Screens.CornerOverlay;

#endregion

namespace PrinoZa.GameLayer
{
  /// <summary>
  /// Owns the session state (sheet, song, mode, difficulty, GameState) and the one media player.
  /// Every overlay and menu screen of the game layer is created once here and reused across
  /// sessions.
  /// </summary>
  public class Game : InterfaceLayer
  {
    #region Constructors and Destructors

    public Game ( PrinoZa prinoZa, Layer layer ) : base ( prinoZa, layer )
    {
      // Each sublayer is created under this layer's Layer, and each overlay or screen below is
      // attached to one of them, so a whole group can be cleared or shown at once.
      EmitterLayer = new Layer ( Layer, true );
      HUDLayer = new Layer ( Layer, true );
      ProgressIndicatorLayer = new Layer ( Layer, true );
      HintLayer = new Layer ( Layer, true );
      PopupLayer = new Layer ( Layer, true );
      CountdownLayer = new Layer ( Layer, true );
      TutorialLayer = new Layer ( Layer, true );
      GameCornerLayer = new Layer ( Layer, true );
      GameMenuLayer = new Layer ( Layer, true );

      EmitterController = new EmitterController ( this );
      EmitterScreen = new EmitterScreen ( EmitterController, EmitterLayer );

      EditorController = new EditorController ( this );
      // The editor overlay and the score overlay share HUDLayer; StartPlay navigates only the one
      // that matches the session's GameMode.
      EditorOverlay = new EditorOverlay ( EditorController, HUDLayer );

      ScoreSystemController = new ScoreSystemController ( this );
      ScoreSystemOverlay = new ScoreSystemOverlay ( ScoreSystemController, HUDLayer );

      ProgressIndicatorController = new ProgressIndicatorController ( this );
      ProgressIndicatorOverlay = new ProgressIndicatorOverlay ( ProgressIndicatorController, ProgressIndicatorLayer );

      HintController = new HintController ( this );
      HintOverlay = new HintOverlay ( HintController, HintLayer );

      PopupController = new PopupController ( this );
      PopupOverlay = new PopupOverlay ( PopupController, PopupLayer );

      CountdownController = new CountdownController ( this );
      CountdownOverlay = new CountdownOverlay ( CountdownController, CountdownLayer );

      TutorialController = new TutorialController ( this );
      TutorialOverlay = new TutorialOverlay ( TutorialController, TutorialLayer );

      PauseCornerController = new PauseCornerController ( this );
      MenuCornerController = new MenuCornerController ( this );
      StarScoreCornerController = new StarScoreCornerController ( this );
      // The three corner controllers are grouped into a single overlay on GameCornerLayer.
      GameCornerOverlay = new CornerOverlay (
        new CornerController [ ]
          {
            PauseCornerController, MenuCornerController, StarScoreCornerController
          },
        GameCornerLayer
        );

      // All menu screens share GameMenuLayer, which is why clearing PauseMenuScreen.Layer in
      // StartPlay and in the Countdown and Playing states removes whichever result or menu screen
      // was showing.
      PauseMenuController = new PauseMenuController ( this );
      PauseMenuScreen = new PauseMenuScreen ( PauseMenuController, GameMenuLayer );

      CalibrateMenuController = new CalibrateMenuController ( this );
      CalibrateMenuScreen = new CalibrateMenuScreen ( CalibrateMenuController, GameMenuLayer );

      GameLostController = new GameLostController ( this );
      GameLostScreen = new GameLostScreen ( GameLostController, GameMenuLayer );
      // Each result controller gets its screen back only after the screen exists, because the
      // screen's constructor needs the controller first.
      GameLostController.Screen = GameLostScreen;

      GameWonController = new GameWonController ( this );
      GameWonScreen = new GameWonScreen ( GameWonController, GameMenuLayer );
      GameWonController.Screen = GameWonScreen;

      TutorialLostController = new TutorialLostController ( this );
      TutorialLostScreen = new TutorialLostScreen ( TutorialLostController, GameMenuLayer );
      TutorialLostController.Screen = TutorialLostScreen;

      TutorialWonController = new TutorialWonController ( this );
      TutorialWonScreen = new TutorialWonScreen ( TutorialWonController, GameMenuLayer );
      TutorialWonController.Screen = TutorialWonScreen;

      RateMenuController = new RateMenuController ( this );
      RateMenuScreen = new RateMenuScreen ( RateMenuController, GameMenuLayer );

      // The leaderboard screen reuses controllers owned by Menu, so PrinoZaGame.Menu must already
      // be built when this constructor runs.
      LeaderboardScreen = new LeaderboardScreen (
        Menu.LeaderboardMenuController,
        new LeaderboardController [ ]
          {
            Menu.LeaderboardBeginnerController,
            Menu.LeaderboardEasyController,
            Menu.LeaderboardMediumController,
            Menu.LeaderboardHardController,
            Menu.LeaderboardExpertController
          },
        GameMenuLayer
        );

      EditorMenuController = new EditorMenuController ( this );
      EditorMenuScreen = new EditorMenuScreen ( EditorMenuController, GameMenuLayer );

      androidMediaPlayer = new AndroidMediaPlayer ( );
      // Player events are not handled where they are raised but queued onto the Update dispatcher,
      // so the GameState changes they cause happen in the update pass like every other state
      // change.
      androidMediaPlayer.Ended += ( sender, e ) => ScreenManager.Dispatcher.BeginInvoke (
        DispatcherType.Update, ( ) => MediaPlayer_Ended ( sender, e ) );
      androidMediaPlayer.Failed += ( sender, e ) => ScreenManager.Dispatcher.BeginInvoke (
        DispatcherType.Update, ( ) => MediaPlayer_Failed ( sender, e ) );
      androidMediaPlayer.IsPlayingChanged += ( sender, e ) => ScreenManager.Dispatcher.BeginInvoke (
        DispatcherType.Update, ( ) => MediaPlayer_IsPlayingChanged ( sender, e ) );
      // The player is inserted as the first control of the emitter screen, so it belongs to that
      // screen's control list.
      EmitterScreen.Controls.Insert ( 0, androidMediaPlayer );

      GameStateChanged += new EventHandler ( GameScreen_GameStateChanged );
      CountdownOverlay.Finished += delegate
                                     {
                                       // Only a countdown that is still running starts play; if
                                       // Pause moved the state to Paused during the countdown, a
                                       // later Finished is ignored.
                                       if ( GameState == GameState.Countdown )
                                         GameState = GameState.Playing;
                                     };

      // These overlays are navigated once and stay for the life of the game layer; the emitter,
      // score and editor overlays are navigated per session in StartPlay.
      ProgressIndicatorOverlay.Navigate ( );
      TutorialOverlay.Navigate ( );
      PopupOverlay.Navigate ( );
      CountdownOverlay.Navigate ( );
      GameCornerOverlay.Navigate ( );
    }

    #endregion

    #region Fields

    /// <summary>
    /// The single concrete player; MediaPlayer points at it from StartPlay until Release sets
    /// MediaPlayer back to null.
    /// </summary>
    private AndroidMediaPlayer androidMediaPlayer;
    private MediaPlayer mediaPlayer;
    private GameState gameState;

    #endregion

    #region Public Events

    public event EventHandler GameStateChanged;
    public event EventHandler MediaPlayerChanged;

    #endregion

    #region Public Properties

    // Menus
    public MenuLayer.Menu Menu
    {
      get { return PrinoZaGame.Menu; }
    }

    public SongDescription SongDescription { get; private set; }

    public SheetDescription SheetDescription { get; private set; }

    public GameMode GameMode { get; private set; }

    public Difficulty Difficulty { get; private set; }

    public MediaPlayer MediaPlayer
    {
      get { return mediaPlayer; }
      set
      {
        // Assigning the same player again raises no MediaPlayerChanged.
        if ( mediaPlayer == value )
          return;
        mediaPlayer = value;
        if ( MediaPlayerChanged != null )
          MediaPlayerChanged ( this, EventArgs.Empty );
      }
    }

    public TimeSpan PlayPosition
    {
      get { return EmitterScreen.PlayPosition; }
    }

    public EndZoneScreen EndZoneScreen
    {
      get { return PrinoZaGame.Background.EndZoneScreen; }
    }

    public Sheet Sheet
    {
      // Null before the first session, when no sheet description has been set.
      get { return SheetDescription == null ? null : SheetDescription.Sheet; }
    }

    public GameState GameState
    {
      get { return gameState; }
      private set
      {
        // The event fires only on a real change, so setting the same state twice does not re-run
        // the handler or re-show a menu.
        if ( gameState == value )
          return;
        gameState = value;
        if ( GameStateChanged != null )
          GameStateChanged ( this, EventArgs.Empty );
      }
    }

    // Controllers
    public Layer EmitterLayer { get; private set; }

    public EmitterController EmitterController { get; private set; }

    public EmitterScreen EmitterScreen { get; private set; }

    public Layer HUDLayer { get; private set; }

    public ScoreSystemController ScoreSystemController { get; private set; }

    public ScoreSystemOverlay ScoreSystemOverlay { get; private set; }

    public EditorController EditorController { get; private set; }

    public EditorOverlay EditorOverlay { get; private set; }

    public Layer ProgressIndicatorLayer { get; private set; }

    public ProgressIndicatorController ProgressIndicatorController { get; private set; }

    public ProgressIndicatorOverlay ProgressIndicatorOverlay { get; private set; }

    public Layer HintLayer { get; private set; }

    public HintController HintController { get; private set; }

    public HintOverlay HintOverlay { get; private set; }

    public Layer PopupLayer { get; private set; }

    public PopupController PopupController { get; private set; }

    public PopupOverlay PopupOverlay { get; private set; }

    public Layer CountdownLayer { get; private set; }

    public CountdownController CountdownController { get; private set; }

    public CountdownOverlay CountdownOverlay { get; private set; }

    public Layer TutorialLayer { get; private set; }

    public TutorialController TutorialController { get; private set; }

    public TutorialOverlay TutorialOverlay { get; private set; }

    public Layer GameCornerLayer { get; private set; }

    public PauseCornerController PauseCornerController { get; private set; }

    public MenuCornerController MenuCornerController { get; private set; }

    public StarScoreCornerController StarScoreCornerController { get; private set; }

    public CornerOverlay GameCornerOverlay { get; private set; }

    public Layer GameMenuLayer { get; private set; }

    public PauseMenuController PauseMenuController { get; private set; }

    public PauseMenuScreen PauseMenuScreen { get; private set; }

    public GameLostController GameLostController { get; private set; }

    public GameLostScreen GameLostScreen { get; private set; }

    public GameWonController GameWonController { get; private set; }

    public GameWonScreen GameWonScreen { get; private set; }

    public TutorialLostController TutorialLostController { get; private set; }

    public TutorialLostScreen TutorialLostScreen { get; private set; }

    public TutorialWonController TutorialWonController { get; private set; }

    public TutorialWonScreen TutorialWonScreen { get; private set; }

    public CalibrateMenuController CalibrateMenuController { get; private set; }

    public CalibrateMenuScreen CalibrateMenuScreen { get; private set; }

    public RateMenuController RateMenuController { get; private set; }

    public RateMenuScreen RateMenuScreen { get; private set; }

    public LeaderboardScreen LeaderboardScreen { get; private set; }

    public EditorMenuController EditorMenuController { get; private set; }

    public EditorMenuScreen EditorMenuScreen { get; private set; }

    #endregion

    #region Event listeners

    /// <summary>
    /// Runs in the order: clear selection, drive the countdown, show menus or results, lock
    /// rotation, drive the player, release. The player steps need MediaPlayer, so after Release,
    /// and before the first StartPlay sets it, the handler returns after the rotation step.
    /// </summary>
    private void GameScreen_GameStateChanged ( object sender, EventArgs e )
    {
      EmitterScreen.ScreenManager.Deselect ( );

      if ( GameState == GameState.Countdown )
        CountdownController.Play ( );
      else
        CountdownController.Hide ( );

      switch ( GameState )
        {
          case GameState.Countdown:
          case GameState.Playing:
            PauseMenuScreen.Layer.Clear ( );
            break;
          case GameState.Paused:
            // Tutorial sheets show the pause menu only when the player pauses; the pauses of a
            // PauseSection leave the tutorial overlay in charge.
            if ( GameMode == GameMode.Playing )
              if ( !SheetDescription.IsTutorial || !( TutorialController.CurrentSection is PauseSection ) )
                PauseMenuScreen.Show ( );
            break;
          // Stopped means a lost run, so it shows the tutorial or normal loss results.
          case GameState.Stopped:
            if ( GameMode == GameMode.Playing )
              if ( SheetDescription.IsTutorial )
                TutorialLostController.ShowResults ( );
              else
                GameLostController.ShowResults ( );
            break;
          // Ended means the song played to its end, so it shows the won results.
          case GameState.Ended:
            if ( GameMode == GameMode.Playing )
              if ( SheetDescription.IsTutorial )
                TutorialWonController.ShowResults ( );
              else
                GameWonController.ShowResults ( );
            break;
        }

      ( ( PrinoZaActivity ) Microsoft.Xna.Framework.Game.Activity ).PreventRotation = ( GameState == GameState.Playing );

      // Rotation, set just above for every state, is locked only while the state is Playing; with
      // no player the handler stops here and breaks into an attached debugger.
      if ( MediaPlayer == null )
        {
          if ( Debugger.IsAttached )
            Debugger.Break ( );
          return;
        }

      // Ended and Loading have no case: an ended song has already stopped, and Loading runs before
      // the player is started.
      switch ( GameState )
        {
          case GameState.Countdown:
          case GameState.Paused:
            MediaPlayer.Pause ( );
            break;
          case GameState.Playing:
            MediaPlayer.Resume ( );
            break;
          case GameState.Stopped:
            MediaPlayer.Stop ( );
            break;
        }

      // Only play sessions release the player on Ended or Stopped; editing sessions keep it.
      if ( GameMode == GameMode.Playing )
        if ( GameState == GameState.Ended || GameState == GameState.Stopped )
          Release ( );
    }

    /// <summary>
    /// The sender check drops events from a player that is no longer current. A play run is stopped
    /// on any failure, but the message box appears only for DrmEventArgs and only when no other
    /// message box is open.
    /// </summary>
    private async void MediaPlayer_Failed ( object sender, EventArgs e )
    {
      if ( sender != MediaPlayer )
        return;

      if ( GameMode == GameMode.Playing )
        GameState = GameState.Stopped;

      if ( !( e is DrmEventArgs ) || PrinoZaGame.Modal.MessageBoxController.Visible )
        return;

      await PrinoZaGame.Modal.MessageBoxController.ShowMessageBox (
        "Failed to play song",
        "We could not play the song you selected.\r\n" +
        "The song file could be corrupted or DRM protected.",
        new [ ] { "Okay" }
        );
    }

    private void MediaPlayer_Ended ( object sender, EventArgs e )
    {
      // A song reaching its end is what moves a run to Ended and so to the won results.
      if ( sender != MediaPlayer )
        return;
      GameState = GameState.Ended;
    }

    /// <summary>
    /// Reads IsPlaying when the queued handler runs, not when the event fired. The Play call in
    /// StartPlay is followed at once by Pause, so by the time its event is handled IsPlaying is
    /// false and a Countdown state is left alone.
    /// </summary>
    private void MediaPlayer_IsPlayingChanged ( object sender, EventArgs e )
    {
      if ( sender != MediaPlayer )
        return;
      // Any start of playback becomes Playing; a stop becomes Paused only from Playing, so
      // Countdown, Stopped and Ended are not overwritten.
      if ( MediaPlayer.IsPlaying )
        GameState = GameState.Playing;
      else if ( GameState == GameState.Playing )
        GameState = GameState.Paused;
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// StartPlay runs on the Update dispatcher and this method waits for it through the
    /// TaskCompletionSource, so GameMode, SheetDescription and SongDescription below already hold
    /// the new session's values.
    /// </summary>
    public async Task Play ( SheetDescription sheetDescription, SongDescription songDescription, GameMode gameMode, Difficulty difficulty )
    {
      var tcs = new TaskCompletionSource<bool> ( );

      ScreenManager.Dispatcher.BeginInvoke ( DispatcherType.Update, ( ) =>
      {
        StartPlay ( sheetDescription, songDescription, gameMode, difficulty );
        tcs.SetResult ( true );
      } );

      await tcs.Task;

      // The prompt is not awaited. Button 0 (Yes) opens the first creator tutorial, 2 (No) marks
      // it watched for good, and 1 (Later) changes nothing, so the prompt returns in the next
      // editing session.
      if ( GameMode == GameMode.Editing && !Menu.User.CreatorTutorialWatched &&
           !PrinoZaGame.Modal.MessageBoxController.Visible )
        {
          PrinoZaGame.Modal.MessageBoxController.ShowMessageBox (
            "Sheet Creator Tutorial",
            "Would you like to watch the Sheet Creator Tutorial?",
            new [ ] { "Yes", "Later", "No" }
            ).ContinueWith ( result =>
            {
              if ( result.Result == 0 )
                Menu.CreateMenuController.OnTutorialSelected ( Menu.CreateMenuController.Tutorials [ 0 ] );
              else if ( result.Result == 2 )
                Menu.User.CreatorTutorialWatched = true;
            } );
        }

      // If we already have been playing a song, don't re-start the timer. This is true for restarting the song.
      if ( GameMode == GameMode.Playing || !FlurryHelper.HasTimedEvent ( "Edit" ) )
        {
          // Tutorial is checked before the mode, so a tutorial sheet is timed as Tutorial in
          // either mode.
          string eventname;
          if ( SheetDescription.IsTutorial )
            eventname = "Tutorial";
          else if ( GameMode == GameMode.Playing )
            eventname = "Play";
          else
            eventname = "Edit";

          var timedEvent = new FlurryTimedEvent ( eventname );
          timedEvent.AddParameter ( "Difficulty", Difficulty.GetName ( ) );
          timedEvent.AddParameter ( "Artist", SongDescription.Artist );
          timedEvent.AddParameter ( "Title", SongDescription.Title );
          timedEvent.Start ( );
        }

      // Only featured songs are reported to analytics; a play start includes the sheet id, an edit
      // start does not.
      var featuredSong = SongDescription as FeaturedSong;
      if ( featuredSong != null )
        if ( GameMode == GameMode.Playing )
          GoogleAnalytics.ReportEvent ( featuredSong, "Start play", "Sheet ID: " + SheetDescription.Id );
        else
          GoogleAnalytics.ReportEvent ( featuredSong, "Start edit" );
    }

    /// <summary>
    /// Must run on the Update dispatcher, as Play arranges.
    /// </summary>
    private void StartPlay ( SheetDescription sheetDescription, SongDescription songDescription, GameMode gameMode, Difficulty difficulty )
    {
      // Pending repository requests are aborted before the new session starts.
      Menu.Repository.AbortAll ( );

      EmitterScreen.Reset ( );
      ScoreSystemController.Reset ( );
      EditorController.Reset ( );
      PauseMenuScreen.Layer.Clear ( );
      // Loading always differs from the later Countdown or Paused, so the state change below
      // always fires the handler; on the first session MediaPlayer is still null here and the
      // handler returns early.
      GameState = GameState.Loading;

      // A description without a sheet gets an empty one, so a new sheet can be edited.
      if ( sheetDescription.Sheet == null )
        sheetDescription.Sheet = new Sheet ( );

      // The sheet's speed is overwritten from the difficulty every time it is played.
      sheetDescription.Sheet.Speed = DifficultySettings.Get ( difficulty ).Speed;

      SheetDescription = sheetDescription;
      SongDescription = songDescription;
      GameMode = gameMode;
      Difficulty = difficulty;

      // Tutorial sections are built from the accelerometer setting, so they differ with that
      // setting.
      if ( SheetDescription is TutorialSheet )
        TutorialController.SetSections ( ( SheetDescription as TutorialSheet ).GetSections ( Menu.SettingsMenuController.AccelerometerEnabled ) );

      GC.Collect ( );

      // Play starts the song and the state handler pauses it again: a run starts in Countdown,
      // whose Finished handler switches to Playing and resumes the player; the editor starts
      // paused and its play button resumes it.
      MediaPlayer = androidMediaPlayer;
      MediaPlayer.Play ( SongDescription );
      // Setting the state runs the handler, which pauses the player for both Countdown and Paused.
      GameState = GameMode == GameMode.Playing ? GameState.Countdown : GameState.Paused;
      MediaPlayer.Pause ( );

      // The particle seeker walks the sheet's points, so the emitter follows the sheet loaded
      // above.
      EmitterScreen.ParticleSeeker.Collection = SheetDescription.Sheet.Points;
      EmitterScreen.Navigate ( );

      if ( GameMode == GameMode.Playing )
        ScoreSystemOverlay.Navigate ( );
      else
        EditorOverlay.Navigate ( );

      // The menu layer is hidden only once the game layer is fully set up.
      Menu.Layer.Hide ( );
      Layer.Show ( );
    }

    /// <summary>
    /// A paused play run resumes through a new countdown; in editing mode, or in any other state,
    /// the player is resumed directly.
    /// </summary>
    public void Resume ( )
    {
      if ( GameState == GameState.Paused && GameMode != GameMode.Editing )
        GameState = GameState.Countdown;
      else if ( MediaPlayer != null )
        MediaPlayer.Resume ( );
    }

    /// <summary>
    /// During a countdown only the state changes, and the handler stops the countdown. Otherwise
    /// the player is paused and IsPlayingChanged later moves Playing to Paused.
    /// </summary>
    public void Pause ( )
    {
      if ( GameState == GameState.Countdown )
        GameState = GameState.Paused;
      else if ( MediaPlayer != null )
        {
          MediaPlayer.Pause ( );
          new FlurryEvent ( "Pause" ).Log ( );
        }
    }

    /// <summary>
    /// The state handler stops the player and, in play mode, shows the loss results and releases
    /// the player.
    /// </summary>
    public void Stop ( )
    {
      GameState = GameState.Stopped;
    }

    /// <summary>
    /// After this MediaPlayer is null until the next StartPlay, so Resume and Pause do nothing to
    /// it.
    /// </summary>
    public void Release ( )
    {
      if ( MediaPlayer != null )
        {
          MediaPlayer.Release ( );
          MediaPlayer = null;
        }
    }

    /// <summary>
    /// The running Play or Tutorial timed event is closed as a restart with the progress as a whole
    /// percentage, e.g. Progress 0.456 gives 45.6, cast to 45, so "45%". The session then starts
    /// again with the same sheet, song, mode and difficulty.
    /// </summary>
    public async Task Restart ( )
    {
      if ( FlurryHelper.HasTimedEvent ( "Play" ) )
        {
          var timedEvent = FlurryHelper.GetTimedEvent ( "Play" );
          timedEvent.AddParameter ( "Result", "Restart" );
          timedEvent.AddParameter ( "Progress", ( int ) ( ScoreSystemController.Progress * 100 ) + "%" );
          timedEvent.End ( );
        }
      else if ( FlurryHelper.HasTimedEvent ( "Tutorial" ) )
        {
          var timedEvent = FlurryHelper.GetTimedEvent ( "Tutorial" );
          timedEvent.AddParameter ( "Result", "Restart" );
          timedEvent.AddParameter ( "Progress", ( int ) ( ScoreSystemController.Progress * 100 ) + "%" );
          timedEvent.End ( );
        }

      var featuredSong = SongDescription as FeaturedSong;
      if ( featuredSong != null )
        GoogleAnalytics.ReportEvent ( featuredSong, "Start play", "Sheet ID: " + SheetDescription.Id );

      await Play ( SheetDescription, SongDescription, GameMode, Difficulty );
    }

    /// <summary>
    /// Returns true at once for songs that are not featured or are already downloaded; otherwise it
    /// downloads to the song's file and returns whether that succeeded.
    /// </summary>
    public async Task<bool> AssertFeaturedSongDownloaded ( SongDescription songDescription )
    {
      var featuredSong = songDescription as FeaturedSong;

      if ( featuredSong == null || featuredSong.Downloaded )
        return true;

      CancellationTokenSource cancellationTokenSource;
      string url;
      Stream outStream = null;
      int previousPercent;

      url = featuredSong.PlaybackUrl;
      cancellationTokenSource = new CancellationTokenSource ( );
      PrinoZaGame.Modal.LoadingScreenController.Show ( "Downloading song..." );
      // The loading screen's cancel button cancels the token handed to the download.
      PrinoZaGame.Modal.LoadingScreenController.CancelCallback = cancellationTokenSource.Cancel;
      // Starting at -1 lets the first report of 0% reach the screen.
      previousPercent = -1;

      try
        {
          using ( outStream = featuredSong.CreateFileStream ( ) )
            {
              await Download.ToStream (
                url,
                outStream,
                cancellationTokenSource.Token,
                percent =>
                {
                  // Progress reaches the screen only when the whole percentage rises, e.g. 0.123
                  // gives 12 and shows it, then 0.125 also gives 12 and is skipped.
                  var intPercent = ( int ) ( percent * 100 );
                  if ( intPercent <= previousPercent )
                    return;
                  PrinoZaGame.Modal.LoadingScreenController.Progress = intPercent;
                  previousPercent = intPercent;
                }
                );
            }
          // The stream is disposed before the report and before the loading screen is hidden.
          GoogleAnalytics.ReportEvent ( featuredSong, "Download song", "Last progress", previousPercent );
          PrinoZaGame.Modal.LoadingScreenController.Hide ( );
          return true;
        }
      catch ( Exception )
        {
          // Any failure, a cancel included, removes the partly written file; errors while removing
          // it are ignored, so the timed message and the false result still follow.
          try
            {
              featuredSong.RemoveFile ( );
            }
          catch
            {
            }
          PrinoZaGame.Modal.LoadingScreenController.ShowTimed ( "Connection failed" );
          return false;
        }
    }

    #endregion
  }
}
