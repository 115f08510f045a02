/*
 * Sets up the terms-of-service layer. It creates a child Layer under the given one, a controller
 * bound to this layer, and the screen on that child layer, which Navigate shows at once.
 */
using PrinoZa.AgreementLayer.Screens;
using PrinoZa.AgreementLayer.Controllers;
using DalviLia.Framework.Forms;

namespace PrinoZa.AgreementLayer {
	public class Agreement : InterfaceLayer {
		public Layer AgremeentLayer { get; private set; }
		public AgreementController AgreementController { get; private set; }
		public AgreementScreen AgreementScreen { get; private set; }

		public Agreement(PrinoZa prinoZa, Layer layer) : base(prinoZa, layer) {
			AgremeentLayer = new Layer(Layer, true);
			AgreementController = new AgreementController(this);
			AgreementScreen = new AgreementScreen(AgreementController, AgremeentLayer);
			AgreementScreen.Navigate();
		}
	}
}
