/*
 * A base for session-complete screens: it builds four bottom buttons, a sheet item on the left, a
 * leaderboard item on the right and a centered logo, and forwards each tap to a method on the
 * controller. When the controller raises PropertyChanged, the refresh is queued on the Update
 * dispatcher. The refresh then rebuilds the leaderboard text from LeaderboardResult and UserEntry.
 * DisplayShareUI and HideShareUI swap the buttons for hidden marketing content and back again.
 * ShowResults and OnNavigatedFrom call SoundEffect directly, so a subclass has to assign it before
 * either one runs.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using PrinoZa.MenuLayer.Screens;
using PrinoZa.Entities;

namespace PrinoZa.GameLayer.Screens
{
  /// <summary>
  /// A base <see cref="Screen"/> class for a session complete page.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public abstract class GameOverScreen<T> : GameMenuScreen<T>, IGameOverScreen where T : GameOverController
  {
    /// <summary>
    /// The button models are kept in fields because DisplayShareUI clears them from the button
    /// controllers and HideShareUI has to put the same instances back.
    /// </summary>
    OneLineItemModel button1Model;
    OneLineItemModel button2Model;
    OneLineItemModel button3Model;
    OneLineItemModel button4Model;

    SheetItemController sheetController;
    SheetItem sheetItem;

    GameOverLeaderboardItemController leaderboardController;
    GameOverLeaderboardItem leaderboardItem;
    /// <summary>
    /// This one model is changed in place on each refresh instead of being replaced, so the view
    /// bound through leaderboardController keeps the same object.
    /// </summary>
    FourLineItemModel leaderboardModel;

    PictureBox logo;
    TextBox beatMeTextBox;
    PictureBox storeBadge;

    /// <summary>
    /// Gets or sets the sound effect played when the fail screen is entered.
    /// </summary>
    protected SoundEffectInstance SoundEffect { get; set; }

    protected GameOverScreen(T controller, Layer layer)
      : base(controller, layer)
    {
      // Each button gets its label and color here; its icon is added later in LoadContent, once
      // the content manager can be used.
      button1Model = new OneLineItemModel(null, "Back", ColorCollection.GetBackgroundColor(0));
      Button1Controller.Model = button1Model;
      Button1Controller.Selected += Button1Controller_Tap;

      button2Model = new OneLineItemModel(null, "Restart", ColorCollection.GetBackgroundColor(1));
      Button2Controller.Model = button2Model;
      Button2Controller.Selected += Button2Controller_Tap;

      button3Model = new OneLineItemModel(null, "Rate", ColorCollection.GetBackgroundColor(10));
      Button3Controller.Model = button3Model;
      Button3Controller.Selected += Button3Controller_Tap;

      button4Model = new OneLineItemModel(null, "Share", ColorCollection.GetBackgroundColor(5));
      Button4Controller.Model = button4Model;
      Button4Controller.Selected += Button4Controller_Tap;

      sheetItem = new SheetItem();
      sheetItem.HorizontalAlignment = HorizontalAlignment.Left;
      sheetItem.VerticalAlignment = VerticalAlignment.Center;
      Controls.Add(sheetItem);
      sheetController = new SheetItemController();
      sheetController.View = sheetItem;

      leaderboardItem = new GameOverLeaderboardItem();
      leaderboardItem.HorizontalAlignment = HorizontalAlignment.Right;
      leaderboardItem.VerticalAlignment = VerticalAlignment.Center;
      Controls.Add(leaderboardItem);
      // Only the title is set at this point; Line2 and the two descriptions are filled in by the
      // refresh once the controller reports a leaderboard result.
      leaderboardModel = new FourLineItemModel(null, "Leaderboard", null, null, null, ColorCollection.GetBackgroundColor(3));
      leaderboardController = new GameOverLeaderboardItemController();
      leaderboardController.Model = leaderboardModel;
      leaderboardController.View = leaderboardItem;
      leaderboardController.Selected += LeaderboardItemController_Tap;

      logo = new PictureBox(ScreenManager);
      logo.HorizontalAlignment = HorizontalAlignment.Center;
      logo.VerticalAlignment = VerticalAlignment.Center;
      Controls.Add(logo);

      // The marketing content is shown only while a share screenshot is taken.
      beatMeTextBox = new TextBox(ScreenManager);
      beatMeTextBox.HorizontalAlignment = HorizontalAlignment.Left;
      beatMeTextBox.VerticalAlignment = VerticalAlignment.Center;
      beatMeTextBox.Text = "Beat me!";
      beatMeTextBox.Visible = false;
      Controls.Add(beatMeTextBox);

      storeBadge = new PictureBox(ScreenManager);
      storeBadge.HorizontalAlignment = HorizontalAlignment.Right;
      storeBadge.VerticalAlignment = VerticalAlignment.Center;
      storeBadge.Visible = false;
      Controls.Add(storeBadge);

      // The dispatching handler is subscribed instead of the refresh itself, so every model change
      // happens inside the Update dispatch and not inside the code that raised the event.
      Controller.PropertyChanged += Controller_PropertyChanging;
    }

    /// <summary>
    /// Returns early while there is no sheet description, which leaves the views showing whatever
    /// they showed before.
    /// </summary>
    void Controller_PropertyChanged()
    {
      if (Controller.SheetDescription == null)
        return;

      sheetController.Model = Controller.SheetDescription;

      // All three text fields are cleared first so none carries over from an earlier result. For
      // example, "Try again?" from ConnectionFailed would otherwise stay under a later
      // NewHighscore result whose UserEntry is null.
      leaderboardModel.Line2 = null;
      leaderboardModel.Description1 = null;
      leaderboardModel.Description2 = null;

      // Disable tapping if the leaderboard isn't available
      leaderboardModel.TapEffect = Controller.LeaderboardAvailable;

      // timeout
      if (Controller.LeaderboardResult == LeaderboardResult.NotAvailable)
      {
        leaderboardModel.Description1 = "Not available";
      }
      // not done
      else if (Controller.LeaderboardResult == LeaderboardResult.Connecting)
      {
        leaderboardModel.Description1 = "Submitting...";
      }
      // error
      else if (Controller.LeaderboardResult == LeaderboardResult.ConnectionFailed)
      {
        leaderboardModel.Description1 = "Connection failed";
        leaderboardModel.Line2 = "Try again?";
      }
      // none
      else if (Controller.LeaderboardResult == LeaderboardResult.PreviousHighscore)
      {
        // With no user entry there is no score to show, so the item only invites a tap. Otherwise
        // it shows the score and the rank as an ordinal.
        if (Controller.UserEntry == null)
        {
          leaderboardModel.Description1 = "Tap to view";
        }
        else
        {
          leaderboardModel.Description1 = Controller.UserEntry.Score.ToString();
          leaderboardModel.Description2 = Controller.UserEntry.Rank.ToOrdinal();
        }
      }
      else if (Controller.LeaderboardResult == LeaderboardResult.NewHighscore)
      {
        if (Controller.UserEntry == null)
        {
          leaderboardModel.Description1 = "Tap to view";
        }
        else
        {
          // Only a new highscore that has a user entry sets Line2. In every other case Line2 stays
          // null, apart from the connection-failed prompt.
          leaderboardModel.Line2 = "New highscore!";
          leaderboardModel.Description1 = Controller.UserEntry.Score.ToString();
          leaderboardModel.Description2 = Controller.UserEntry.Rank.ToOrdinal();
        }
      }
    }

    /// <summary>
    /// Called when the back button is pressed.
    /// </summary>
    protected override void OnBackPressed()
    {
      Controller.OnBackSelected();
    }

    /// <summary>
    /// Called when the resolution has changed.
    /// </summary>
    protected override void OnResolutionChanged()
    {
      base.OnResolutionChanged();

      // X positions are fractions of the content width and Y positions are fractions of the real
      // screen height. At 800x600 the sheet item sits at (44, 390), the leaderboard at (756, 390)
      // and the logo at (400, 402).
      sheetItem.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.055f, ScreenManager.Resolution.Height * 0.65f);
      leaderboardItem.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.945f, ScreenManager.Resolution.Height * 0.65f);
      logo.Position = new Vector2(ScreenManager.ContentResolution.Width / 2f, ScreenManager.Resolution.Height * 0.67f);

      // Position marketing stuff
      float relativePosition = (ScreenManager.Resolution.Height - leaderboardItem.Position.Y - leaderboardItem.Size.Height / 2f) / 2f;
      float relativePosition2 = ScreenManager.Resolution.Height - relativePosition;
      beatMeTextBox.Position = new Vector2(sheetItem.Position.X, relativePosition2);
      storeBadge.Position = new Vector2(leaderboardItem.Position.X, relativePosition2);
    }

    /// <summary>
    /// Called to load all content.
    /// </summary>
    protected override void LoadContent()
    {
      base.LoadContent();

      // Every sprite and the font are loaded here rather than in the constructor, because
      // Game.Content is used only once content loading has started.
      leaderboardModel.Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/SheetDetailsMenu/LeaderboardDetails"));
      logo.BackgroundImage = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/Logo"));

      button1Model.Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("GameScreen/Common/BackIcon"));
      button2Model.Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("GameScreen/Common/RestartIcon"));
      button3Model.Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("GameScreen/Common/RateIcon"));
      button4Model.Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("GameScreen/Common/ShareIcon"));

      beatMeTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
      // The badge image is loaded even though the badge stays hidden until DisplayShareUI makes it
      // visible.
      storeBadge.BackgroundImage = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Badges/GooglePlay"));
    }

    /// <summary>
    /// Shows the results.
    /// </summary>
    public virtual async Task ShowResults()
    {
      // The awaited delay equals the screen's in-animation duration, so a caller awaiting
      // ShowResults continues only after the screen has animated in.
      Navigate();
      SoundEffect.Play();

      await Task.Delay(NormalAnimation.InDuration);
    }

    /// <summary>
    /// Enables ui for sharing
    /// </summary>
    public void DisplayShareUI()
    {
      // Setting the models to null empties the four buttons so they do not appear in the share
      // view. HideShareUI undoes this step along with the visibility changes, so the two calls
      // must be made in pairs.
      Button1Controller.Model = null;
      Button2Controller.Model = null;
      Button3Controller.Model = null;
      Button4Controller.Model = null;

      storeBadge.Visible = true;
      beatMeTextBox.Visible = true;
    }

    /// <summary>
    /// Hides ui for sharing
    /// </summary>
    public void HideShareUI()
    {
      Button1Controller.Model = button1Model;
      Button2Controller.Model = button2Model;
      Button3Controller.Model = button3Model;
      Button4Controller.Model = button4Model;

      storeBadge.Visible = false;
      beatMeTextBox.Visible = false;
    }

    /// <summary>
    /// Called when the screen is navigated from.
    /// </summary>
    public override void OnNavigatedFrom()
    {
      base.OnNavigatedFrom();
      // Stopping the sound here keeps the result jingle from playing on into the next screen.
      SoundEffect.Stop();
    }

    /// <summary>
    /// Each tap handler only forwards to the controller. Button1 and the hardware back button both
    /// end up in OnBackSelected, so they behave the same way.
    /// </summary>
    void Button1Controller_Tap(object sender, EventArgs args)
    {
      Controller.OnBackSelected();
    }

    void Button2Controller_Tap(object sender, EventArgs args)
    {
      Controller.OnRestartSelected();
    }

    void Button3Controller_Tap(object sender, EventArgs args)
    {
      Controller.OnRateSelected();
    }

    void Button4Controller_Tap(object sender, EventArgs args)
    {
      Controller.OnShareSelected();
    }

    void LeaderboardItemController_Tap(object sender, EventArgs args)
    {
      Controller.OnLeaderboardSelected();
    }

    void Controller_PropertyChanged(object sender, EventArgs args)
    {
      Controller_PropertyChanged();
    }

    void Controller_PropertyChanging(object sender, EventArgs args)
    {
      // BeginInvoke queues the refresh for the Update dispatch and returns at once, so several
      // changes in a row each queue their own refresh.
      Dispatcher.BeginInvoke(DalviLia.Framework.Threading.DispatcherType.Update, Controller_PropertyChanged);
    }
  }
}
