namespace DalviLia.Framework.Forms
{
  using System;

  using Microsoft.Xna.Framework;

  /// <summary>
  /// Provides a layer to animate appearance and disappearance of a
  /// <see cref="Control" />.
  /// </summary>
  public class AnimationBase
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="AnimationBase" />
    /// class.
    /// </summary>
    public AnimationBase(bool backstack)
    {
      // Backstack reverses the resting states: a backstack animation starts In and ends Out, while
      // a normal one starts Out and ends In.
      Backstack = backstack;
      Reset();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Starts the appearing animation.
    /// </summary>
    public virtual void Show()
    {
      if (State == State.Out || State == State.Disappearing)
      {
        State = State.Appearing;
      }
    }

    /// <summary>
    /// Starts the disappearing animation.
    /// </summary>
    public virtual void Hide()
    {
      if (State == State.In || State == State.Appearing)
      {
        State = State.Disappearing;
      }
    }

    /// <summary>
    /// Resets the animation state.
    /// </summary>
    public void Reset()
    {
      // Reset puts the animation at its starting end without raising progress through intermediate
      // states.
      if (Backstack)
      {
        Interpolation = 1.0f;
        State         = State.In;
      }
      else
      {
        Interpolation = 0.0f;
        State         = State.Out;
      }
    }

    /// <summary>
    /// Jumps straight to the finishing end, the opposite of Reset, without animating.
    /// </summary>
    public void Finish()
    {
      if (Backstack)
      {
        Interpolation = 0.0f;
        State         = State.Out;
      }
      else
      {
        Interpolation = 1.0f;
        State         = State.In;
      }
    }

    /// <summary>
    /// Updates the component.
    /// </summary>
    /// <param name="gameTime">Time elapsed since the last call to
    /// <see cref="Update" />.</param>
    public virtual void Update(GameTime gameTime)
    {
      // Resting states do nothing, so an animation that is never shown or hidden costs nothing per
      // frame.
      if (State == State.In || State == State.Out)
      {
        return;
      }

      float animationRate;
      switch (State)
      {
        case State.Appearing:
          // A zero or negative duration gives a rate of 1, which completes the animation in a
          // single update.
          animationRate = InDuration > TimeSpan.Zero ? (float)gameTime.ElapsedGameTime.Ticks / InDuration.Ticks : 1.0f;
          Interpolation = MathHelper.Clamp(Interpolation + animationRate, 0.0f, 1.0f);
          // The exact comparison works because Clamp returns the bound itself.
          if (Interpolation == 1.0f)
          {
            State = State.In;
          }
          break;
        case State.Disappearing:
          animationRate = OutDuration > TimeSpan.Zero ? (float)gameTime.ElapsedGameTime.Ticks / OutDuration.Ticks : 1.0f;
          Interpolation = MathHelper.Clamp(Interpolation - animationRate, 0.0f, 1.0f);
          if (Interpolation == 0.0f)
          {
            State = State.Out;
          }
          break;
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Fires when the value of <see cref="State" /> has
    /// changed.
    /// </summary>
    public event EventHandler StateChanged;

    #endregion

    #region Fields

    /// <summary>
    /// Backing store for the <see cref="State" /> property.
    /// </summary>
    private State state;

    #endregion

    #region Properties

    /// <summary>
    /// Time for a full 0 to 1 appearance; zero makes it instant.
    /// </summary>
    public TimeSpan InDuration { get; set; }

    /// <summary>
    /// Time for a full 1 to 0 disappearance; zero makes it instant.
    /// </summary>
    public TimeSpan OutDuration { get; set; }

    /// <summary>
    /// Gets the animation interpolation.
    /// </summary>
    public float Interpolation { get; private set; }

    /// <summary>
    /// Gets the current animation <see cref="DalviLia.Framework.Forms.State" />.
    /// </summary>
    public State State
    {
      get { return state; }
      set
      {
        if (state != value)
        {
          state = value;

          if (StateChanged != null)
          {
            StateChanged(this, EventArgs.Empty);
          }
        }
      }
    }

    /// <summary>
    /// Gets whether this animation represents an opposite animation
    /// to another.
    /// </summary>
    public bool Backstack { get; private set; }

    #endregion
  }
}
