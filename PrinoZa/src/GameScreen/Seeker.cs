/*
 * Emits sheet items as the playback clock moves past them. Seeker tracks the range of indices in a
 * sorted collection that lies between CurrentTime minus Interval and CurrentTime plus Interval.
 * Each Update emits only the items that entered that range since the previous frame.
 * ParticleSeeker applies this to note points: it takes particles from pools, keeps plain and
 * control points in separate containers, and offers snapping for dragging a point's time or pitch.
 * Setting Collection resets the remembered range and, in ParticleSeeker, the pools and all
 * particles.
 */
using PrinoZa.BackgroundLayer.Screens;
using PrinoZa.Entities;
using PrinoZa.GameLayer;
using PrinoZa.GameLayer.Screens;
using System;
using System.Collections.ObjectModel;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.GameScreen
{
    public abstract partial class Seeker<T> : UIElement where T : SheetElement<T>
    {
        private SheetCollection<T> collection;
        /// <summary>
        /// Window edges from the last Update; both reset to 0 when Collection changes, so the next
        /// Update emits the whole current window.
        /// </summary>
        private int prevEndIndex;
        private int prevStartIndex;

        /// <summary>
        /// Half-width of the window around CurrentTime; zero makes StartTime equal EndTime and
        /// switches Update to its single-edge mode.
        /// </summary>
        public abstract TimeSpan Interval { get; }

        public Game GameScreen { get; private set; }
        public EmitterScreen EmitterScreen { get; private set; }
        public EndZoneScreen EndZoneScreen { get; private set; }
        public Sheet Sheet
        {
            get { return (collection == null) ? null : collection.Owner; }
        }
        public SheetCollection<T> Collection
        {
            get { return collection; }
            // Unhooks the old collection before hooking the new one; assigning the same collection
            // again still resets the window.
            set
            {
                if (collection != null)
                {
                    collection.ItemAdded -= Collection_ItemAdded;
                    collection.ItemRemoved -= Collection_ItemRemoved;
                }

                collection = value;

                if (collection != null)
                {
                    collection.ItemAdded += Collection_ItemAdded;
                    collection.ItemRemoved += Collection_ItemRemoved;
                }

                OnCollectionChanged(EventArgs.Empty);
            }
        }
        public bool CanSeek
        {
            get
            {
                // True only in playing mode without autoplay while the game is stopped or ended;
                // Update then lets emission move forward only.
                return GameScreen.GameMode == GameMode.Playing && !GameScreen.TutorialController.AutoPlay &&
                    (GameScreen.GameState == GameState.Ended || GameScreen.GameState == GameState.Stopped);
            }
        }
        public TimeSpan StartTime
        {
            get { return EmitterScreen.CurrentTime - Interval; }
        }
        public TimeSpan EndTime
        {
            get { return EmitterScreen.CurrentTime + Interval; }
        }

        public Seeker(EmitterScreen emitterScreen)
        {
            if (emitterScreen == null)
                throw new ArgumentNullException("emitterScreen");

            EmitterScreen = emitterScreen;
            GameScreen = emitterScreen.Controller.Game;
            EndZoneScreen = GameScreen.EndZoneScreen;
        }

        /// <summary>
        /// Builds a probe item at a play position, which Update uses to locate the window edges.
        /// </summary>
        protected abstract T Create(TimeSpan playPosition);
        public abstract void Emit(T item);

        protected virtual void OnCollectionChanged(EventArgs e)
        {
            prevStartIndex = 0;
            prevEndIndex = 0;
        }
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);

            TimeSpan startTime = StartTime;
            TimeSpan endTime = EndTime;

            int startIndex = 0;
            int endIndex = 0;

            if (collection != null)
            {
                // Each edge is found by looking up a probe at that time and complementing
                // IndexOf's result, which this method uses as the collection position for that
                // time.
                startIndex = ~collection.IndexOf(Create(startTime));
                // With zero interval both edges coincide, so one lookup serves both.
                endIndex = (startTime != endTime) ? ~collection.IndexOf(Create(endTime)) : startIndex;
            }

            int from, to;
            if (startTime != endTime)
            {
                // Moving forward emits the items newly inside the far edge: previous window [3,7)
                // and new [4,9) give from max(4,7) = 7 and to 9, emitting items 7 and 8.
                bool forward = startIndex >= prevStartIndex;
                from = forward ? Math.Max(startIndex, prevEndIndex) : startIndex;
                // Moving backward emits the items newly inside the near edge: previous [5,9) and
                // new [2,6) give from 2 and to min(5,6) = 5, emitting items 2 to 4.
                to = forward ? endIndex : Math.Min(prevStartIndex, endIndex);
            }
            else
            {
                // With no width, the items passed since last frame are emitted; moving backward
                // makes from exceed to, so nothing is emitted.
                from = prevStartIndex;
                to = startIndex;
            }

            if (CanSeek)
            {
                // In the backward example, from becomes max(2,5) = 5 and to stays 5, so seeking
                // back while stopped or ended emits nothing.
                from = Math.Max(from, prevStartIndex);
                to = Math.Min(to, endIndex);
            }

            for (int i = from; i < to; i++)
                Emit(collection[i]);

            // Stored after emitting so the next frame compares against this window.
            prevStartIndex = startIndex;
            prevEndIndex = endIndex;
        }
    }

    /// <summary>
    /// Seeker over a sheet's points whose window reaches Sheet.Speed either side of the clock, or
    /// nothing without a sheet; each emitted point gets a particle from a pool matching its note
    /// type.
    /// </summary>
    public class ParticleSeeker : Seeker<Point>
    {
        private Pool<DrumParticle> drumPool;
        private Pool<PolygonParticle> polygonPool;
        /// <summary>
        /// Reusable probe for Create; rebuilt on every collection change and null when there is no
        /// sheet.
        /// </summary>
        private Point temp;

        /// <summary>
        /// Separate containers for plain points and control points, so GetParticle and the time
        /// snap each search only one list.
        /// </summary>
        private UIElement points;
        private UIElement controlPoints;

        public Interpolation Interpolation { get; private set; }
        public override TimeSpan Interval
        {
            get { return (Sheet == null) ? TimeSpan.Zero : Sheet.Speed; }
        }
        public ReadOnlyCollection<Control> Points { get; private set; }
        public ReadOnlyCollection<Control> ControlPoints { get; private set; }

        public ParticleSeeker(EmitterScreen emitterScreen)
            : base(emitterScreen)
        {
            points = new UIElement();
            Points = new ReadOnlyCollection<Control>(points.Controls);
            Controls.Add(points);

            controlPoints = new UIElement();
            ControlPoints = new ReadOnlyCollection<Control>(controlPoints.Controls);
            Controls.Add(controlPoints);
        }
        public override bool InBounds(Microsoft.Xna.Framework.Vector2 vector)
        {
            return true;
        }
        public override void Initialize()
        {
            base.Initialize();

            // Kept the opposite of the cursor manager's flag, so exactly one of the two is
            // selectable at a time.
            Selectable = !EmitterScreen.CursorManager.Selectable;
            EmitterScreen.CursorManager.SelectableChanged += (param0, param1) => Selectable = !EmitterScreen.CursorManager.Selectable;

            Position = EndZoneScreen.Interpolation.Emitter;
        }

        private PolygonParticle CreatePolygonParticle()
        {
            PolygonParticle particle = new PolygonParticle(this);
            particle.Finished += Particle_Finished;
            return particle;
        }
        private DrumParticle CreateDrumParticle()
        {
            DrumParticle particle = new DrumParticle(this);
            particle.Finished += Particle_Finished;
            return particle;
        }
        /// <summary>
        /// Removes the particle from both containers instead of checking which one holds it.
        /// </summary>
        private void Particle_Finished(object sender, EventArgs e)
        {
            Particle particle = sender as Particle;

            points.Controls.Remove(particle);
            controlPoints.Controls.Remove(particle);
        }

        /// <summary>
        /// Guitar notes take polygon particles and drum notes drum particles; any other type yields
        /// null.
        /// </summary>
        private Particle GetParticle(NoteType type)
        {
            switch (type)
            {
                case NoteType.Guitar:
                    return polygonPool.Get();
                case NoteType.Drum:
                    return drumPool.Get();
                default:
                    return null;
            }
        }
        /// <summary>
        /// Searches only the container that matches the point's ControlPoint flag and returns the
        /// first particle whose Point compares equal with ==, or null.
        /// </summary>
        public Particle GetParticle(Point point)
        {
            ControlCollection controls = point.ControlPoint ? controlPoints.Controls : points.Controls;

            foreach (Particle particle in controls)
                if (particle.Point == point)
                    return particle;

            return null;
        }

        #region SheetSeeker

        protected override Point Create(TimeSpan playPosition)
        {
            // Changes and returns the same probe every time, so a returned item holds its position
            // only until the next call.
            temp.PlayPosition = playPosition;
            return temp;
        }
        public override void Emit(Point item)
        {
            Particle particle = GetParticle(item.Note.Type);
            ControlCollection controls = (item.ControlPoint ? controlPoints : points).Controls;

            // Drum particles go to the front of their container and guitar particles to the end.
            if (item.Note.Type == NoteType.Drum)
                controls.Insert(0, particle);
            else controls.Add(particle);

            particle.Start(item);
        }
        protected override void OnCollectionChanged(EventArgs e)
        {
            base.OnCollectionChanged(e);

            // Both pools are rebuilt, at sizes 50 and 20, and both containers are cleared, so no
            // particle from the previous collection stays in either.
            temp = (Sheet == null) ? null : new Point(new Note(Sheet), true);

            polygonPool = new Pool<PolygonParticle>(CreatePolygonParticle, 50);
            drumPool = new Pool<DrumParticle>(CreateDrumParticle, 20);

            points.Controls.Clear();
            controlPoints.Controls.Clear();
        }
        #endregion

        public Microsoft.Xna.Framework.Input.Touch.GestureType Direction(Particle particle, Microsoft.Xna.Framework.Vector2 position)
        {
            // Cosine between the particle's direction from the origin and the drag direction;
            // 0.707 is about cos 45°, so a guitar particle dragged more than 45° off that line is
            // a pitch drag (FreeDrag), and anything else, including a NaN cosine from a zero
            // vector, is a time drag (PinchComplete).
            float cos = Microsoft.Xna.Framework.Vector2.Dot(Microsoft.Xna.Framework.Vector2.Normalize(particle.Position),
                Microsoft.Xna.Framework.Vector2.Normalize(position - particle.Position));

            bool isCursorSwipe = particle.Point.Note.Type == NoteType.Guitar && Math.Abs(cos) < 0.707;

            if (!isCursorSwipe)
                return Microsoft.Xna.Framework.Input.Touch.GestureType.PinchComplete;

            return Microsoft.Xna.Framework.Input.Touch.GestureType.FreeDrag;
        }

        public void ResetAll()
        {
            foreach (Particle particle in points.Controls)
                particle.Reset();

            foreach (Particle particle in controlPoints.Controls)
                particle.Reset();
        }
        /// <summary>
        /// Snaps to the time of the first other control point within 50 ms, so a drop at 2.03 s
        /// beside a control point at 2.00 s yields 2.00 s; otherwise the time is kept.
        /// </summary>
        private TimeSpan Snap(Particle particle, TimeSpan playPosition)
        {
            foreach (Particle control in controlPoints.Controls)
                if (control.Point != particle.Point)
                    if (new TimeSpan(Math.Abs((control.Point.PlayPosition - playPosition).Ticks)) < TimeSpan.FromMilliseconds(50))
                        return control.Point.PlayPosition;

            return playPosition;
        }
        /// <summary>
        /// A drag of less than one step keeps the current pitch and a larger one rounds: from 3, a
        /// drag to 3.8 stays 3 and a drag to 4.6 becomes 5.
        /// </summary>
        private float Snap(Particle particle, float pitch)
        {
            if (Math.Abs(pitch - particle.Point.Pitch) < 1.0f)
                return particle.Point.Pitch;

            return (int)Math.Round(pitch);
        }
        /// <summary>
        /// Changes only one axis per call, picked by the gesture type that Direction returns.
        /// </summary>
        public void Snap(Particle particle, Microsoft.Xna.Framework.Input.Touch.GestureType dragType, TimeSpan playPosition, float pitch)
        {
            if (dragType == Microsoft.Xna.Framework.Input.Touch.GestureType.PinchComplete)
                particle.Point.PlayPosition = Snap(particle, playPosition);
            else particle.Point.Pitch = Snap(particle, pitch);
        }
    }
}
