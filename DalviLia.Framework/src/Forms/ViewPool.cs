namespace DalviLia.Framework.Forms
{
  using System;
  using System.Collections.Generic;

  using Microsoft.Xna.Framework;


  /// <summary>
  /// An object to provide view instances as a pooled resource among controllers.
  /// </summary>
  public class ViewPool
  {
    #region Constructors

    public ViewPool()
    {
    }

    #endregion

    /// <summary>
    /// Provisions a new or existing view instance to the specified controller.
    /// </summary>
    /// <param name="controller">The target controller.</param>
    public void Set(Controller controller)
    {
      // Removing from both lists first keeps a controller in at most one generation, as a current
      // user.
      oldCollection.Remove(controller);
      newCollection.Remove(controller);
      newCollection.Add(controller);

      UIElement view = controller.View;

      // Provision a view of pre-defined type from the pool.
      for (int i = 0; i < controls.Count && view == null; i++)
      {
        if (controls[i].GetType() == controller.ViewType)
        {
          view = controls[i];
          controls.RemoveAt(i);
        }
      }

      // Provision a newly created view if there is no view instance in the
      // pool matching the desired type.
      if (view == null)
      {
        // ViewType must have a public parameterless constructor.
        view = (UIElement)controller.ViewType.GetConstructor(
          Type.EmptyTypes).Invoke(EmptyObjects);
      }

      controller.View = view;
    }

    /// <summary>
    /// Releases the specified controller.
    /// </summary>
    /// <param name="controller"></param>
    private void Release(Controller controller)
    {
      if (controller.View != null)
      {
        // The released view returns to the pool for the next Set asking for its type.
        controls.Add(controller.View);
      }
      
      controller.View = null;
    }

    /// <summary>
    /// Removes unused views from the pool.
    /// </summary>
    /// <remarks>
    /// This should be called whenever the screen has been updated.
    /// </remarks>
    public void CleanUp()
    {
      // Controllers not passed to Set since the previous CleanUp lose their views; the rest move
      // to the old generation.
      for (int i = 0; i < oldCollection.Count; i++)
      {
        Release(oldCollection[i]);
      }
      oldCollection.Clear();

      for (int i = 0; i < newCollection.Count; i++)
      {
        oldCollection.Add(newCollection[i]);
      }
      newCollection.Clear();
    }

    private List<Controller> oldCollection = new List<Controller>();
    private List<Controller> newCollection = new List<Controller>();
    private List<UIElement> controls = new List<UIElement>();

    private static readonly object[] EmptyObjects = new object[] { };
  }
}
