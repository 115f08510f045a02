/*
 * A screen bound to one controller that raises property-change notifications; the controller is
 * set at construction.
 */
using DalviLia.Framework.Forms;

namespace PrinoZa.MenuLayer.Screens {
	public class ControllerScreen<T> : Screen where T : INotifyPropertyChanged {
		public T Controller { get; private set; }

		protected ControllerScreen(T controller, Layer layer) : base(layer) {
			Controller = controller;
		}
	}
}
