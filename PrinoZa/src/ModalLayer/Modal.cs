/*
 * Creates the modal layer's screens and their controllers. Two child layers are made under this
 * layer. The message box and message menu screens both live on MessageLayer, and the loading
 * screen has LoadingLayer to itself. Each controller is given this Modal and each screen its
 * controller. The instances are exposed read-only, so other code drives the dialogs through the
 * controllers.
 */
using PrinoZa.ModalLayer.Controllers;
using PrinoZa.ModalLayer.Screens;
using DalviLia.Framework.Forms;
using LoadingScreen = PrinoZa.ModalLayer.Screens.LoadingScreen;

namespace PrinoZa.ModalLayer
{
  public class Modal : InterfaceLayer
	{
		public Layer MessageLayer { get; private set; }
		public MessageBoxController MessageBoxController { get; private set; }
        public MessageBoxScreen MessageBoxScreen { get; private set; }
		public MessageMenuController MessageMenuController { get; private set; }
        public MessageMenuScreen MessageMenuScreen { get; private set; }

		public Layer LoadingLayer { get; private set; }
		public LoadingScreenController LoadingScreenController { get; private set; }
		public LoadingScreen LoadingScreen { get; private set; }

		public Modal(PrinoZa prinoZa, Layer layer) : 
            base(prinoZa, layer)
		{
			this.MessageLayer = new Layer(this.Layer, true);
			this.LoadingLayer = new Layer(this.Layer, true);

			this.MessageBoxController = new MessageBoxController(this);
            this.MessageBoxScreen = new MessageBoxScreen(this.MessageBoxController, this.MessageLayer);
			this.MessageMenuController = new MessageMenuController(this);
            this.MessageMenuScreen = new MessageMenuScreen(this.MessageMenuController, this.MessageLayer);

			this.LoadingScreenController = new LoadingScreenController(this);
            this.LoadingScreen = new LoadingScreen(this.LoadingScreenController, this.LoadingLayer);
		}
	}
}
