/*
 * Lets the player adjust a timing delay held by CalibrateMenuController and shows it in seconds in
 * a large centered box. Taps on the up and down arrows call the controller's step methods, and a
 * vertical drag anywhere on the screen sends a scaled fine-tune amount. The controller's
 * PropertyChanged queues a text refresh through the dispatcher. Of the inherited bottom buttons,
 * the first reads Back but saves, and the second reads Restart and undoes. Arriving and leaving
 * start and end a timed Flurry event tagged with the delay in milliseconds.
 */
#region Using Directives

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;

using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.Repository;

#endregion

namespace PrinoZa.GameLayer.Screens
{
    public class CalibrateMenuScreen : GameMenuScreen<CalibrateMenuController>
    {
        private StringBox delayBox;

        private PictureBox upButton, downButton;

        private TextBox hintTextBox;

        #region Models
        /// <summary>
        /// Kept as fields because the constructor creates them with null icons and LoadContent
        /// fills the icons in later.
        /// </summary>
        private Grid.Models.OneLineItemModel button1Model;
        
        private Grid.Models.OneLineItemModel button2Model;
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs through the dispatcher queue set up in the constructor. Replace writes
        /// Controller.Delay.TotalSeconds into the box's string, and Concat then appends the unit
        /// 's' after the number.
        /// </summary>
        private void Controller_PropertyChanged()
        {
            this.delayBox.String.Replace(Controller.Delay.TotalSeconds, 3);
            this.delayBox.String.Concat('s');
        }

        private void Up_Tap(Object sender, GestureEventArgs e)
        {
            Controller.OnUpSelected();
        }

        private void Down_Tap(Object sender, GestureEventArgs e)
        {
            Controller.OnDownSelected();
        }

        private void Calibrate_FreeDrag(Object sender, GestureEventArgs e)
        {
            // Scales the vertical drag to an 800-unit reference width, so the same share of the
            // screen gives the same fine-tune at any resolution: a 6-pixel drag on a 480-wide
            // content area passes 6 * 800 / 480 = 10.
            Controller.Finetune(e.Gesture.Delta.Y * 800 / ScreenManager.ContentResolution.Width);
        }
        #endregion

        #region Logic
        public override void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            // OnNavigatedFrom looks the event up by this same name, so the two names must match.
            // The "0.0" format keeps one decimal, so 12.34 ms is sent as 12.3ms.
            FlurryTimedEvent flurryEvent = new FlurryTimedEvent("Calibrate");
            flurryEvent.AddParameter("Delay", Controller.Delay.TotalMilliseconds.ToString("0.0") + "ms");
            flurryEvent.Start();
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();

            // Records the delay again as it stands on leaving, after any adjustment, before ending
            // the event.
            FlurryTimedEvent flurryEvent = FlurryHelper.GetTimedEvent("Calibrate");
            flurryEvent.AddParameter("Delay", Controller.Delay.TotalMilliseconds.ToString("0.0") + "ms");
            flurryEvent.End();
        }

        /// <summary>
        /// Replaces the base behaviour of navigating back, so the back key does the same as the
        /// Back button and leaves through the controller's save.
        /// </summary>
        protected override void OnBackPressed()
        {
            Controller.OnSaveSelected();
        }

        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();

            // Every element is centered on half the content width, and its Y is a fraction of the
            // full height. For a 480-pixel height, the up arrow, delay, down arrow and hint sit at
            // 105.6, 158.4, 211.2 and 360.
            this.delayBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.33f);
            this.upButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.22f);
            this.downButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.44f);
            this.hintTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.75f);
        }
        #endregion

        #region Loading
        protected override void LoadContent()
        {
            base.LoadContent();

            this.delayBox.Font = Game.Content.Load<SpriteFont>("Fonts/Large");
            this.hintTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            // Both arrows share one texture, and only the horizontal flip set on upButton in the
            // constructor tells them apart.
            this.upButton.BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("GameScreen/CalibrateMenu/CalibrateArrow"));
            this.downButton.BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("GameScreen/CalibrateMenu/CalibrateArrow"));

            this.button1Model.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Common/BackIcon"));
            this.button2Model.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Common/RestartIcon"));
        }
        #endregion

        #region Constructor
        public CalibrateMenuScreen(CalibrateMenuController controller, Layer layer) : base (controller, layer)
        {
            // This button reads Back but calls the controller's save, the same as OnBackPressed.
            button1Model = new Grid.Models.OneLineItemModel(null, TextConstants.Back, ColorCollection.GetBackgroundColor(0));
            Button1Controller.Model = button1Model;
            Button1Controller.Selected += delegate { Controller.OnSaveSelected(); };

            button2Model = new Grid.Models.OneLineItemModel(null, TextConstants.Restart, ColorCollection.GetBackgroundColor(3));
            Button2Controller.Model = button2Model;
            Button2Controller.Selected += delegate { Controller.OnUndoSelected(); };

            //delayTextBox
            delayBox = new StringBox(ScreenManager);
            delayBox.HorizontalAlignment = HorizontalAlignment.Center;
            delayBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(delayBox);
            //upButton
            upButton = new PictureBox();
            upButton.Orientation = Orientation.Vertical;
            upButton.Flip.FlipHorizontal = true;
            upButton.HorizontalAlignment = HorizontalAlignment.Center;
            upButton.VerticalAlignment = VerticalAlignment.Center;
            upButton.BackgroundColor = 255 * Color.Black;
            upButton.Selectable = true;
            upButton.Tap += Up_Tap;
            Controls.Add(upButton);
            //downButton
            downButton = new PictureBox();
            downButton.Orientation = Orientation.Vertical;
            downButton.HorizontalAlignment = HorizontalAlignment.Center;
            downButton.VerticalAlignment = VerticalAlignment.Center;
            downButton.BackgroundColor = 255 * Color.Black;
            downButton.Selectable = true;
            downButton.Tap += Down_Tap;
            Controls.Add(downButton);
            //hintTextBox
            hintTextBox = new TextBox(ScreenManager);
            hintTextBox.Text = TextConstants.DragHintNote;
            hintTextBox.HorizontalAlignment = HorizontalAlignment.Center;
            hintTextBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(hintTextBox);
            //fine-tuning by a vertical drag anywhere on the screen
            FreeDrag += Calibrate_FreeDrag;

            // The handler is not run inline; BeginInvoke queues Controller_PropertyChanged on the
            // dispatcher's Update queue.
            Controller.PropertyChanged += delegate { this.Dispatcher.BeginInvoke(DispatcherType.Update, Controller_PropertyChanged); };
        }
        #endregion
    }
}
