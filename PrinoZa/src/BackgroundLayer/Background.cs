/*
 * Sets up the background layer. It creates a child Layer under the given one, an EndZoneController
 * bound to this layer, and an EndZoneScreen on that child layer, which Navigate shows at once.
 */
using PrinoZa.BackgroundLayer.Controllers;
using PrinoZa.BackgroundLayer.Screens;
using DalviLia.Framework.Forms;

namespace PrinoZa.BackgroundLayer {
	public class Background : InterfaceLayer {
		public Layer EndZoneLayer { get; private set; }
		public EndZoneController EndZoneController { get; private set; }
		public EndZoneScreen EndZoneScreen { get; private set; }

		public Background(PrinoZa prinoZa, Layer layer) : base(prinoZa, layer) {
			EndZoneLayer = new Layer(Layer, true);
			EndZoneController = new EndZoneController(this);
			EndZoneScreen = new EndZoneScreen(EndZoneController, EndZoneLayer);
			EndZoneScreen.Navigate();
		}
	}
}
