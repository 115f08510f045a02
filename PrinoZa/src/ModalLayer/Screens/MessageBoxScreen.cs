/*
 * Shows a centred modal message box with a title, a wrapped description and up to three buttons,
 * all driven by a MessageBoxController. The constructor builds the controls once and subscribes to
 * the controller. Each PropertyChanged event is queued through the Dispatcher to
 * MessageBoxController_PropertyChanged. That method copies the texts, resizes the box to fit them,
 * lays out the buttons the message uses, and then navigates to or away from the screen depending
 * on Controller.Visible. Initialize sets the sizes that scale with the content resolution,
 * LoadContent sets the fonts, and OnResolutionChanged re-centres the box. A button tap passes that
 * button's index to Controller.OnPress, and the back key asks the controller to hide.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Threading;
using PrinoZa.MenuLayer;
using PrinoZa.Grid.Views;
using PrinoZa.ModalLayer.Controllers;

namespace PrinoZa.ModalLayer.Screens
{
    public class MessageBoxScreen : FadeScreen<MessageBoxController>
    {
        /// <summary>
        /// Minimum box height in units of an 800-wide content resolution; Initialize converts it
        /// into MinHeightPixels.
        /// </summary>
        private const int MinHeight = 230;
        /// <summary>
        /// Static, so it holds the value computed by the most recent Initialize of any instance,
        /// and it is 0 until then.
        /// </summary>
        private static float MinHeightPixels;

        private Bar background;
        private Bar titleBackground;
        private TextBox titleTextBox;
        private Label descriptionTextBox;
        private List<ButtonItem> buttons;

        public MessageBoxScreen(MessageBoxController controller, Layer layer)
            : base(controller, layer)
        {
            NormalAnimation = new FadeAnimation(this, false);
            BackstackAnimation = new FadeAnimation(this, true);

            // The box is centred on the screen; the title, the text and the buttons sit on it.
            background = new Bar(ScreenManager);
            background.TintColor = Color.Black;
            background.HorizontalAlignment = HorizontalAlignment.Center;
            background.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(background);

            titleBackground = new Bar(ScreenManager);
            titleBackground.TintColor = ColorCollection.GetBackgroundColor(0);
            background.Controls.Add(titleBackground);

            titleTextBox = new TextBox(ScreenManager);
            background.Controls.Add(titleTextBox);

            descriptionTextBox = new Label();
            background.Controls.Add(descriptionTextBox);

            // Three buttons along the bottom edge; MessageBoxController_PropertyChanged shows as
            // many as the message has and lays them out.
            buttons = new List<ButtonItem>();
            for (int i = 0; i < 3; i++)
            {
                var button = new ButtonItem();
                button.VerticalAlignment = VerticalAlignment.Bottom;
                // The first button uses background colour index 11 and the other two use index 0,
                // so the leftmost button stands out from the rest.
                button.FillColor = ColorCollection.GetBackgroundColor(i == 0 ? 11 : 0);
                button.Visible = false;
                // All three buttons share one handler, which tells them apart by their position in
                // the list.
                button.Tap += Button_Tap;
                buttons.Add(button);
                background.Controls.Add(button);
            }

            // Controller changes are not handled inline: this handler queues the relayout on the
            // dispatcher, so it runs later rather than inside the controller's own call.
            Controller.PropertyChanged += MessageBoxController_ChangedOnDispatcher;
            BackPressed += MessageBoxScreen_BackPressed;
        }

        private void Button_Tap(object sender, EventArgs e)
        {
            // IndexOf gives 0, 1 or 2 for the tapped button, which matches the index of its label
            // in Controller.Buttons.
            Controller.OnPress(buttons.IndexOf(sender as ButtonItem));
        }

        private void MessageBoxScreen_BackPressed(object sender, EventArgs e)
        {
            // The back key leaves navigation to the controller; this screen only navigates away
            // from MessageBoxController_PropertyChanged, once it sees Controller.Visible false.
            Controller.Hide();
        }

        private void MessageBoxController_PropertyChanged()
        {
            titleTextBox.Text = Controller.Title;
            // The font is reset to Medium before the text is set, so Lines counts wrapped lines at
            // the default size. Only a text of more than 6 lines then switches to Small. Without
            // the reset, a box that once shrank would keep the small font.
            descriptionTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            descriptionTextBox.Text = Controller.Description;
            if (descriptionTextBox.Lines > 6)
                descriptionTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Small");

            // The height fits the description, the title bar, one button row and three spacings,
            // but never drops below MinHeightPixels; the width stays as Initialize set it. For
            // example, a 300 px description, a 50 px title bar, 50 px buttons and 10 px spacing
            // give 430. The buttons are positioned from this height, so it must be set first.
            background.Size = new Size(background.Size.Width, (int)Math.Max(descriptionTextBox.Size.Height + titleBackground.Size.Height + buttons[0].Size.Height + 3 * Menu.SpacingPixels, MinHeightPixels));

            // When Buttons is null, the labels, layout and visibility of the buttons stay as the
            // last message left them.
            if (Controller.Buttons != null)
            {
                // Only as many labels as the message has are copied; the switch below hides any
                // button beyond that count.
                for (int i = 0; i < Controller.Buttons.Count; i++)
                    buttons[i].Label = Controller.Buttons[i];

                int width = 0;
                switch (Controller.Buttons.Count)
                {
                    case 1:
                        // A single button spans the inner width between the two side margins.
                        width = (int)(background.Size.Width - 2 * Menu.MarginPixels);

                        buttons[0].Visible = true;
                        // The buttons are bottom-aligned, so this Y puts their bottom edge one
                        // margin above the bottom of the box.
                        buttons[0].Position = new Vector2(Menu.MarginPixels, background.Size.Height - Menu.MarginPixels);
                        buttons[0].Size = new Size(width, buttons[0].Size.Height);

                        buttons[1].Visible = false;
                        buttons[2].Visible = false;
                        break;
                    case 2:
                        // Two buttons share the inner width less one gap; for example, a 410 px
                        // box with 20 px margins and 10 px spacing gives (410 - 40 - 10) / 2 = 180
                        // each.
                        width = (int)((background.Size.Width - 2 * Menu.MarginPixels - Menu.SpacingPixels) / 2);

                        buttons[0].Visible = true;
                        buttons[0].Position = new Vector2(Menu.MarginPixels, background.Size.Height - Menu.MarginPixels);
                        buttons[0].Size = new Size(width, buttons[0].Size.Height);

                        buttons[1].Visible = true;
                        // The second button starts one width plus one gap to the right of the
                        // first, on the same row.
                        buttons[1].Position = new Vector2(buttons[0].Position.X + width + Menu.SpacingPixels, buttons[0].Position.Y);
                        buttons[1].Size = new Size(width, buttons[0].Size.Height);

                        buttons[2].Visible = false;
                        break;
                    case 3:
                        // Three buttons share the inner width less two gaps, truncated to whole
                        // pixels.
                        width = (int)((background.Size.Width - 2 * Menu.MarginPixels - 2 * Menu.SpacingPixels) / 3);

                        buttons[0].Visible = true;
                        buttons[0].Position = new Vector2(Menu.MarginPixels, background.Size.Height - Menu.MarginPixels);
                        buttons[0].Size = new Size(width, buttons[0].Size.Height);

                        buttons[1].Visible = true;
                        buttons[1].Position = new Vector2(buttons[0].Position.X + width + Menu.SpacingPixels, buttons[0].Position.Y);
                        buttons[1].Size = new Size(width, buttons[0].Size.Height);

                        buttons[2].Visible = true;
                        buttons[2].Position = new Vector2(buttons[1].Position.X + width + Menu.SpacingPixels, buttons[0].Position.Y);
                        buttons[2].Size = new Size(width, buttons[0].Size.Height);
                        break;
                    default:
                        break;
                }

                // Labels may use the button width less four margins, which keeps padding around
                // the text inside the button.
                float maxTextWidth = width - 4 * Menu.MarginPixels;
                // Each shown button's own label is measured and the smallest ratio wins, so the
                // longest label fits; the scale is then capped at 1 so labels only shrink.
                float maxLabelScale = 1;
                for (int i = 0; i < Controller.Buttons.Count; i++)
                    maxLabelScale = Math.Min(maxLabelScale, maxTextWidth / buttons[i].SpriteFont.MeasureString(buttons[i].Label).X);
                // All three buttons get the same scale, hidden ones included, so the visible
                // labels match in size.
                for (int i = 0; i < 3; i++)
                    buttons[i].LabelScale = Math.Min(1, maxLabelScale);
            }

            // The change handler also drives navigation: a visible controller brings the screen
            // forward, and a hidden one takes it back.
            if (Controller.Visible)
                Navigate();
            else
                NavigatePrevious();
        }

        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();
            // The box is centre-aligned, so this point is its centre and the box stays in the
            // middle at any resolution.
            background.Position = new Vector2(ScreenManager.Resolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.5f);
        }

        public override void Initialize()
        {
            base.Initialize();
            // Sizes are designed for an 800-wide content resolution and scaled by this factor; at
            // 1280 wide the factor is 1.6, so the box starts at 656 by 368.
            float factor = ScreenManager.ContentResolution.Width / 800.0f;
            MinHeightPixels = MinHeight * factor;
            background.Size = (Size)new Vector2(410 * factor, MinHeightPixels);
            // The title bar is inset by one margin on each side.
            titleBackground.Size = (Size)new Vector2((int)(background.Size.Width - 2 * Menu.MarginPixels), 50 * factor);
            titleBackground.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            titleTextBox.Position = new Vector2(Menu.SpacingPixels, Menu.SpacingPixels);
            descriptionTextBox.Position = new Vector2(Menu.SpacingPixels, titleBackground.Position.Y + titleBackground.Size.Height + Menu.SpacingPixels);
            // The description wraps at 90% of the box width.
            descriptionTextBox.MaxWidth = (int)(background.Size.Width * 0.9f);
            for (int i = 0; i < buttons.Count; i++)
                buttons[i].Size = new Size(0, (int)(50 * factor));
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // All texts start in the Medium font; MessageBoxController_PropertyChanged may later
            // switch the description to Small.
            titleTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            descriptionTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            for (int i = 0; i < buttons.Count; i++)
                buttons[i].SpriteFont = Game.Content.Load<SpriteFont>("Fonts/Medium");
        }

        private void MessageBoxController_Changed(object sender, EventArgs args)
        {
            MessageBoxController_PropertyChanged();
        }

        private void MessageBoxController_ChangedOnDispatcher(object sender, EventArgs args)
        {
            // BeginInvoke queues the relayout and returns at once, so the controller's change
            // event does not wait for it.
            Dispatcher.BeginInvoke(default(DispatcherType), new Action(MessageBoxController_PropertyChanged));
        }
    }
}
