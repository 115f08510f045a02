/*
 * Shows the player's coin count in a menu corner. While the controller reports a daily bonus as
 * ready, the count alternates each second with a three-line "Daily / bonus / ready" notice. The
 * constructor builds the text boxes and hooks up taps, initialization and controller changes.
 * LoadContent assigns fonts, Initialize positions the boxes using those fonts, and Update flips
 * one flag that Refresh turns into visibility. The coin text is rewritten only on PropertyChanged
 * or InitializedChanged, while the blinking is driven by game time alone.
 */
using Microsoft.Xna.Framework;
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using PrinoZa.MenuLayer.Controllers.Corners;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens.Corner
{
    public class CoinCornerControl : CornerControl<CoinCornerController>
    {
        /// <summary>
        /// True while the bonus notice is on screen instead of the coin count; Update changes it
        /// and Refresh applies it to the five text boxes.
        /// </summary>
        private bool showingBonusReady = false;
        private DalviLia.Framework.Forms.TextBox numberTextBox;
        private DalviLia.Framework.Forms.TextBox coinTextBox;
        private DalviLia.Framework.Forms.TextBox dailyTextBox;
        private DalviLia.Framework.Forms.TextBox bonusTextBox;
        private DalviLia.Framework.Forms.TextBox readyTextBox;


        public CoinCornerControl(CoinCornerController controller)
            : base(controller)
        {
            // numbers
            numberTextBox = new DalviLia.Framework.Forms.TextBox(ScreenManager)
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
            };
            Controls.Add(numberTextBox);

            // coin symbol
            coinTextBox = new DalviLia.Framework.Forms.TextBox(ScreenManager)
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = Menu.CoinCharacter.Substring(1),
            };
            Controls.Add(coinTextBox);


            // daily bonus available
            dailyTextBox = new DalviLia.Framework.Forms.TextBox(ScreenManager)
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Text = "Daily"
            };
            Controls.Add(dailyTextBox);

            // bonus
            bonusTextBox = new DalviLia.Framework.Forms.TextBox(ScreenManager)
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Text = "bonus"
            };
            Controls.Add(bonusTextBox);

            // ready
            readyTextBox = new DalviLia.Framework.Forms.TextBox(ScreenManager)
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Text = "ready"
            };
            Controls.Add(readyTextBox);
            // Applies the initial flag value of false, so the count and symbol start visible and
            // the three notice lines start hidden.
            Refresh();
            Tap += new GestureEventHandler(CoinCornerControl_Tap);
            InitializedChanged += (sender, args) => CoinCornerController_PropertyChanged();
            // The controller's event is forwarded through the dispatcher so the text is written
            // during an update pass, not inside the event raiser; the InitializedChanged handler
            // above writes it directly.
            Controller.PropertyChanged += (sender, args) => Dispatcher.BeginInvoke(DispatcherType.Update, CoinCornerController_PropertyChanged);
        }

        void CoinCornerControl_Tap(object sender, GestureEventArgs e)
        {
            Controller.OnSelected();
        }

        public void CoinCornerController_PropertyChanged()
        {
            // The constructor never sets this text, so the count stays blank until the first of
            // these calls.
            numberTextBox.Text = Controller.Coins.ToString();
        }

        private void Refresh()
        {
            numberTextBox.Visible = !showingBonusReady;
            coinTextBox.Visible = !showingBonusReady;

            dailyTextBox.Visible = showingBonusReady;
            bonusTextBox.Visible = showingBonusReady;
            readyTextBox.Visible = showingBonusReady;
        }

        public override void Initialize()
        {
            base.Initialize();

            coinTextBox.Position = new Vector2(0, Menu.MarginPixels);
            // Reads the small font's line spacing, so LoadContent must already have assigned the
            // fonts when this runs; the three notice lines stack one line above the centre, at the
            // centre, and one line below it.
            dailyTextBox.Position = new Vector2(0, -dailyTextBox.Font.LineSpacing);
            bonusTextBox.Position = new Vector2(0, 0);
            readyTextBox.Position = new Vector2(0, dailyTextBox.Font.LineSpacing);
        }
        //// called when graphics resources need to be loaded
        protected override void LoadContent()
        {
            base.LoadContent();
            numberTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Medium");
            coinTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Medium");
            dailyTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Small");
            bonusTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Small");
            readyTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Small");
            
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Seconds is the 0–59 seconds component, so odd seconds show the notice: at 3.4 s it
            // is 3, and 3 % 2 == 1, so the notice shows; at 4.0 s the count returns. With no bonus
            // ready, the count stays shown.
            var newShow = Controller.DailyBonusReady && gameTime.TotalGameTime.Seconds % 2 == 1;
            // Refresh runs only when the state changes, not every frame.
            if (showingBonusReady != newShow)
            {
                showingBonusReady = newShow;
                Refresh();
            }
        }

    }
}
