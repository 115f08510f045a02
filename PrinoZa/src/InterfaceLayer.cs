/*
 * Base class for UI layers. It holds the game object and the Layer it was given, and exposes that
 * layer's ScreenManager.
 */
using PrinoZa.MenuLayer;
using DalviLia.Framework.Forms;

namespace PrinoZa {
	public abstract class InterfaceLayer {
		public PrinoZa PrinoZaGame { get; private set; }
		public Layer Layer { get; private set; }

		public ScreenManager ScreenManager {
			get { return Layer.ScreenManager; }
		}

		protected InterfaceLayer(PrinoZa prinoZa, Layer layer) {
			PrinoZaGame = prinoZa;
			Layer = layer;
		}
	}
}
