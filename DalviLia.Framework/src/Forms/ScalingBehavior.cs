namespace DalviLia.Framework.Forms
{
  using System;

  using Microsoft.Xna.Framework;

  /// <summary>
  /// Defines a behavior which scales one <see cref="Control" /> by another
  /// control's scaling.
  /// </summary>
  public class ScalingBehavior : Control
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="ScalingBehavior" />
    /// class.
    /// </summary>
    public ScalingBehavior(Control owner)
      : base(owner.ScreenManager)
    {
      // The owner's scale is set on initialization and on every update, so it always reflects
      // Interpolation between OutScale and InScale.
      Owner    = owner;
      Duration = TimeSpan.FromMilliseconds(100.0);

      // The same handler serves both events, so Interpolation snaps to the end value of the
      // current State when initialized and on every state change.
      InitializedChanged += ScalingBehavior_StateChanged;
      StateChanged       += ScalingBehavior_StateChanged;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initializes the current <see cref="BaseControl" /> instance.
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();

      // Appearing and Disappearing leave the owner's scale alone here; Update sets it on the next
      // frame.
      if (State == State.In)
      {
        Owner.Scale = InScale;
      }
      else if (State == State.Out)
      {
        Owner.Scale = OutScale;
      }
    }

    /// <summary>
    /// Sets <see cref="Interpolation" /> depending on the current
    /// animation <see cref="State" />.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments.</param>
    private void ScalingBehavior_StateChanged(object sender, EventArgs e)
    {
      // Only the resting states pin Interpolation; entering Appearing or Disappearing keeps the
      // current value, so a reversed animation continues from where it stopped.
      switch (State)
      {
        case State.Out:
          Interpolation = 0.0f;
          break;
        case State.In:
          Interpolation = 1.0f;
          break;
      }
    }

    /// <summary>
    /// Starts the appearing animation.
    /// </summary>
    public void Show()
    {
      // Show has no effect while already In or Appearing, and a running hide reverses from its
      // current interpolation.
      if (State == State.Out || State == State.Disappearing)
      {
        State = State.Appearing;
      }
    }

    /// <summary>
    /// Starts the disappearing animation.
    /// </summary>
    public void Hide()
    {
      if (State == State.In || State == State.Appearing)
      {
        State = State.Disappearing;
      }
    }

    /// <summary>
    /// Updates the component.
    /// </summary>
    /// <param name="gameTime">Time elapsed since the last call to
    /// <see cref="Update" />.</param>
    public override void Update(GameTime gameTime)
    {
      base.Update(gameTime);

      // Fraction of the full animation covered this frame; with a 100 ms duration a 16 ms frame
      // advances by 0.16.
      float animationRate = (float)gameTime.ElapsedGameTime.Ticks /
        Duration.Ticks;

      switch (State)
      {
        case State.Appearing:
          Interpolation = MathHelper.Clamp(Interpolation + animationRate, 0.0f, 1.0f);
          // The exact comparison works because Clamp returns the bound itself once it is reached.
          if (Interpolation == 1.0f)
          {
            State = State.In;
          }
          break;
        case State.Disappearing:
          Interpolation = MathHelper.Clamp(Interpolation - animationRate, 0.0f, 1.0f);
          if (Interpolation == 0.0f)
          {
            State = State.Out;
          }
          break;
      }

      // Hermite with zero end tangents eases in and out; 0.5 maps to 0.5, and 0.25 maps to about
      // 0.156.
      float h = MathHelper.Hermite(
        0.0f, 1.0f, 1.0f, 0.0f, Interpolation);

      // A linear blend: h = 0 gives OutScale and h = 1 gives InScale.
      Owner.Scale = (1.0f - h) * OutScale + h * InScale;
    }

    #endregion

    #region Events

    /// <summary>
    /// Occurs when the value of <see cref="State" /> is
    /// changed.
    /// </summary>
    public event EventHandler<EventArgs> StateChanged;

    #endregion

    #region Fields

    /// <summary>
    /// Backing store for the <see cref="State" /> property.
    /// </summary>
    private State state;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the animation interpolation.
    /// </summary>
    public float Interpolation { get; private set; }

    /// <summary>
    /// Gets or sets the animation duration.
    /// </summary>
    public TimeSpan Duration { get; set; }

    /// <summary>
    /// Gets or sets the scale the animated control has in state
    /// <see cref="DalviLia.Framework.Forms.State.In" />.
    /// </summary>
    public float InScale { get; set; }

    /// <summary>
    /// Gets or sets the scale the animated control has in state
    /// <see cref="DalviLia.Framework.Forms.State.Out" />.
    /// </summary>
    public float OutScale { get; set; }

    /// <summary>
    /// Gets or sets the target <see cref="Control" />.
    /// </summary>
    public Control Owner { get; private set; }

    /// <summary>
    /// Gets the current animation <see cref="DalviLia.Framework.Forms.State" />.
    /// </summary>
    public State State
    {
      get { return state; }
      set
      {
        // The event fires only on a real change, so setting the same state twice does not reset
        // Interpolation.
        if (State != value)
        {
          state = value;

          if (StateChanged != null)
          {
            StateChanged(this, EventArgs.Empty);
          }
        }
      }
    }

    #endregion
  }
}
