/*
 * Reuses view objects between controllers from one pass to the next. During a pass, Set is called
 * for each controller in use. It keeps the controller's own view, or takes a pooled view of
 * exactly its ViewType, or builds a new one with a parameterless constructor. CleanUp then returns
 * to the pool the views of controllers not Set since the previous CleanUp, and starts the next
 * pass.
 */
using System;
using System.Collections.Generic;

namespace DalviLia.Framework.Forms
{
	public class ViewPool
	{
		#region Fields

		private static readonly object[] EmptyObjects = new object[0];
		private List<Controller> oldCollection = new List<Controller>();
		private List<Controller> newCollection = new List<Controller>();
		private List<UIElement> controls = new List<UIElement>();

		#endregion
		#region Members

		public void Set(Controller controller)
		{
			// Removing the controller from both lists first keeps it from being listed twice, and
			// from having its view released after it was Set again.
			oldCollection.Remove(controller);
			newCollection.Remove(controller);

			newCollection.Add(controller);

			UIElement view = controller.View;

			for (int i = 0; i < controls.Count && view == null; i++)
				if (controls[i].GetType() == controller.ViewType)
				{
					view = controls[i];
					controls.RemoveAt(i);
				}

			if (view == null)
				view = (UIElement)controller.ViewType.GetConstructor(Type.EmptyTypes).Invoke(EmptyObjects);

			controller.View = view;
		}

		private void Release(Controller controller)
		{
			if (controller.View != null)
				controls.Add(controller.View);

			controller.View = null;
		}

		public void CleanUp()
		{
			for (int i = 0; i < oldCollection.Count; i++)
				Release(oldCollection[i]);

			oldCollection.Clear();


			for (int i = 0; i < newCollection.Count; i++)
				oldCollection.Add(newCollection[i]);

			newCollection.Clear();
		}

		#endregion
	}
}
