/*
 * Shows the controller's text in a PopupControl, but only when the control is in its Out state.
 * The control's StateChanged and the controller's PropertyChanged both call one handler. New text
 * therefore appears at once if no popup is showing, or later, when the current popup reaches Out.
 */
using System;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.GameLayer.Screens.Common;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameLayer.Screens
{
	public class PopupOverlay : ControllerOverlay<PopupController>
	{
		PopupControl popupControl;

		public PopupOverlay(PopupController controller, Layer layer) : base(controller, layer)
		{
			popupControl = new PopupControl (ScreenManager);
			Controls.Add(popupControl);

			popupControl.StateChanged += PopupControl_StateChanged;
			Controller.PropertyChanged += PopupControl_StateChanged;
		}

		void PopupControl_StateChanged (object sender, EventArgs e)
		{
			if (popupControl.State == State.Out && Controller.HasText)
			{
				popupControl.Show (Controller.GetText ());
			}
		}
	}
}
