/*
 * Holds a set of screens and moves between them with a backstack, and holds child layers that are
 * drawn after its own screens. Navigation uses two slots, Current and Next, each with its own
 * active ScreenAnimation. Navigate and NavigatePrevious only start transitions. Update advances
 * them: it promotes Next to Current once Next's show reaches In, or drops Current once its hide
 * reaches Out while no Next is waiting. The layer's own LayerAnimation drives Enabled and Visible,
 * and its state changes are passed on as navigation callbacks to child layers and then the current
 * screen. Draw and Render turn each visible screen into a rotated, scaled projection and a scissor
 * rectangle that match the manager's orientation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalviLia.Framework.Forms
{
    public sealed class Layer : DrawableGameComponent
    {
        /// <summary>
        /// A visible layer has its animation finished at once, so it needs no appearing transition.
        /// A hidden one starts disabled and invisible until Show.
        /// </summary>
        internal Layer(ScreenManager screenManager, bool visible = true)
            : base(screenManager.Game)
        {
            ScreenManager = screenManager;
            // The field initializer for screens runs before this body, so the read-only view wraps
            // a live list and shows screens added later through Add.
            Screens = new ReadOnlyCollection<Screen>(screens);
            Layers = new LayerCollection(this);
            Animation = new LayerAnimation(this);

            if (visible)
            {
                Animation.Finish();
            }

            Enabled = visible;
            Visible = visible;

            // The handler is attached after the Finish above, so finishing in the constructor
            // sends no navigation callbacks.
            Animation.StateChanged += Animation_StateChanged;
        }

        /// <summary>
        /// Registering in the parent's Layers lets the parent initialize, update, draw and notify
        /// this layer.
        /// </summary>
        public Layer(Layer layer, bool visible = true)
            : this(layer.ScreenManager, visible)
        {
            Parent = layer;
            Parent.Layers.Add(this);
        }

        public ScreenManager ScreenManager { get; private set; }

        /// <summary>
        /// This is set at the end of Initialize, and Show checks it so initialization happens on
        /// the first show.
        /// </summary>
        public bool Intialized { get; private set; }

        public LayerCollection Layers { get; private set; }

        public Layer Parent { get; private set; }

        public LayerAnimation Animation { get; private set; }

        /// <summary>
        /// Maps the layer animation state to a callback: Out gives NavigatedFrom, Appearing gives
        /// NavigatingTo, In gives NavigatedTo and Disappearing gives NavigatingFrom.
        /// </summary>
        private void Animation_StateChanged(object sender, EventArgs e)
        {
            switch (Animation.State)
            {
                case State.Out:
                    OnNavigatedFrom();
                    break;

                case State.Appearing:
                    OnNavigatingTo();
                    break;

                case State.In:
                    OnNavigatedTo();
                    break;

                case State.Disappearing:
                    OnNavigatingFrom();
                    break;
            }
        }

        #region Visibility

        public void Show()
        {
            if (!Intialized)
                Initialize();

            Animation.Show();

            // Enabling right away lets Update run the appearing animation; Update turns both flags
            // off again once the animation reaches Out.
            Enabled = true;
            Visible = true;
        }

        public void Hide()
        {
            // Only the animation starts here; Enabled and Visible stay on until Update sees Out,
            // so the disappearing transition is still drawn.
            Animation.Hide();
        }

        #endregion

        #region Screen Management

        /// <summary>
        /// screens lists every screen registered on this layer; screenStack holds the screens
        /// navigated away from, newest on top.
        /// </summary>
        private List<Screen> screens = new List<Screen>();
        private Stack<Screen> screenStack = new Stack<Screen>();

        private Screen current;
        private Screen next;

        /// <summary>
        /// These are the animations playing for Current and Next, or null when that slot is idle;
        /// Update clears each one when it ends.
        /// </summary>
        private ScreenAnimation currentActiveAnimation;
        private ScreenAnimation nextActiveAnimation;

        public event EventHandler CurrentChanged;
        public event EventHandler NextChanged;

        public ReadOnlyCollection<Screen> Screens;

        /// <summary>
        /// Called from the Screen constructor, so each screen registers itself here; there is no
        /// duplicate check.
        /// </summary>
        internal void Add(Screen screen)
        {
            screens.Add(screen);
        }

        private void OnNavigatedTo()
        {
            // Child layers are told before the current screen, and Next gets no callback here; the
            // same order holds in the three methods below.
            for (int i = 0; i < Layers.Count; i++)
            {
                Layers[i].OnNavigatedTo();
            }

            Current?.OnNavigatedTo();
        }

        private void OnNavigatedFrom()
        {
            for (int i = 0; i < Layers.Count; i++)
            {
                Layers[i].OnNavigatedFrom();
            }

            Current?.OnNavigatedFrom();
        }

        private void OnNavigatingTo()
        {
            for (int i = 0; i < Layers.Count; i++)
            {
                Layers[i].OnNavigatingTo();
            }

            Current?.OnNavigatingTo();
        }

        private void OnNavigatingFrom()
        {
            for (int i = 0; i < Layers.Count; i++)
            {
                Layers[i].OnNavigatingFrom();
            }

            Current?.OnNavigatingFrom();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Only child layers that are visible now are initialized; a hidden child is
            // initialized by its own Show.
            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].Visible)
                {
                    Layers[i].Initialize();
                }
            }

            for (int i = 0; i < screens.Count; i++)
            {
                if (!screens[i].Initialized)
                {
                    screens[i].InitializeControl();
                }
            }

            Intialized = true;
        }

        /// <summary>
        /// Throws for null or for a screen not registered on this layer. It does nothing when the
        /// screen is already Current or a transition is running. Going to the screen on top of the
        /// backstack counts as going back.
        /// </summary>
        public void Navigate(Screen screen)
        {
            if (screen == null)
                throw new ArgumentNullException(nameof(screen));

            if (!screens.Contains(screen))
                throw new ArgumentException("The screen isn't found on this layer");

            if (Current == screen)
                return;

            // Can't navigate while in middle of a transition
            if (Next != null)
                return;

            // Instead navigate to previous screen if next was same
            if (screenStack.Count > 0 && screen == screenStack.Peek())
            {
                NavigatePrevious();
                return;
            }

            ScreenManager.Deselect();

            Next = screen;

            // Navigate normally
            if (Current != null)
            {
                // The outgoing screen hides with its backstack animation and is pushed, so coming
                // back later shows it with that same animation.
                currentActiveAnimation = Current.BackstackAnimation;
                currentActiveAnimation.Hide();

                screenStack.Push(Current);

                Current.OnNavigatingFrom();
            }

            // The incoming screen shows with its normal animation; Update makes it Current when
            // this reaches In.
            nextActiveAnimation = Next.NormalAnimation;
            nextActiveAnimation.Show();

            Next.OnNavigatingTo();
        }

        public void NavigatePrevious()
        {
            // Normal animation isn't finished so just reverse it
            if (Next == null)
            {
                if (Current == null)
                    return;

                // When idle, Current hides with its normal animation. If the stack is empty,
                // nothing takes its place, and Update sets Current to null when the hide reaches
                // Out, because Next is null.
                currentActiveAnimation = Current.NormalAnimation;
                currentActiveAnimation.Hide();

                Current.OnNavigatingFrom();

                // Augment animation with one from stack if there's something to navigate to
                if (screenStack.Count > 0)
                {
                    var screen = screenStack.Pop();

                    Next = screen;
                    nextActiveAnimation = Next.BackstackAnimation;
                    nextActiveAnimation.Show();

                    Next.OnNavigatingTo();
                }
            }

            // Currently navigating so reverse everything
            else
            {
                // Mid-transition, the incoming screen is hidden again; when it has no active
                // animation, its backstack animation is used.
                if (nextActiveAnimation == null)
                    nextActiveAnimation = Next.BackstackAnimation;

                nextActiveAnimation.Hide();

                Next.OnNavigatingFrom();

                if (Current != null)
                {
                    // A forward Navigate pushed Current and hid it with its backstack animation.
                    bool forward = screenStack.Count > 0 && screenStack.Peek() == Current;
                    if (forward)
                        screenStack.Pop();

                    if (currentActiveAnimation == null)
                        currentActiveAnimation = forward ? Current.BackstackAnimation : Current.NormalAnimation;

                    currentActiveAnimation.Show();

                    Current.OnNavigatingTo();
                }

                // Switch animations
                var ca = currentActiveAnimation;
                currentActiveAnimation = nextActiveAnimation;
                nextActiveAnimation = ca;

                // Switch screens
                var screen = Current;

                Current = Next;
                Next = screen;
            }
        }

        public void PushToStack(Screen screen)
        {
            // Finishing both animations leaves the screen with no running transition before it
            // waits on the backstack without being shown.
            screen.NormalAnimation.Finish();
            screen.BackstackAnimation.Finish();

            screenStack.Push(screen);
        }

        /// <summary>
        /// Resets the animations of every stacked, current and next screen. Current and Next get
        /// both NavigatingFrom and NavigatedFrom at once, because no transition will run for them.
        /// Stacked screens get no callbacks.
        /// </summary>
        public void Clear()
        {
            foreach (var screen in screenStack)
            {
                screen.NormalAnimation.Reset();
                screen.BackstackAnimation.Reset();
            }

            if (Current != null)
            {
                Current.NormalAnimation.Reset();
                Current.BackstackAnimation.Reset();

                Current.OnNavigatingFrom();
                Current.OnNavigatedFrom();
            }

            if (Next != null)
            {
                Next.NormalAnimation.Reset();
                Next.BackstackAnimation.Reset();

                Next.OnNavigatingFrom();
                Next.OnNavigatedFrom();
            }

            screenStack.Clear();

            Current = null;
            Next = null;

            currentActiveAnimation = null;
            nextActiveAnimation = null;
        }
        #endregion

        #region Loop

        public Screen Current
        {
            get
            {
                return current;
            }
            set
            {
                // Swap screen
                if (current != value)
                {
                    current = value;
                    CurrentChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public Screen Next
        {
            get
            {
                return next;
            }
            set
            {
                // Swap screen
                if (next != value)
                {
                    next = value;
                    NextChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Each frame runs in this order: screens, then the two transitions, then child layers,
        /// then the layer's own animation.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Only update enabled screens
            if (Current != null && Current.Enabled)
                Current.UpdateControl(gameTime);

            if (Next != null && Next.Enabled)
                Next.UpdateControl(gameTime);

            // Handle current screen transition
            if (currentActiveAnimation != null)
            {
                currentActiveAnimation.Update(gameTime);

                if (currentActiveAnimation.State == State.Out)
                {
                    // Current is dropped only when its own hide ended with nothing incoming. After
                    // a reversed transition, Next is still set, so the hidden screen stays Current
                    // until Next's show promotes it.
                    if (currentActiveAnimation.Screen == Current && Next == null)
                    {
                        var screen = Current;
                        Current = null;

                        screen.OnNavigatedFrom();
                    }

                    currentActiveAnimation = null;
                }
            }

            // Handle next screen transition
            if (nextActiveAnimation != null)
            {
                nextActiveAnimation.Update(gameTime);

                if (nextActiveAnimation.State == State.In)
                {
                    nextActiveAnimation = null;

                    // NavigatedFrom/NavigatedTo must be called in this order
                    var screen = Current;
                    Current = Next;
                    Next = null;

                    // Old Current is null on the first navigation of a layer, so OnNavigatedFrom
                    // is conditional.
                    screen?.OnNavigatedFrom();
                    Current.OnNavigatedTo();
                }
            }

            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].Enabled)
                    Layers[i].Update(gameTime);
            }

            Animation.Update(gameTime);

            // The layer turns itself off once its animation reaches Out; child layers are then
            // skipped by a parent, and Show turns it back on.
            Enabled = Animation.State != State.Out;
            Visible = Enabled;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // Next is drawn after Current so the incoming screen lies on top, and child layers are
            // drawn over both.
            if (Current != null && Current.Visible)
                DrawScreen(Current, gameTime);

            if (Next != null && Next.Visible)
                DrawScreen(Next, gameTime);

            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].Visible)
                    Layers[i].Draw(gameTime);
            }
        }

        public void Render()
        {
            // Same order as Draw, but with orientation difference 0 and a new GameTime, so screens
            // are drawn unrotated.
            if (Current != null && Current.Visible)
                RenderScreen(Current);

            if (Next != null && Next.Visible)
                RenderScreen(Next);

            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].Visible)
                    Layers[i].Render();
            }
        }

        private void DrawScreen(Screen screen, GameTime gameTime)
        {
            var bounds = new Size(GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            DrawInternal(screen, gameTime, ScreenManager.OrientationDifference, bounds);
        }

        private void RenderScreen(Screen screen)
        {
            var bounds = new Size(GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            DrawInternal(screen, new GameTime(), 0, bounds);
        }

        private void DrawInternal(Screen screen, GameTime gameTime, int diff, Size bounds)
        {
            // Odd differences are quarter turns, so width and height swap; with a diff of 1 and an
            // 800x480 viewport, width becomes 480 and height 800.
            int width = diff % 2 == 0 ? bounds.Width : bounds.Height;
            int height = diff % 2 == 0 ? bounds.Height : bounds.Width;

            // Each alignment's integer value times 0.5 becomes a fraction of the area, so a value
            // of 1 gives 0.5.
            var fraction = new Vector2(((int)ScreenManager.HorizontalAlignment) * 0.5f,
                ((int)ScreenManager.VerticalAlignment) * 0.5f);

            var visibleFraction = fraction;

            float angle;
            Rectangle scissor;

            // Screen position and size are in content units, scaled to device pixels and floored.
            int x = (int)Math.Floor(screen.Position.X * ScreenManager.Scale);
            int y = (int)Math.Floor(screen.Position.Y * ScreenManager.Scale);
            int screenWidth = (int)Math.Floor(screen.Size.Width * ScreenManager.Scale);
            int screenHeight = (int)Math.Floor(screen.Size.Height * ScreenManager.Scale);

            switch (diff)
            {
                case 0:
                    angle = 0;
                    fraction = new Vector2(fraction.X, fraction.Y);
                    scissor = new Rectangle(x, y, screenWidth, screenHeight);
                    break;

                case 1:
                    angle = MathHelper.PiOver2;
                    fraction = new Vector2(1f - fraction.Y, fraction.X);
                    // Rotating the screen rectangle a quarter turn moves it to the other axis.
                    // With height 800, a screen at (0,0) sized 100x50 gets scissor (750, 0, 50,
                    // 100).
                    scissor = new Rectangle(height - y - screenHeight, x, screenHeight, screenWidth);
                    break;

                case -1:
                    angle = -MathHelper.PiOver2;
                    fraction = new Vector2(fraction.Y, 1f - fraction.X);
                    scissor = new Rectangle(y, width - x - screenWidth, screenHeight, screenWidth);
                    break;

                case 2:
                    angle = MathHelper.Pi;
                    fraction = new Vector2(1f - fraction.X, 1f - fraction.Y);
                    scissor = new Rectangle(width - x - screenWidth, height - y - screenHeight, screenWidth, screenHeight);
                    break;

                default:
                    throw new NotSupportedException();
            }

            // The origin uses the unrotated fraction of the content resolution, while the target
            // point uses the rotated fraction of the viewport, so the same alignment point matches
            // before and after rotation.
            var origin = new Vector2(ScreenManager.ContentResolution.Width, ScreenManager.ContentResolution.Height) * visibleFraction;

            var screenSize = new Vector2(bounds.Width, bounds.Height) * fraction;
            var projection = Matrix2D.Create(origin, ScreenManager.Scale, angle, screenSize);

            DrawScissor(screen, scissor, projection, gameTime);
        }

        /// <summary>
        /// One shared rasterizer state with the scissor test on lets the rectangle set in
        /// DrawScissor clip each screen.
        /// </summary>
        private static RasterizerState rasterizerState = new RasterizerState
        {
            MultiSampleAntiAlias = false,
            ScissorTestEnable = true,
        };

        private void DrawScissor(Screen screen, Rectangle scissorRectangle, Matrix projection, GameTime gameTime)
        {
            try
            {
                ScreenManager.SpriteBatch.Begin(
                    SpriteSortMode.Deferred,
                    BlendState.AlphaBlend,
                    SamplerState.LinearClamp,
                    DepthStencilState.None,
                    rasterizerState);

                // The scissor rectangle is set after Begin, because Begin applies the rasterizer
                // state that turns the test on.
                GraphicsDevice.ScissorRectangle = scissorRectangle;
                screen.DrawControl(gameTime, projection, false);
            }
            finally
            {
                // End runs in finally so a failure in DrawControl does not leave the SpriteBatch
                // begun, which would make the next Begin throw.
                ScreenManager.SpriteBatch.End();
            }
        }

        #endregion
    }

    /// <summary>
    /// An indexed, read-only list of a layer's child layers. Its Add is internal and is called by
    /// the child Layer constructor.
    /// </summary>
    public class LayerCollection
    {
        public LayerCollection(Layer layer)
        {
            if (layer == null)
                throw new ArgumentNullException(nameof(layer));

            Owner = layer;
        }

        public Layer Owner { get; private set; }

        public Layer this[int index]
        {
            get
            {
                return innerList[index];
            }
        }

        public int Count
        {
            get
            {
                return innerList.Count;
            }
        }

        private List<Layer> innerList = new List<Layer>();

        internal void Add(Layer layer)
        {
            innerList.Add(layer);
        }
    }
}
