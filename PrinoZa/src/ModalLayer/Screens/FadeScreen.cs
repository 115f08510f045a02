/*
 * Base for modal screens that dim what lies beneath them: Draw paints the background's fade first,
 * then the screen's own controls on top of it.
 */
using Microsoft.Xna.Framework;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens;
using DalviLia.Framework.Forms;

namespace PrinoZa.ModalLayer.Screens
{
	public abstract class FadeScreen<T> : ControllerScreen<T> where T : InterfaceController<Modal>
	{
		protected FadeScreen(T controller, Layer layer)
			: base(controller, layer)
		{
		}

		public override void Draw(GameTime gameTime)
		{
            this.Controller.Background.EndZoneScreen.DrawFade(this);

			base.Draw(gameTime);
		}
	}
}
