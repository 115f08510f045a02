namespace DalviLia.Framework.Forms
{
  using System;

  using DalviLia.Framework.Input.Touch;

  /// <summary>
  /// An abstract class for interactive controllers.
  /// </summary>
  public abstract class SelectableController : Controller
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="SelectableController" />
    /// class.
    /// </summary>
    protected SelectableController()
    {
      // Tap is a private delegate; Bind adds it to each view, so taps on any bound view raise
      // Selected.
      Tap += View_Tap;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Fires <see cref="Selected" /> event.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments.</param>
    private void View_Tap(object sender, GestureEventArgs e)
    {
      if (Selected != null)
      {
        Selected(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Attaches all events handlers of the current instance to the
    /// specified view.
    /// </summary>
    /// <see cref="Bind(UIElement)" />
    /// <seealso cref="Unbind(UIElement)" />
    /// <param name="view">An <see cref="UIElement" />.</param>
    protected override void Bind(UIElement view)
    {
      base.Bind(view);

      // The same delegate instance must be attached here and detached in Unbind, or the view keeps
      // its handler.
      view.Tap          += Tap;
    }

    /// <summary>
    /// Detaches all events handlers of the current instance from the
    /// specified view.
    /// </summary>
    /// <see cref="Bind(UIElement)" />
    /// <seealso cref="Unbind(UIElement)" />
    /// <param name="view">An <see cref="UIElement" />.</param>
    protected override void Unbind(UIElement view)
    {
      base.Unbind(view);

      view.Tap          -= Tap;
    }

    #endregion

    #region Events

    /// <summary>
    /// Fires whenever the current instance has been tapped.
    /// </summary>
    public event EventHandler Selected;

    #endregion

    #region Fields

    private GestureEventHandler Tap;

    #endregion

    #region Properties

    /// <summary>
    /// Gets whether any handler is attached to <see cref="Selected" />.
    /// </summary>
    public bool Selectable
    {
      // A controller counts as selectable only while something listens to Selected.
      get { return Selected != null; }
    }

    #endregion
  }
}
