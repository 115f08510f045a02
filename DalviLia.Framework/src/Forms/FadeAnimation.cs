namespace DalviLia.Framework.Forms
{
  using Microsoft.Xna.Framework;

  /// <summary>
  /// Defines a screen animation which changes the opaqueness of the
  /// screen's child control.
  /// </summary>
  public class FadeAnimation : ScreenAnimation
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="FadeAnimation" />
    /// class.
    /// </summary>
    public FadeAnimation(Screen screen, bool backstack)
      : base(screen, backstack)
    {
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
      // The base must advance Interpolation first, so opacity uses this frame's value.
      base.Update(gameTime);

      SetOpacity(Screen.Controls);
    }

    /// <summary>
    /// Sets the <see cref="Control.Opacity" /> of the specified controls
    /// and all their descendants to the current interpolation.
    /// </summary>
    /// <param name="controlCollection">The controls to update.</param>
    public void SetOpacity(ControlCollection controlCollection)
    {
      // Recurses through the whole control tree under the screen, overwriting any opacity the
      // controls set themselves.
      for (int i = 0; i < controlCollection.Count; i++)
      {
        controlCollection[i].Opacity = Interpolation;
        SetOpacity(controlCollection[i].Controls);
      }
    }

    #endregion
  }
}
