/*
 * Holds the terms text and its version number, and handles acceptance. When the user agrees, the
 * controller stores the version on the menu's user data and asks the repository to check in. It
 * then hides the agreement layer and shows the menu layer. The Agreement accessor comes from
 * InterfaceController and returns the parent passed to the constructor, while Menu is looked up on
 * the game object.
 */
using System.Threading.Tasks;
using PrinoZa.MenuLayer.Controllers;

namespace PrinoZa.AgreementLayer.Controllers {
	public class AgreementController : InterfaceController<Agreement> {
		/// <summary>
		/// This number, not the text, is what gets written to User.AgreementAccepted, so it is the
		/// only record of which terms were accepted.
		/// </summary>
		public const int AgreementVersion = 5;
		/// <summary>
		/// AgreementScreen shows this text verbatim in its label. Paragraph breaks are embedded as
		/// \r\n pairs, so the line layout comes from the string itself.
		/// </summary>
		public const string AgreementText = "We will keep this short and clear. \r\n\r\n1. The Developer of this Game is not responsible for any damages caused by playing or not playing it,\r\nincluding if the Game destroys your personal or professional life, your data, your device, your\r\nneighbor's device, becomes sentient to do evil things or teaches your kid some four letter words.\r\n\r\n2. The PrinoZa Team aims to keep the game running 24/7. However, we are not responsible for any\r\ndamage caused by outages in the service. So, if you are preparing to show off PrinoZa Live on\r\nNational Television, you better have a backup plan. Or just let us know first.\r\n\r\n3. You are playing PrinoZa with music that is already on your device. You have to acquire music\r\noutside of the game and add it to the Music Library of your device. PrinoZa is not responsible for\r\nhow and where you got your music from. \r\n\r\n4. PrinoZa includes some music from featured artists. The included or freely downloadable music are\r\nonly licensed to be played within the game.\r\n\r\n5. PrinoZa gets better with the Sheets our users create. You can play with Sheets others have\r\nworked on, and if you create a Sheet yourself, it will become accessible to the PrinoZa community\r\nfrom the moment you have uploaded it. To make this possible from a legal standpoint, for any content\r\nyou make in the game, rights are granted to the PrinoZa Team described by the Creative Commons\r\nAttribution 3.0 Unported license without the need for additional compensation to you. \r\n\r\n6. PrinoZa users are a community. PrinoZa or the PrinoZa Team is not responsible for any user\r\ngenerated content, such as nicknames or Sheets. \r\n\r\n7. PrinoZa gathers the information you provide (e.g. your nickname) only so that it can work properly.\r\nPrinoZa also collects anonymous usage data. This information will never be given out to third parties\r\nin any way that can identify you. However, the PrinoZa Team reserves the right to analyze the data\r\nand privately or publicly brag about how much our users like the game, how many hours they have\r\nspent playing it - or any other insight we gather from the data.\r\n\r\n8. The above is subject to local or international laws, which take precedence in case they conflict with\r\nthis agreement. Any such override does not make the rest of the agreement invalid.\r\n\r\nIf you accept the above conditions, tap \"I agree\" below. If not, quit the game now. If you have any\r\nquestions about our terms, feel free to contact us.";
		public AgreementController(Agreement parent) : base(parent) {}

		public async Task OnAgreeSelected() {
			// Explicitly mark agreement as accepted
			Menu.User.AgreementAccepted = AgreementVersion;
			// Save user data
			Menu.Repository.CheckIn();
			// The layer switch comes after the acceptance is written and CheckIn is called, so the
			// menu appears with the acceptance already recorded.
			Agreement.Layer.Hide();
			Menu.Layer.Show();
		}
	}
}
