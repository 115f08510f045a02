using System;
using System.Threading.Tasks;
using DalviLia.Framework.Forms;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.GameScreen;
using PrinoZa.Entities;
using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Screens;
using PrinoZa.Flurry;
using DalviLia.Framework.Store;

namespace PrinoZa.GameLayer.Screens
{
  /// <summary>
  /// Defines the view and viewmodel for the playing field.
  /// </summary>
  public class EmitterScreen : ControllerScreen<EmitterController>
  {
    /// <summary>
    /// Margin before the last playable note at which a trial sheet is offered for purchase, so the
    /// full sheet can download in time.
    /// </summary>
    static readonly TimeSpan SheetDownloadTime = TimeSpan.FromSeconds(15);

    /// <summary>
    /// Set once the purchase prompt has fired for this play, so Update does not ask again every
    /// frame; cleared only by Reset.
    /// </summary>
    bool buySheetCalled = false;

    /// <summary>
    /// Gets the particle seeker.
    /// </summary>
    public ParticleSeeker ParticleSeeker { get; private set; }

    /// <summary>
    /// Gets the cursor manager.
    /// </summary>
    public CursorManager CursorManager { get; private set; }

    /// <summary>
    /// Gets the beat detector.
    /// </summary>
    public BeatDetector BeatDetector { get; private set; }

    /// <summary>
    /// Gets the time at which the last beat occurred.
    /// </summary>
    public TimeSpan? LastBeat { get; private set; }

    /// <summary>
    /// Gets the lag detector.
    /// </summary>
    public LagDetector LagDetector { get; private set; }

    /// <summary>
    /// Gets the time at which the last lag occurred.
    /// </summary>
    public TimeSpan? LastLag { get; private set; }

    /// <summary>
    /// Gets the last updated position of the media player.
    /// </summary>
    public TimeSpan PlayPosition { get; private set; }

