/*
 * Base controller that gives access to the game and to each UI layer. Every accessor returns the
 * constructor's parent when the parent is of that type. Otherwise it reads the matching property
 * of the game object.
 */
using PrinoZa.BackgroundLayer;
using PrinoZa.Entities;
using PrinoZa.GameLayer;
using PrinoZa.ModalLayer;

namespace PrinoZa.MenuLayer.Controllers {
	public abstract class InterfaceController<T> : ChangeNotifier where T : InterfaceLayer {
		public PrinoZa PrinoZaGame { get; private set; }
		private Background background;
		public Background Background {
			get { return background ?? PrinoZaGame.Background; }
		}
		private AgreementLayer.Agreement agreement;
		public AgreementLayer.Agreement Agreement {
			get { return agreement ?? PrinoZaGame.Agreement; }
		}
		private Menu menu;
		public Menu Menu {
			get { return menu ?? PrinoZaGame.Menu; }
		}
		private Game game;
		public Game Game {
			get { return game ?? PrinoZaGame.Game; }
		}
		private Modal modal;
		public Modal Modal {
			get { return modal ?? PrinoZaGame.Modal; }
		}

		protected InterfaceController(T parent) {
			PrinoZaGame = parent.PrinoZaGame;
			// At most one field is set because a parent has one type. The Background check stands
			// apart from the else-if chain that covers the other layers.
			if (parent is Background) background = parent as Background;
			if (parent is AgreementLayer.Agreement) agreement = parent as AgreementLayer.Agreement;
			else if (parent is Menu) menu = parent as Menu;
			else if (parent is Game) game = parent as Game;
			else if (parent is Modal) modal = parent as Modal;
		}
	}
}
