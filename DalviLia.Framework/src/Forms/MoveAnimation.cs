namespace DalviLia.Framework.Forms
{
  using System;

  using Microsoft.Xna.Framework;

  /// <summary>
  /// Defines a screen animation which interpolates between a specific
  /// <see cref="Direction" /> and identity matrix to animate screen
  /// appearance.
  /// </summary>
  public class MoveAnimation : ScreenAnimation
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="MoveAnimation" />
    /// class.
    /// </summary>
    public MoveAnimation(Screen screen, Direction direction, bool symmetric, bool backstack = false)
      : base(screen, backstack)
    {
      InPosition    = Vector2.Zero;
      OutDirection  = direction;
      Symmetric     = symmetric;

      // OutPosition is computed only when the screen size changes, so it stays zero until the
      // first SizeChanged.
      Screen.SizeChanged += Screen_SizeChanged;
    }

    /// <summary>
    /// Calculates the delta transformation to be used when animating screen
    /// disappearance.
    /// </summary>
    private void Screen_SizeChanged(object sender, EventArgs e)
    {
      switch (OutDirection)
      {
        case Direction.Left:
          // Offsets are one full screen width or height, so the Out state places the screen
          // entirely outside the view.
          OutPosition = new Vector2(-Screen.Size.Width, 0.0f);
          break;
        case Direction.Right:
          OutPosition = new Vector2(Screen.Size.Width, 0.0f);
          break;
        case Direction.Up:
          OutPosition = new Vector2(0.0f, -Screen.Size.Height);
          break;
        case Direction.Down:
          OutPosition = new Vector2(0.0f, Screen.Size.Height);
          break;
        default:
          // Only the four declared directions are valid.
          throw new ArgumentOutOfRangeException();
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Updates the component.
    /// </summary>
    /// <param name="gameTime">Time elapsed since the last call to
    /// <see cref="Update" />.</param>
    public override void Update(GameTime gameTime)
    {
      base.Update(gameTime);

      // With Symmetric the start tangent is zero, so the motion eases at both ends; otherwise it
      // leaves with full speed.
      float h = MathHelper.Hermite(
        0.0f, Symmetric ? 0.0f : 1.0f, 1.0f, 0.0f, Interpolation);

      // h = 0 puts the screen at OutPosition and h = 1 puts it at InPosition.
      Screen.Position = (1.0f - h) * OutPosition + h * InPosition;
    }

    #endregion

    #region Enumerations

    /// <summary>
    /// Defines the direction of <see cref="MoveAnimation" />.
    /// </summary>
    public enum Direction
    {
      /// <summary>
      /// Specifies move animation to left.
      /// </summary>
      Left,
      /// <summary>
      /// Specifies move animation to right.
      /// </summary>
      Right,
      /// <summary>
      /// Specifies move animation upwards.
      /// </summary>
      Up,
      /// <summary>
      /// Specifies move animation downwards.
      /// </summary>
      Down
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the delta transformation to be used when animating screen
    /// appearance.
    /// </summary>
    public Vector2 InPosition { get; private set; }

    /// <summary>
    /// Gets the delta transformation to be used when animating screen
    /// disappearance.
    /// </summary>
    public Vector2 OutPosition { get; private set; }

    /// <summary>
    /// Gets the direction of the animation.
    /// </summary>
    public Direction OutDirection { get; private set; }

    /// <summary>
    /// Gets whether the animation should go from the screen via the target
    /// position, or if it should go the opposite way around.
    /// </summary>
    public bool Symmetric { get; private set; }

    #endregion
  }
}
