namespace DalviLia.Framework.Forms
{
  /// <summary>
  /// Defines an animation for a <see cref="Screen" />.
  /// </summary>
  public class ScreenAnimation : AnimationBase
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="ScreenAnimation" />
    /// class.
    /// </summary>
    public ScreenAnimation(Screen screen, bool backstack = false)
      : base(backstack)
    {
      // Subclasses drive this screen from the interpolation computed by the base Update.
      Screen = screen;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the target <see cref="Screen" />.
    /// </summary>
    public Screen Screen { get; private set; }

    #endregion
  }
}
