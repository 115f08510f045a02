/*
 * Runs one conveyor drum note as eleven animated sub-drums fanned out from a shared centre, each
 * with its own end position and rotation. LoadContent loads the three shared drum animations once,
 * then asks EndZone.Interpolation for each sub-drum's end position and rotation. SetContent picks
 * the animation and origin for the current State. Assigning AnimationInstance raises
 * AnimationInstanceChanged, whose handler rebuilds the per-drum instances that Update advances and
 * Draw renders. InBounds tests a point against every sub-drum. HitTest and Compare judge a hit by
 * beat timing in accelerometer play and by cursor distance otherwise.
 */
using System;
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
    public class DrumParticle : Particle
    {
        /// <summary>
        /// Number of sub-drums; the arrays below all have this length. LoadContent offsets each by
        /// (i - 5), so index 5 is the centre drum and the offsets run from -5 to 5.
        /// </summary>
        public const int Count = 11;
        /// <summary>
        /// Step between sub-drums, multiplied by (i - 5) in LoadContent: i = 0 gives -6.85, i = 5
        /// gives 0 and i = 10 gives 6.85.
        /// </summary>
        public const float Displacement = 1.37f;
        
        /// <summary>
        /// One generator shared by every drum, used to give looping sub-drums random directions and
        /// start frames so they do not move in step.
        /// </summary>
        private static readonly Random random = new Random();
        /// <summary>
        /// The three animations and their origins are static: LoadContent loads them for the first
        /// instance and every later drum reuses them.
        /// </summary>
        private static Animation none;
        private static Animation hit;
        private static Animation missed;
        private static Vector2 hitOrigin = Vector2.Zero;
        private static Vector2 missedOrigin = Vector2.Zero;

        /// <summary>
        /// Origin of the none animation. 
        /// </summary>
        public static Vector2 NoneOrigin { get; private set; }

        /// <summary>
        /// The drum particle animations.
        /// </summary>
        private AnimationInstance[] animations = new AnimationInstance[Count];

        /// <summary>
        /// The end positions.
        /// </summary>
        private Vector2[] positionEnds = new Vector2[Count];
        
        /// <summary>
        /// The end rotations.
        /// </summary>
        private float[] rotationEnds = new float[Count];

        /// <summary>
        /// Constructor.
        /// </summary>
        public DrumParticle(ParticleSeeker particleSeeker) : base(particleSeeker)
        {
            // Set default values
            AutoSize = false;
            // With AutoSize off and an empty Size, the control's size does not follow the
            // animation frames; InBounds builds its own hit rectangle from the animation instead.
            Size = Size.Empty;

            // Each time SetContent assigns a new AnimationInstance, this handler rebuilds the
            // sub-drum animations, so the two always use the same Animation.
            AnimationInstanceChanged += DrumParticle_AnimationInstanceChanged;
        }

        /// <summary>
        /// Moves the point into this control's space with Transform, then for each sub-drum builds
        /// that drum's matrix, inverts it and maps the point into the drum's frame. It returns true
        /// as soon as one drum's frame rectangle, which is the animation's width by height from (0,
        /// 0), contains the point.
        /// </summary>
        public override bool InBounds(Vector2 vector)
        {
            Animation animation = AnimationInstance.Animation;
            Rectangle activation = new Rectangle(0, 0, animation.Width, animation.Height);

            // Transform mouse position to local space
            vector = Vector2.Transform(vector, Transform);

            // Check each of the loaded particles
            for (int i = 0; i < positionEnds.Length; i++)
            {
                // Rebuilds the same placement Draw uses: the shared Origin and Scale, the drum's
                // end rotation, and its end position scaled by Interpolation.
                Matrix local = Matrix2D.Create(Origin, Scale, rotationEnds[i], Interpolation * positionEnds[i]);

                // Get inverse to transform mouse on too
                Matrix inverse = Matrix.Invert(local);

                Vector2 newMouse = Vector2.Transform(vector, inverse);

                if (activation.Contains((int)newMouse.X, (int)newMouse.Y))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Creates one fresh, playing instance of the current animation per sub-drum. Hit, Missed
        /// and Destroy instances keep the defaults that CreateInstance gives them. In the None
        /// state each drum loops.
        /// </summary>
        private void DrumParticle_AnimationInstanceChanged(object sender, EventArgs e)
        {
            // Initialize the animations
            for (int i = 0; i < animations.Length; i++)
            {
                animations[i] = AnimationInstance.Animation.CreateInstance();
                animations[i].Play();

                if (State == ParticleState.None)
                {
                    animations[i].IsLooped = true;
                    // random.Next(2) returns 0 or 1, so about half the idle drums run their frames
                    // backwards.
                    animations[i].IsReversed = random.Next(2) != 0;
                    // Starts each idle drum at a random frame from 0 to none.FrameCount - 1.
                    // Together with the random direction, this spreads the drums' frames.
                    animations[i].Seek(random.Next(none.FrameCount));
                }
            }
        }

        /// <summary>
        /// Loads the shared content on first use, then fills positionEnds and rotationEnds. The end
        /// data depends on this instance's Size and Scale, so it is computed for every instance.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();
            
            // Load content
            if (hit == null)
            {
                // hit is null only before the first load, so the whole block runs once for all
                // drums.
                none = Game.Content.Load<Animation>("Animations/Drum"); 
                hit = Game.Content.Load<Animation>("Animations/DrumHit"); 
                missed = Game.Content.Load<Animation>("Animations/DrumMiss");

                // Origins are fractions of each animation's frame size. The idle drum pivots on
                // its centre. The hit and miss animations pivot at 67% and 48% of their height.
                NoneOrigin = new Vector2(none.Width * 0.5f, none.Height * 0.5f);
                hitOrigin = new Vector2(hit.Width * 0.5f, hit.Height * 0.67f);
                missedOrigin = new Vector2(missed.Width * 0.5f, missed.Height * 0.48f); 

            }


            // Fill the lists
            for (int i = 0; i < animations.Length; i++)
            {
                // Calculate end position
                EndZone.Interpolation.GetEndData(Displacement * (i - 5), Size.Height * Scale / 2, out positionEnds[i], out rotationEnds[i]);
            }
        }

        protected override void SetContent()
        {
            // Destroy reuses the hit animation and origin. Finished clears the animation and
            // zeroes the origin. Any other state throws.
            switch (State)
            {
                case ParticleState.None:
                    BackgroundImage = null;
                    AnimationInstance = none.CreateInstance();
                    Origin = NoneOrigin;
                    break;
                case ParticleState.Hit:
                    BackgroundImage = null;
                    AnimationInstance = hit.CreateInstance();
                    Origin = hitOrigin;
                    break;
                case ParticleState.Missed:
                    BackgroundImage = null;
                    AnimationInstance = missed.CreateInstance();
                    Origin = missedOrigin;
                    break;
                case ParticleState.Destroy:
                    BackgroundImage = null;
                    AnimationInstance = hit.CreateInstance();
                    Origin = hitOrigin;
                    break;
                case ParticleState.Finished:
                    BackgroundImage = null;
                    AnimationInstance = null;
                    Origin = Vector2.Zero;
                    break;
                default:
                    throw new ArgumentException();
            }


        }

        /// <summary>
        /// A particle counts as hit in one of two ways. When the accelerometer is enabled and the
        /// tutorial is not auto-playing, the note must land near the last beat. Otherwise a
        /// suitable cursor must be close enough.
        /// </summary>
        protected override bool HitTest()
        {
            GameLayer.Game gs = ParticleSeeker.GameScreen;
            EmitterScreen es = ParticleSeeker.GameScreen.EmitterScreen;


            if (gs.Menu.SettingsMenuController.AccelerometerEnabled &&
                gs.TutorialController.AutoPlay == false)
            {
                if (es.LastBeat.HasValue)
                    return Math.Abs((Point.PlayPosition.Ticks) - (es.LastBeat.Value.Ticks)) < Point.Sheet.Speed.Ticks / 10;
                else
                    return false;
            }
                
            // Cursors are scanned from last to first. Only white cursors or cursors tinted like
            // this particle qualify. The first one within 0.75 of its scaled height is told it hit
            // this colour, and the scan stops.
            CursorManager cursorManager = es.CursorManager;
            Interpolation interpolation = EndZone.Interpolation;
            
            // Find the nearest cursor
            for (int i = cursorManager.Cursors.Count - 1; i >= 0; i--)
            {
                Cursor cursor = cursorManager.Cursors[i];

                float distance = Vector2.Distance(interpolation.ToPosition(0) - interpolation.Emitter, Position);

                // Only allow grey or correct colored cursors
                if (cursor.TintColor == Color.White ||
                    cursor.TintColor == TintColor)
                {
                    if (distance < cursor.Size.Height * cursor.Scale * 0.75f)
                    {
                        cursor.Hit(TintColor);
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Orders this note against the emitter's current time with the same tenth-of-speed window.
        /// With speed 5,000,000, a distance of -600,000 gives -1 (the note is still ahead), 600,000
        /// gives 1 (it has passed), and anything from -500,000 to 500,000 gives 0.
        /// </summary>
        protected override int Compare()
        {
            long distance = ParticleSeeker.EmitterScreen.CurrentTime.Ticks - Point.PlayPosition.Ticks;

            if (distance < -Point.Sheet.Speed.Ticks / 10)
                return -1;
            if (distance > Point.Sheet.Speed.Ticks / 10)
                return 1;
            return 0;
        }

        public override void Update(GameTime gameTime)
        {
            // Update
            base.Update(gameTime);

            // Sub-drums are advanced only while a Point is attached, which matches the check in
            // Draw, so animation time does not run for a drum that is not drawn.
            if (Point != null)
                // Update animations
                for (int i = 0; i < animations.Length; i++)
                    animations[i].Update(gameTime); 
                

        }

        public override void Draw(GameTime gameTime)
        {
            // Each sub-drum is drawn at its end position scaled by Interpolation. The scale never
            // goes below 1, and the colour is light grey while selected in the editor.
            if (Point != null)
            {
                for (int i = 0; i < animations.Length; i++)
                {
                    // Normalised distance from the centre drum: i = 0 and i = 10 give 1, and i = 5
                    // gives 0. The rotation is multiplied by 1 + 0.2·d², so the outer drums turn
                    // 1.2 times their end rotation and the centre drum is unchanged.
                    float distance = Math.Abs((i / ((float)animations.Length - 1)) - 0.5f) * 2;

                    // Draw each particle
                    SpriteBatch.Draw(GlobalTransform, animations[i], Interpolation * positionEnds[i], null,
                    EditorSelected ? Color.LightGray : Color, rotationEnds[i] * (1 + 0.2f * distance * distance), Origin, Math.Max(1, Interpolation), SpriteEffects.None, 0);
                }
            }
        }
    }
}
