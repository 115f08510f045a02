/*
 * Shows one message from a MessageMenuController in a centred box. The box holds a title bar with
 * the date over its lower edge, the message text, a Close button and an optional Read more button.
 * Controller changes are queued through the Dispatcher to MessageMenuController_PropertyChanged.
 * That method fills in the texts, resizes the box and shows Read more when the controller allows
 * it. Resizing the box raises SizeChanged, whose handler puts both buttons back on the bottom
 * edge. Close and the back key both go through OnBackPressed, which navigates back, while Read
 * more is handed to the controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Threading;
using PrinoZa.MenuLayer;
using PrinoZa.Grid;
using PrinoZa.Grid.Views;
using PrinoZa.ModalLayer.Controllers;

namespace PrinoZa.ModalLayer.Screens
{
    public class MessageMenuScreen : FadeScreen<MessageMenuController>
    {
        /// <summary>
        /// Minimum height in units of an 800-wide content resolution; Initialize scales it into
        /// MinHeightPixels.
        /// </summary>
        private const int MinHeight = 230;
        private static float MinHeightPixels;

        private Bar background;
        private Bar titleBackground;
        private TextBox titleTextBox, dateTextBox;
        private Label descriptionTextBox;
        private ButtonItem readMoreButton;
        private ButtonItem closeButton;

        public MessageMenuScreen(MessageMenuController controller, Layer layer)
            : base(controller, layer)
        {
            NormalAnimation = new FadeAnimation(this, false);
            BackstackAnimation = new FadeAnimation(this, true);

            // The box is centred on the screen; everything else sits on it.
            background = new Bar(ScreenManager);
            background.TintColor = Color.Black;
            background.HorizontalAlignment = HorizontalAlignment.Center;
            background.VerticalAlignment = VerticalAlignment.Center;
            // The buttons are positioned from the box height, so they are moved whenever the box
            // is resized.
            background.SizeChanged += Background_SizeChanged;
            Controls.Add(background);

            titleBackground = new Bar(ScreenManager);
            titleBackground.TintColor = ColorCollection.GetBackgroundColor(0);
            background.Controls.Add(titleBackground);

            titleTextBox = new TextBox(ScreenManager);
            background.Controls.Add(titleTextBox);

            // The date is drawn over the lower edge of the title bar.
            dateTextBox = new TextBox(ScreenManager);
            dateTextBox.VerticalAlignment = VerticalAlignment.Bottom;
            background.Controls.Add(dateTextBox);

            descriptionTextBox = new Label();
            background.Controls.Add(descriptionTextBox);

            closeButton = new ButtonItem();
            closeButton.VerticalAlignment = VerticalAlignment.Bottom;
            closeButton.Label = "Close";
            closeButton.FillColor = ColorCollection.GetBackgroundColor(0);
            closeButton.Tap += CloseButton_Tap;
            background.Controls.Add(closeButton);

            readMoreButton = new ButtonItem();
            readMoreButton.VerticalAlignment = VerticalAlignment.Bottom;
            readMoreButton.Label = "Read more";
            readMoreButton.FillColor = ColorCollection.GetBackgroundColor(11);
            // Close is always shown; Read more starts hidden until a message allows it.
            readMoreButton.Visible = false;
            readMoreButton.Tap += ReadMoreButton_Tap;
            background.Controls.Add(readMoreButton);

            // The relayout is queued on the dispatcher rather than run inside the controller's
            // change event.
            Controller.PropertyChanged += MessageMenuController_ChangedOnDispatcher;
            BackPressed += MessageMenuScreen_BackPressed;
        }

        /// <summary>
        /// Virtual so a subclass can change what Close and the back key do; by default both just
        /// navigate back.
        /// </summary>
        protected virtual void OnBackPressed()
        {
            NavigatePrevious();
        }

        private void ReadMoreButton_Tap(object sender, EventArgs e)
        {
            Controller.OnReadMoreSelected();
        }

        private void CloseButton_Tap(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        private void MessageMenuController_PropertyChanged()
        {
            // Without a message nothing is updated, and the box keeps its previous content.
            if (Controller.Message != null)
            {
                titleTextBox.Text = Controller.Message.Title;
                // The "D" format is the long date pattern of the current culture.
                dateTextBox.Text = Controller.Message.Date.ToString("D");
                descriptionTextBox.Text = Controller.Message.Message;

                // The height fits the text, the title bar, one button row and three spacings, and
                // never drops below MinHeightPixels. Setting Size raises SizeChanged, which moves
                // the buttons to the new bottom edge.
                background.Size = new Size(background.Size.Width, (int)Math.Max(descriptionTextBox.Size.Height + titleBackground.Size.Height + closeButton.Size.Height + 3 * Menu.SpacingPixels, MinHeightPixels));

                readMoreButton.Visible = Controller.ReadMoreSelectable;
            }
        }

        private void Background_SizeChanged(object sender, EventArgs e)
        {
            // The buttons are bottom-aligned, so this Y is their bottom edge, one margin above the
            // bottom of the box; Read more sits one gap to the right of Close.
            closeButton.Position = new Vector2(Menu.MarginPixels, background.Size.Height - Menu.MarginPixels);
            readMoreButton.Position = new Vector2(closeButton.Position.X + closeButton.Size.Width + Menu.SpacingPixels, closeButton.Position.Y);
        }

        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();
            // The box is centre-aligned, so this point keeps it in the middle of the screen at any
            // resolution.
            background.Position = new Vector2(ScreenManager.Resolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.5f);
        }

        public override void Initialize()
        {
            base.Initialize();
            float factor = ScreenManager.ContentResolution.Width / 800.0f;
            MinHeightPixels = MinHeight * factor;
            background.Size = (Size)new Vector2(410 * factor, MinHeightPixels);
            // The title bar is 75 units tall, which leaves room for the date under the title.
            titleBackground.Size = (Size)new Vector2((int)(background.Size.Width - 2 * Menu.MarginPixels), 75 * factor);
            titleBackground.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            titleTextBox.Position = new Vector2(Menu.SpacingPixels, Menu.SpacingPixels);
            // The date is bottom-aligned, so its bottom edge sits one spacing above the title bar
            // height and falls inside the bar.
            dateTextBox.Position = new Vector2(Menu.SpacingPixels, titleBackground.Size.Height - Menu.SpacingPixels);
            descriptionTextBox.Position = new Vector2(Menu.SpacingPixels, titleBackground.Position.Y + titleBackground.Size.Height + Menu.SpacingPixels);
            descriptionTextBox.MaxWidth = (int)(background.Size.Width * 0.9f);
            // Each button takes half the title bar width less one gap, so the pair lines up with
            // the bar; for example, a 370 px bar with 10 px spacing gives 180 each.
            int buttonWidth = (int)((titleBackground.Size.Width - Menu.SpacingPixels) / 2);
            readMoreButton.Size = new Size(buttonWidth, (int)(50 * factor));
            closeButton.Size = readMoreButton.Size;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            titleTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            // The date and the message use the Small font; the title and the buttons use Medium.
            dateTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
            descriptionTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
            readMoreButton.SpriteFont = Game.Content.Load<SpriteFont>("Fonts/Medium");
            closeButton.SpriteFont = Game.Content.Load<SpriteFont>("Fonts/Medium");
        }

        private void MessageMenuController_Changed(object sender, EventArgs args)
        {
            MessageMenuController_PropertyChanged();
        }

        private void MessageMenuController_ChangedOnDispatcher(object sender, EventArgs args)
        {
            Dispatcher.BeginInvoke(default(DispatcherType), new Action(MessageMenuController_PropertyChanged));
        }

        private void MessageMenuScreen_BackPressed(object sender, EventArgs args)
        {
            OnBackPressed();
        }
    }
}
