/*
 * A trash target that shows either a "Drag here" hint or the particle being held over it. Setting
 * Point raises PointChanged only when the value actually changes. The handler also runs when the
 * initialized state changes. It switches between the plain and active trash sprites and, when a
 * point is set, shows a drum animation or a polygon sprite that matches the note's type, colour
 * and subtype. Initialize and that handler read the sprites that LoadContent loads, so they depend
 * on it having run first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using Point = PrinoZa.Entities.Point;

namespace PrinoZa.GameLayer.Screens.Editor
{
    public class ParticleRemover : UIElement
    {
        #region Properties

        public Point Point
        {
            get { return point; }
            set
            {
                // Assigning the value already held raises no event, so when
                // NoteManager.ActivateTrash assigns back the point the can already holds, nothing
                // is redrawn.
                if (point != value)
                {
                    point = value;
                    if (PointChanged != null)
                        PointChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Events

        public event EventHandler PointChanged;

        #endregion

        #region Fields

        private Point point;

        private Sprite trashSprite;
        private Sprite trashActiveSprite;
        
        private Animation drumAnimation;
        private AnimationBox drumParticle;
        
        private SpriteSheet polygonSheet;
        private PictureBox polygonParticle;

        private PictureBox trash;
        private TextBox textBox;

        #endregion

        #region Constructors

        public ParticleRemover()
        {
            // One handler serves both events, so the visuals are also built when the initialized
            // state changes, not only when a point is assigned.
            InitializedChanged += ParticleRemover_PointChanged;
            PointChanged += ParticleRemover_PointChanged;
            drumParticle = new AnimationBox(ScreenManager)
            {
                HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, 
                TintColor = new Color(7, 218, 255), Scale = 0.55f, Rotation = MathHelper.PiOver4
            };
            Controls.Add(drumParticle);

            polygonParticle = new PictureBox(ScreenManager)
            {
                HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center
            };
            Controls.Add(polygonParticle);

            trash = new PictureBox(ScreenManager) { HorizontalAlignment = HorizontalAlignment.Center };
            Controls.Add(trash);

            textBox = new TextBox(ScreenManager) { HorizontalAlignment = HorizontalAlignment.Center, Text = "Drag here" };
            Controls.Add(textBox);
        }

        #endregion

        #region Methods

        public override void Initialize()
        {
            base.Initialize();
            // Both particles are placed at 40% of the active sprite's height. The hint text is
            // placed at 110% of the plain sprite's height, below the can.
            drumParticle.Position = new Vector2(0, trashActiveSprite.Height * 0.4f);
            polygonParticle.Position = new Vector2(0, trashActiveSprite.Height * .4f);
            textBox.Position = new Vector2(0, trashSprite.Height * 1.1f);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            trashSprite = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Trash"));
            trashActiveSprite = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/TrashActive"));
            drumAnimation = Game.Content.Load<Animation>("Animations/Drum");
            polygonSheet = Game.Content.Load<SpriteSheet>("GameScreen/Emitter/Particles");
            textBox.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
        }

        private void ParticleRemover_PointChanged(object sender, EventArgs e)
        {
            if (Point == null)
            {
                trash.BackgroundImage = trashSprite;
                drumParticle.Visible = false;
                polygonParticle.Visible = false;
                textBox.Visible = true;
            }
            else
            {
                trash.BackgroundImage = trashActiveSprite;
                // Visibility follows the note type; a type that is neither Drum nor Guitar shows
                // no particle, and both branches below are skipped.
                drumParticle.Visible = Point.Note.Type == NoteType.Drum;
                polygonParticle.Visible = Point.Note.Type == NoteType.Guitar;
                textBox.Visible = false;
            }

            if (drumParticle.Visible)
            {
                drumParticle.AnimationInstance = drumAnimation.CreateInstance();
                drumParticle.AnimationInstance.IsLooped = true;
                // Point is non-null here, because the null branch above hides both particles.
                drumParticle.TintColor = ColorCollection.GetColor(Point.Note.Color);
                drumParticle.Origin = DrumParticle.NoneOrigin;
            }
            else if (polygonParticle.Visible)
            {
                // Star-score notes use sprite 5; otherwise the subtype wraps into 0–4, e.g.
                // subtype 7 gives index 2. The sheet key is the index followed by the colour as
                // two digits, e.g. index 2 with colour 3 gives "203".
                int index = Point.Note.StarScore ? 5 : Point.Note.Subtype % 5;
                polygonParticle.BackgroundImage = polygonSheet[index + Point.Note.Color.ToString("00")];
                polygonParticle.Origin = PolygonParticle.NoneOrigin[index];
                polygonParticle.Scale = (index == 0 || index == 2)
                                            ? 0.66f
                                            : 0.60f;
            }
            // The control takes the trash picture's size after every change, so its bounds follow
            // the sprite now shown.
            Size = trash.Size;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Rotation grows by the elapsed time divided by 350 ms, i.e. one unit every 350 ms; a
            // 16 ms frame adds about 0.046.
            polygonParticle.Rotation += (float)gameTime.ElapsedGameTime.Ticks / TimeSpan.FromMilliseconds(350).Ticks;
        }

        #endregion
    }
}
