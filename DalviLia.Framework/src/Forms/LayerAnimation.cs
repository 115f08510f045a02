namespace DalviLia.Framework.Forms
{
  using Microsoft.Xna.Framework;

  /// <summary>
  /// Defines an animation for a <see cref="DalviLia.Framework.Forms.Layer"
  /// />.
  /// </summary>
  public class LayerAnimation : AnimationBase
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="LayerAnimation" />
    /// class.
    /// </summary>
    /// <param name="layer"></param>
    public LayerAnimation(Layer layer)
      : base(false)
    {
      // Layer animations are never backstack, so they always start Out.
      Layer = layer;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the target <see cref="DalviLia.Framework.Forms.Layer"
    /// />.
    /// </summary>
    public Layer Layer { get; private set; }

    /// <summary>
    /// Only derived classes may set this offset.
    /// </summary>
    public Vector2 Position { get; protected set; }

    #endregion
  }
}