    /// <summary>
    /// Gets the currenttime of the sheet, which may lag behind the position of the media player.
    /// </summary>
    public TimeSpan CurrentTime
    {
      get
      {
        // With no sheet or no player there is no timeline, so sheet time stays at zero.
        if (Controller.Game.SheetDescription == null || Controller.Game.MediaPlayer == null)
          return TimeSpan.Zero;
        // Sheet time is the player position minus both the sheet's delay and the player's delay,
        // so it can be negative near the start.
        return PlayPosition - Controller.Game.SheetDescription.Delay - Controller.Game.MediaPlayer.Delay;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EmitterScreen"/> class.
    /// </summary>
    /// <param name="controller">The controller.</param>
    /// <param name="layer">The layer.</param>
    public EmitterScreen(EmitterController controller, Layer layer)
      : base(controller, layer)
    {
      NormalAnimation = new ScreenAnimation(this, false);
      BackstackAnimation = new ScreenAnimation(this, true);

      // ParticleSeeker
      ParticleSeeker = new ParticleSeeker(this);
      Controls.Add(ParticleSeeker);

      // CursorManager
      CursorManager = new CursorManager(Controller.Game);
      Controls.Add(CursorManager);

      // Beat detector
      BeatDetector = new BeatDetector(Devices.Accelerometer);
      BeatDetector.Beat += (sender, e) =>
      {
        // Beats and lags are recorded only while playing, so taps during a pause or menu leave the
        // last values as they were.
        if (Controller.Game.GameState == GameState.Playing)
          LastBeat = CurrentTime;
      };

      // Lag detector
      LagDetector = new LagDetector();
      LagDetector.Lag += (sender, e) =>
      {
        if (Controller.Game.GameState == GameState.Playing)
          LastLag = CurrentTime;
      };

      this.BackPressed += EmitterScreen_BackPressed;
    }

    private void EmitterScreen_BackPressed(object sender, EventArgs e)
    {
      Controller.Game.Pause();

      // Back always pauses; only in editing mode does it also open the editor menu.
      if (Controller.Game.GameMode == GameMode.Editing)
      {
        Controller.Game.EditorMenuScreen.Navigate();
      }
    }

    /// <summary>
    /// Resets the last beat, the last lag and the sheet purchase state.
    /// </summary>
    public void Reset()
    {
      LastBeat = null;
      LastLag = null;
      buySheetCalled = false;
    }

    /// <summary>
    /// Called when the game should update itself.
    /// </summary>
    /// <param name="gameTime">The time passed.</param>
    public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
    {
      base.Update(gameTime);

      // Update the lag detector
      LagDetector.Update();

      MediaPlayer mediaPlayer = Controller.Game.MediaPlayer;
      if (mediaPlayer != null)
      {
        TimeSpan position = mediaPlayer.PlayPosition;
        // Positive when the smoothed position is ahead of the player.
        TimeSpan difference = PlayPosition - position;

        // Is it playing and did it need t sync?
        if (mediaPlayer.IsPlaying && position > MediaPlayer.SyncThreshold && new TimeSpan(Math.Abs(difference.Ticks)) < MediaPlayer.SyncThreshold)
        {
          // Adjust without making it go backward
          PlayPosition += gameTime.ElapsedGameTime + TimeSpan.FromMilliseconds(difference > TimeSpan.Zero ? -1 : 1);
        }
        else
        {
          // Just sync
          PlayPosition = position;
        }
      }
      else
      {
        // With no player the position reads zero.
        PlayPosition = TimeSpan.Zero;
      }

      // Only trial sheets during play are checked, and only until the prompt has fired once.
      if (!buySheetCalled && Controller.Game.SheetDescription != null && Controller.Game.SheetDescription.Sheet.IsTrial && Controller.Game.GameState == GameState.Playing)
      {
        Sheet sheet = Controller.Game.SheetDescription.Sheet;
        if (sheet.Notes.Count > 0)
        {
          // The prompt time is the last note minus the sheet speed and the download margin. With
          // last note 60 s, speed 2 s and margin 15 s, the prompt comes at 43 s.
          TimeSpan buyTime = sheet.Notes[sheet.Notes.Count - 1].PlayPosition - sheet.Speed - SheetDownloadTime;

          // For short sheets where that time is not positive, the prompt waits until the last note
          // instead.
          if (PlayPosition > (buyTime.TotalSeconds > 0 ? buyTime : sheet.Notes[sheet.Notes.Count - 1].PlayPosition))
          {
            // Set before the purchase starts, so the next frame cannot start a second purchase
            // while the first one is still running.
            buySheetCalled = true;

            int price = Controller.Menu.Repository.Monetization.GetSheetPrice(Controller.Game.SheetDescription);
            // Without enough coins the player is asked to buy more; otherwise the sheet is bought
            // straight away. Neither task is awaited.
            if (Controller.Menu.Repository.Monetization.Coins < price)
            {
              // ask for coins
              BuyMoreCoins(price);
            }
            else
            {
              BuySheet();
            }
          }
        }
      }
    }

    async Task BuyMoreCoins(int price)
    {
      // Play is paused while the dialog and the store are open; every path below resumes or stops
      // it.
      Controller.Game.Pause();

      int? result = null;
      // If another message box is already showing, none is shown, and the result stays null, which
      // is logged as "No".
      if (!Controller.Modal.MessageBoxController.Visible)
        result = await Controller.Modal.MessageBoxController.ShowMessageBox("Download sheet", "You need more" + Menu.CoinCharacter + " to download this sheet. Would you like to get more?", new[] { "Yes", "No" });

      var e = new FlurryEvent("Trial - get more coins");
      e.AddParameter("Response", result == 0 ? "Yes" : "No");

      // more coins dialog
      if (result == 0)
        await Controller.Menu.CoinMenuController.OnProductSelected(new InAppProduct("coins100", "", "", "", InAppProductType.Consumable));

      // The coin balance is checked again after the store, whether or not the player went there,
      // since it may now cover the price.
      if (Controller.Menu.Repository.Monetization.Coins >= price)
      {
        e.AddParameter("Conversion", "Yes");

        // The third argument is false here but true in BuySheet; a failed download stops the game.
        if (await Controller.Menu.Repository.GetRemoteSheet(Controller.Game.SheetDescription, false, false))
          Controller.Game.Resume();
        else
          Controller.Game.Stop();
      }
      else
      {
        e.AddParameter("Conversion", "No");
        Controller.Game.Stop();
      }

      // The event is logged once, with both the response and the conversion set on every path.
      e.Log();
    }

    async Task BuySheet()
    {
      bool buy = await Controller.Menu.Repository.GetRemoteSheet(Controller.Game.SheetDescription, false, true);
      if (!buy)
      {
        Controller.Game.Stop();

        // Play is stopped before the message box is shown; if another box is already visible, no
        // message appears.
        if (!Controller.Modal.MessageBoxController.Visible)
          await Controller.Modal.MessageBoxController.ShowMessageBox("Connection failed", "We couldn't download the whole sheet. Please make sure you are connected to the internet.", new[] { "Okay" });
      }
    }
  }
}
