/*
 * Runs one conveyor note drawn as a coloured polygon sprite while idle, or as a hit or miss
 * animation. The look depends on a subtype taken from the note and on a colour taken from the
 * note's Color. LoadContent fills static tables once: 72 sprites, and for each of six subtypes a
 * hit animation, a miss animation and the three origins. SetContent reads the note to pick the
 * subtype, scale, image or animation and origin, and it carries animation progress over when the
 * animation stays the same. HitTest checks cursor distance in this control's coordinates. Compare
 * checks how far the particle is from its end position. Draw either lets the base class play the
 * animation or draws the sprite itself.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input;
using PrinoZa.GameLayer;
using PrinoZa.GameLayer.Screens;
using PrinoZa;

namespace PrinoZa.GameScreen
{
    /// <summary>
    /// A particle on the conveyor.
    /// </summary>
    public class PolygonParticle : Particle
    {
        /// <summary>
        /// Images.
        /// </summary>
        private static Sprite[] images = new Sprite[72];

        /// <summary>
        /// Hit animations.
        /// </summary>
        private static Animation[] hit = new Animation[6];

        /// <summary>
        /// Missed animations.
        /// </summary>
        private static Animation[] missed = new Animation[6];

        /// <summary>
        /// Image origins.
        /// </summary>
        public static ReadOnlyCollection<Vector2> NoneOrigin { get; private set; }

        /// <summary>
        /// Animation origins.
        /// </summary>
        private static Vector2[] noneOrigin = new Vector2[6];

        /// <summary>
        /// Hit origins.
        /// </summary>
        private static Vector2[] hitOrigin = new Vector2[6];

        /// <summary>
        /// Missed animation origins.
        /// </summary>
        private static Vector2[] missedOrigin = new Vector2[6];

        /// <summary>
        /// Index from 0 to 5 into the hit, missed and origin tables. SetContent sets it, and Draw
        /// reads it again.
        /// </summary>
        private int subtype;

        static PolygonParticle()
        {
            // ReadOnlyCollection wraps the array rather than copying it, so origins written later
            // in LoadContent show through NoneOrigin.
            NoneOrigin = new ReadOnlyCollection<Vector2>(noneOrigin);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PolygonParticle(ParticleSeeker particleSeeker) : base(particleSeeker)
        {
        }

        /// <summary>
        /// Size follows whatever is currently shown. An animation's frame size wins over the
        /// background image, and when neither is set the size is Size.Empty.
        /// </summary>
        protected override Size Resize()
        {
            if (AnimationInstance != null)
                return new Size(AnimationInstance.Animation.Width, AnimationInstance.Animation.Height);
            if (BackgroundImage != null)
                return new Size(BackgroundImage.Width, BackgroundImage.Height);
            return Size.Empty;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            
            // images[0] stays null until the first instance loads content, so the tables are
            // filled once and shared by all polygon particles.
            if (images[0] == null)
            {
                Sprite image;
                SpriteSheet particles = Game.Content.Load<SpriteSheet>("GameScreen/Emitter/Particles");

                // The sheet key is the subtype digit followed by a two-digit colour index. For
                // example, i = 14 gives 14 % 6 = 2 and 14 / 6 = 2, so the key is "202". The array
                // is therefore ordered colour-major, as SetContent's Color * 6 + subtype expects.
                for (int i = 0; i < images.Length; i++)
                    images[i] = particles[(i % 6) + (i / 6).ToString("00")];               
                
                // Each subtype's idle origin is measured on its colour-0 sprite and reused for
                // every colour. Hit and miss origins are fractions of their animation frame size.
                image = images[0];
                hit[0] = Game.Content.Load<Animation>("Animations/Hit3");
                missed[0] = Game.Content.Load<Animation>("Animations/Miss3");
                noneOrigin[0] = new Vector2(image.Width * 0.51f, image.Height * 0.64f);
                hitOrigin[0] = new Vector2(hit[0].Width * 0.46f, hit[0].Height * 0.48f);
                missedOrigin[0] = new Vector2(missed[0].Width * 0.52f, missed[0].Height * 0.32f);

                image = images[1]; 
                hit[1] = Game.Content.Load<Animation>("Animations/Hit4");
                missed[1] = Game.Content.Load<Animation>("Animations/Miss4");
                noneOrigin[1] = new Vector2(image.Width * 0.50f, image.Height * 0.50f);
                hitOrigin[1] = new Vector2(hit[1].Width * 0.49f, hit[1].Height * 0.42f);
                missedOrigin[1] = new Vector2(missed[1].Width * 0.48f, missed[1].Height * 0.30f);

                image = images[2]; 
                hit[2] = Game.Content.Load<Animation>("Animations/Hit5");
                missed[2] = Game.Content.Load<Animation>("Animations/Miss5");
                noneOrigin[2] = new Vector2(image.Width * 0.49f, image.Height * 0.55f);
                hitOrigin[2] = new Vector2(hit[2].Width * 0.48f, hit[2].Height * 0.42f);
                missedOrigin[2] = new Vector2(missed[2].Width * 0.50f, missed[2].Height * 0.33f);

                image = images[3]; 
                hit[3] = Game.Content.Load<Animation>("Animations/Hit6");
                missed[3] = Game.Content.Load<Animation>("Animations/Miss6");
                noneOrigin[3] = new Vector2(image.Width * 0.50f, image.Height * 0.50f);
                hitOrigin[3] = new Vector2(hit[3].Width * 0.47f, hit[3].Height * 0.45f);
                missedOrigin[3] = new Vector2(missed[3].Width * 0.49f, missed[3].Height * 0.34f);

                image = images[4]; 
                hit[4] = Game.Content.Load<Animation>("Animations/Hit7");
                missed[4] = Game.Content.Load<Animation>("Animations/Miss7");
                noneOrigin[4] = new Vector2(image.Width * 0.50f, image.Height * 0.50f);
                hitOrigin[4] = new Vector2(hit[4].Width * 0.48f, hit[4].Height * 0.41f);
                missedOrigin[4] = new Vector2(missed[4].Width * 0.50f, missed[4].Height * 0.32f);

                image = images[5];
                hit[5] = Game.Content.Load<Animation>("Animations/Hit2");
                missed[5] = Game.Content.Load<Animation>("Animations/Miss2");
                noneOrigin[5] = new Vector2(image.Width * 0.50f, image.Height * 0.53f);
                hitOrigin[5] = new Vector2(hit[5].Width * 0.48f, hit[5].Height * 0.42f);
                missedOrigin[5] = new Vector2(missed[5].Width * 0.49f, missed[5].Height * 0.34f);
            }
        }

        protected override void SetContent()
        {
            // A star-score note always uses subtype 5. Any other note uses Subtype % 5, so subtype
            // 5 is reached only through StarScore.
            subtype = Point.Note.StarScore ? 5 : Point.Note.Subtype % 5;

            // Subtypes 0 and 2 draw at full size, and every other subtype at 0.9.
            switch (subtype)
            {
                case 0:
                case 2:
                    Scale = 1;
                    break;
                case 1:
                default:
                    Scale = .9f;
                    break;
            }

            // Points other than the note's first point in play, or other than control points in
            // the editor, shrink by a further 0.9. For example, subtype 1 becomes 0.81. GetColor
            // darkens the same points.
            if ((ParticleSeeker.GameScreen.GameMode == GameMode.Playing && Point != Point.Note.Points[0]) ||
                (ParticleSeeker.GameScreen.GameMode == GameMode.Editing && !Point.ControlPoint))
                Scale *= .9f;

            // Save current animation state
            AnimationInstance previousAnimation = AnimationInstance;


            // Save graphics to be able to update other properties
            switch (State)
            {
                case ParticleState.None:
                    // Picks the sprite for this note's colour and subtype: colour 3 with subtype 2
                    // gives 3 * 6 + 2 = 20. Without a Point, colour 0 is used.
                    BackgroundImage = images[(Point != null ? (int)Point.Note.Color : 0) * 6 + subtype];
                    AnimationInstance = null;
                    Origin = noneOrigin[subtype];
                    break;
                case ParticleState.Hit:
                    BackgroundImage = null;
                    AnimationInstance = hit[subtype].CreateInstance();
                    Origin = hitOrigin[subtype];
                    break;
                case ParticleState.Missed:
                    BackgroundImage = null;
                    AnimationInstance = missed[subtype].CreateInstance();
                    Origin = missedOrigin[subtype];
                    break;
                case ParticleState.Destroy:
                    BackgroundImage = null;
                    AnimationInstance = hit[subtype].CreateInstance();
                    Origin = hitOrigin[subtype];
                    break;
                case ParticleState.Finished:
                    BackgroundImage = null;
                    AnimationInstance = null;
                    Origin = Vector2.Zero;
                    break;
                default:
                    throw new ArgumentException();
            }

            // Keep animation state the same
            if (previousAnimation != null && AnimationInstance != null && previousAnimation.Animation == AnimationInstance.Animation)
            {
                // SetContent can run again while the state stays the same. Copying the position,
                // looping and direction onto the new instance keeps a running hit or miss
                // animation from restarting.
                AnimationInstance.Seek(previousAnimation.PlayPosition);
                AnimationInstance.IsLooped = previousAnimation.IsLooped;
                AnimationInstance.IsReversed = previousAnimation.IsReversed;
            }
        } 
        
        /// <summary>
        /// Maps each cursor's position from the cursor manager's space to the screen and then into
        /// ParticleSeeker's client space, so it can be compared with Position. Cursors are scanned
        /// from last to first. The first white or same-tinted cursor within range is told it hit
        /// this colour.
        /// </summary>
        protected override bool HitTest()
        {
            CursorManager cursorManager = ParticleSeeker.GameScreen.EmitterScreen.CursorManager;

            // Find the nearest cursor
            for (int i = cursorManager.Cursors.Count - 1; i >= 0; i--)
            {
                Cursor cursor = cursorManager.Cursors[i];

                // Convert from cursor to this coordinate system
                float distance = Vector2.Distance(ParticleSeeker.PointToClient(cursorManager.PointToScreen(cursor.Position)), Position);

                // Only allow grey or correct colored cursors
                if (cursor.TintColor == Color.White ||
                    cursor.TintColor == TintColor)
                {
                    // The hit radius is 0.75 of the cursor's scaled height. A 100-pixel cursor at
                    // scale 1 reaches 75 pixels.
                    if (distance < cursor.Size.Height * cursor.Scale * 0.75f)
                    {
                        cursor.Hit(this.TintColor);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares the lengths of the two vectors measured from the coordinate origin, not the gap
        /// between the points. The tolerance is one scaled particle height. With a height of 80 and
        /// a scale of 0.9 the tolerance is 72, so lengths of 500 against 400 return 1.
        /// </summary>
        protected override int Compare()
        {
            Vector2 end = positionEnd;

            // This helps mobile a little
            float threshold = Size.Height * Scale;

            // Compare distance from particle to currentTime
            float distance = Position.Length() - end.Length();

            if (distance < -threshold)
                return -1;
            if (distance > threshold)
                return 1;
            return 0;

        }

        /// <summary>
        /// Uses the same rule as the extra scale step in SetContent: non-first points in play and
        /// non-control points in the editor are dark grey. Everything else, including other game
        /// modes, is white.
        /// </summary>
        private Color GetColor()
        {
            switch (ParticleSeeker.GameScreen.GameMode)
            {
                case GameMode.Playing:                    
                    return Point != Point.Note.Points[0] ? Color.DarkGray : Color.White;
                case GameMode.Editing:
                    return !Point.ControlPoint ? Color.DarkGray : Color.White;
                default:
                    return Color.White;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // While an animation is set, the base class draws it. Otherwise the sprite is drawn
            // directly, with its origin shifted by the top-left margin and its tint multiplied by
            // Opacity. When selected in the editor it uses the colour-0 sprite of its subtype.
            if (AnimationInstance != null)
                base.Draw(gameTime);
            else
                SpriteBatch.Draw(GlobalTransform, EditorSelected ? images[subtype] : BackgroundImage, Position, null, GetColor() * Opacity, Rotation, Origin - new Vector2(Margin.Left, Margin.Top), Scale, SpriteEffects.None, 0);
        }
    }
}
