/*
 * A round, tappable editor button: a circle background with a label under it, a scaling behaviour
 * on the circle and a tap behaviour on the whole control. Active drives the scaling behaviour
 * through ActiveChanged, with Show when true and Hide when false. The label is placed again
 * whenever the circle's scale changes, and a tint set on the control is passed on to the circle.
 * LoadContent supplies the circle sprite, whose size Initialize uses to size the control.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.GameLayer.Screens.Editor
{
    public class SelectorBase : UIElement
    {
        #region Properties

        public bool Active
        {
            get { return active; }
            set
            {
                // Only a real change raises ActiveChanged, so setting false on a new control never
                // calls Hide.
                if (active != value)
                {
                    active = value;
                    if (ActiveChanged != null)
                        ActiveChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string Label
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public EditorOverlay EditorOverlay { get; private set; }

        #endregion

        #region Events

        public event EventHandler ActiveChanged;

        #endregion

        #region Fields

        private ScalingBehavior scalingBehavior;
        protected PictureBox background;
        private TextBox textBox;

        private bool active;

        #endregion

        #region Constructors

        public SelectorBase(EditorOverlay editor)
        {
            EditorOverlay = editor;
            Selectable = true;
            HorizontalAlignment = HorizontalAlignment.Center;

            background = new PictureBox(ScreenManager) { HorizontalAlignment = HorizontalAlignment.Center };
            Controls.Add(background);

            scalingBehavior = new ScalingBehavior(background);
            scalingBehavior.InScale = 1f;
            scalingBehavior.OutScale = 0.8f;
            Controls.Add(scalingBehavior);

            textBox = new TextBox(ScreenManager) { HorizontalAlignment = HorizontalAlignment.Center };
            Controls.Add(textBox);

            Controls.Add(new TapBehavior(this));

            ActiveChanged += SelectorBase_ActiveChanged;
            TintColorChanged += (sender, args) => background.TintColor = TintColor;
            background.ScaleChanged += Background_ScaleChanged;
            // The label is also placed when the initialized state changes, so it has a position
            // even if the scale never changes.
            InitializedChanged += Background_ScaleChanged;
        }

        #endregion

        #region Methods

        public override bool InBounds(Vector2 vector)
        {
            // The hit area reaches 15% of the height above the top, e.g. for height 100 it covers
            // y from -15 up to 100.
            return new Rectangle(0, -(int)(0.15f * Size.Height), Size.Width, (int)(1.15f * Size.Height)).Contains((int)vector.X, (int)vector.Y);
        }

        private void SelectorBase_ActiveChanged(object sender, EventArgs e)
        {
            if (Active)
                scalingBehavior.Show();
            else
                scalingBehavior.Hide();
        }

        private void Background_ScaleChanged(object sender, EventArgs eventArgs)
        {
            // The label sits under the scaled circle with a gap of 10% of the unscaled height;
            // e.g. height 100 at scale 0.8 gives y = 80 + 10 = 90.
            textBox.Position = new Vector2(Size.Width / 2f, background.Size.Height * background.Scale + background.Size.Height * 0.1f);
        }

        public override void Initialize()
        {
            base.Initialize();
            // The control is 35% taller than the circle, and the label sits in that extra height;
            // e.g. a 100×100 circle gives a 100×135 control.
            Size = new Size(background.Size.Width, (int)(background.Size.Height * 1.35f));
            background.Position = new Vector2(Size.Width / 2f, 0);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            background.BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Circle"));
            textBox.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
        }

        #endregion
    }
}
